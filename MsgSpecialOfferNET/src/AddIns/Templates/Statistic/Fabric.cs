/*
 * Maps between the three ways an addin is identified: the Addin enum, its short key string, and
 * the XML file name its statistics go to. It also builds an empty AddinStatistic for an addin.
 * Every method is a switch with one case per Addin member. An integer cast to Addin that names no
 * member, or a key that matches none, falls to the default and throws ArgumentOutOfRangeException.
 * GetAddin and GetPropertyName are inverses over all members because the keys are distinct.
 * GetFileName is many-to-one, so several addins share a file.
 */
namespace AddIns.Templates.Statistic {
    public static class Fabric {
        /// <summary>
        /// Every case builds the base AddinStatistic through its one-argument constructor, so Start
        /// and Finish are 0 and Name is the addin's key. No case returns MergeTableStatistic or
        /// ConsolidateWorksheets, even for the addins of those names.
        /// </summary>
        public static AddinStatistic Get(Addin addin) {
            switch (addin) {
                // The result has Name "us", and its GetJsonStatisticInfo gives "us":"0", because a
                // Finish of 0 drops the second part.
                case Addin.UlitmateSuite:
                    return new AddinStatistic(addin);

                // MergeTableWizard gets the base type here, so its statistic string carries only
                // Start and Finish.
                case Addin.MergeTableWizard:
                    return new AddinStatistic(addin);

                case Addin.DuplicateRemover:
                    return new AddinStatistic(addin);

                // DedupeTable gets its own object with Name "dre2", even though GetFileName sends
                // it to the same file as DuplicateRemover.
                case Addin.DedupeTable:
                    return new AddinStatistic(addin);

                case Addin.CompareTwoTable:
                    return new AddinStatistic(addin);

                case Addin.CombineWorksheets:
                    return new AddinStatistic(addin);

                case Addin.CopySeveralSheets:
                    return new AddinStatistic(addin);

                // ConsolidateWorksheets also gets the base type, so the result has no Step1 to
                // Step4 fields to fill.
                case Addin.ConsolidateWorksheets:
                    return new AddinStatistic(addin);

                case Addin.CombineRowsWizard:
                    return new AddinStatistic(addin);

                // Each of the eight text tools from here to ExtractText gets a separate object
                // named cln1 to cln8.
                case Addin.TrimSpaces:
                    return new AddinStatistic(addin);

                case Addin.RemoveCharacters:
                    return new AddinStatistic(addin);

                case Addin.ChangeCase:
                    return new AddinStatistic(addin);

                case Addin.ConvertText:
                    return new AddinStatistic(addin);

                case Addin.ClearFormatting:
                    return new AddinStatistic(addin);

                case Addin.AddText:
                    return new AddinStatistic(addin);

                case Addin.SplitText:
                    return new AddinStatistic(addin);

                case Addin.ExtractText:
                    return new AddinStatistic(addin);

                case Addin.RandomGenerator:
                    return new AddinStatistic(addin);

                case Addin.Shuffle:
                    return new AddinStatistic(addin);

                case Addin.SelectRandomly:
                    return new AddinStatistic(addin);

                case Addin.MergeCells:
                    return new AddinStatistic(addin);

                case Addin.QuickTools:
                    return new AddinStatistic(addin);

                case Addin.ColumnsManager:
                    return new AddinStatistic(addin);

                // RandomSorter's object is named "rns", not rnd-anything, although its file is
                // shared with Shuffle and SelectRandomly.
                case Addin.RandomSorter:
                    return new AddinStatistic(addin);

                case Addin.FindReplace:
                    return new AddinStatistic(addin);

                case Addin.FuzzyDuplicateFinder:
                    return new AddinStatistic(addin);

                case Addin.SplitNames:
                    return new AddinStatistic(addin);

                case Addin.SplitTableWizard:
                    return new AddinStatistic(addin);

                case Addin.FillBlankCells:
                    return new AddinStatistic(addin);

                case Addin.FindBrokenLinks:
                    return new AddinStatistic(addin);

                // The three select-special cases produce objects named ssc1, ssc2 and ssc3.
                case Addin.SelectSpecialCells:
                    return new AddinStatistic(addin);

                case Addin.SelectSpecialCellsByValue:
                    return new AddinStatistic(addin);

                case Addin.SelectSpecialCellsByValueColor:
                    return new AddinStatistic(addin);

                case Addin.CommentsManager:
                    return new AddinStatistic(addin);

                case Addin.WorkbookManager:
                    return new AddinStatistic(addin);

                case Addin.CreateCards:
                    return new AddinStatistic(addin);

                case Addin.UnpivotTable:
                    return new AddinStatistic(addin);

                case Addin.CountSumOneColor:
                    return new AddinStatistic(addin);

                case Addin.CountSumAllColor:
                    return new AddinStatistic(addin);

                case Addin.TransposeRange:
                    return new AddinStatistic(addin);

                case Addin.FlipRange:
                    return new AddinStatistic(addin);

                case Addin.SwapRanges:
                    return new AddinStatistic(addin);

                case Addin.Watermark:
                    return new AddinStatistic(addin);

                // TableContent is the last member, so its case closes the list; a member added
                // after it needs its own case here.
                case Addin.TableContent:
                    return new AddinStatistic(addin);

                // Reached only by a value outside the declared members, such as (Addin)99; the
                // exception carries that value.
                default:
                    throw new System.ArgumentOutOfRangeException("addin", addin, null);
            }
        }

        /// <summary>
        /// Returns a bare file name with no directory part. Several addins return the same
        /// constant, so their statistics land in one file.
        /// </summary>
        public static string GetFileName(Addin addin) {
            switch (addin) {
                case Addin.UlitmateSuite:
                    return StatisticFileNames.UlitmateSuite;

                case Addin.MergeTableWizard:
                    return StatisticFileNames.MergeTableWizard;

                // DuplicateRemover, DedupeTable and CompareTwoTable all return the
                // DuplicateRemover file name.
                case Addin.DuplicateRemover:
                    return StatisticFileNames.DuplicateRemover;

                case Addin.DedupeTable:
                    return StatisticFileNames.DedupeTable;

                case Addin.CompareTwoTable:
                    return StatisticFileNames.CompareTwoTable;

                // CombineWorksheets, CopySeveralSheets and ConsolidateWorksheets all return the
                // ConsolidateWorksheets file name.
                case Addin.CombineWorksheets:
                    return StatisticFileNames.CombineWorksheets;

                case Addin.CopySeveralSheets:
                    return StatisticFileNames.CopySeveralSheets;

                case Addin.ConsolidateWorksheets:
                    return StatisticFileNames.ConsolidateWorksheets;

                case Addin.CombineRowsWizard:
                    return StatisticFileNames.CombineRowsWizard;

                // All eight cases from TrimSpaces to ExtractText return the CellCleaner file name.
                case Addin.TrimSpaces:
                    return StatisticFileNames.TrimSpaces;

                case Addin.RemoveCharacters:
                    return StatisticFileNames.RemoveCharacters;

                case Addin.ChangeCase:
                    return StatisticFileNames.ChangeCase;

                case Addin.ConvertText:
                    return StatisticFileNames.ConvertText;

                case Addin.ClearFormatting:
                    return StatisticFileNames.ClearFormatting;

                case Addin.AddText:
                    return StatisticFileNames.AddText;

                case Addin.SplitText:
                    return StatisticFileNames.SplitText;

                case Addin.ExtractText:
                    return StatisticFileNames.ExtractText;

                case Addin.RandomGenerator:
                    return StatisticFileNames.RandomGenerator;

                // Shuffle, SelectRandomly and, further down, RandomSorter all return the
                // RandomSorter file name.
                case Addin.Shuffle:
                    return StatisticFileNames.Shuffle;

                case Addin.SelectRandomly:
                    return StatisticFileNames.SelectRandomly;

                case Addin.MergeCells:
                    return StatisticFileNames.MergeCells;

                // QuickTools and ColumnsManager share the QuickTools file name.
                case Addin.QuickTools:
                    return StatisticFileNames.QuickTools;

                case Addin.ColumnsManager:
                    return StatisticFileNames.ColumnsManager;

                case Addin.RandomSorter:
                    return StatisticFileNames.RandomSorter;

                // FindReplace and FuzzyDuplicateFinder, though grouped together, each keep their
                // own file.
                case Addin.FindReplace:
                    return StatisticFileNames.FindReplace;

                case Addin.FuzzyDuplicateFinder:
                    return StatisticFileNames.FuzzyDuplicateFinder;

                case Addin.SplitNames:
                    return StatisticFileNames.SplitNames;

                case Addin.SplitTableWizard:
                    return StatisticFileNames.SplitTableWizard;

                case Addin.FillBlankCells:
                    return StatisticFileNames.FillBlankCells;

                case Addin.FindBrokenLinks:
                    return StatisticFileNames.FindBrokenLinks;

                // The three select-special cases share one file name.
                case Addin.SelectSpecialCells:
                    return StatisticFileNames.SelectSpecialCells;

                case Addin.SelectSpecialCellsByValue:
                    return StatisticFileNames.SelectSpecialCellsByValue;

                case Addin.SelectSpecialCellsByValueColor:
                    return StatisticFileNames.SelectSpecialCellsByValueColor;

                case Addin.CommentsManager:
                    return StatisticFileNames.CommentsManager;

                case Addin.WorkbookManager:
                    return StatisticFileNames.WorkbookManager;

                case Addin.CreateCards:
                    return StatisticFileNames.CreateCards;

                case Addin.UnpivotTable:
                    return StatisticFileNames.UnpivotTable;

                // Both color-count cases return the CountSum file name.
                case Addin.CountSumOneColor:
                    return StatisticFileNames.CountSumOneColor;

                case Addin.CountSumAllColor:
                    return StatisticFileNames.CountSumAllColor;

                case Addin.TransposeRange:
                    return StatisticFileNames.TransposeRange;

                // FlipRange and SwapRanges share one file name, while TransposeRange keeps its
                // own.
                case Addin.FlipRange:
                    return StatisticFileNames.FlipRange;

                case Addin.SwapRanges:
                    return StatisticFileNames.SwapRanges;

                case Addin.Watermark:
                    return StatisticFileNames.Watermark;

                case Addin.TableContent:
                    return StatisticFileNames.TableContent;

                // As in Get, only values outside the declared members reach this.
                default:
                    throw new System.ArgumentOutOfRangeException("addin", addin, null);
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive after trimming. " mtw " gives MergeTableWizard,
        /// while "MTW" or "" throws ArgumentOutOfRangeException. A null argument throws from Trim
        /// before the switch is reached.
        /// </summary>
        public static Addin GetAddin(string propertyName) {
            // The case labels are PropertyNames constants, so the compiler rejects two addins with
            // the same key. A new key must be added here as well as to the enum.
            switch (propertyName.Trim()) {
                // Program passes its first command-line argument here, so "us" selects
                // UlitmateSuite.
                case PropertyNames.UlitmateSuite:
                    return Addin.UlitmateSuite;

                case PropertyNames.MergeTableWizard:
                    return Addin.MergeTableWizard;

                // "dre1", "dre2" and "dre3" tell apart three addins that a file name alone cannot.
                case PropertyNames.DuplicateRemover:
                    return Addin.DuplicateRemover;

                case PropertyNames.DedupeTable:
                    return Addin.DedupeTable;

                case PropertyNames.CompareTwoTable:
                    return Addin.CompareTwoTable;

                case PropertyNames.CombineWorksheets:
                    return Addin.CombineWorksheets;

                case PropertyNames.CopySeveralSheets:
                    return Addin.CopySeveralSheets;

                case PropertyNames.ConsolidateWorksheets:
                    return Addin.ConsolidateWorksheets;

                case PropertyNames.CombineRowsWizard:
                    return Addin.CombineRowsWizard;

                // cln1 to cln8 each map back to their own text tool, in the same order as the
                // enum.
                case PropertyNames.TrimSpaces:
                    return Addin.TrimSpaces;

                case PropertyNames.RemoveCharacters:
                    return Addin.RemoveCharacters;

                case PropertyNames.ChangeCase:
                    return Addin.ChangeCase;

                case PropertyNames.ConvertText:
                    return Addin.ConvertText;

                case PropertyNames.ClearFormatting:
                    return Addin.ClearFormatting;

                case PropertyNames.AddText:
                    return Addin.AddText;

                case PropertyNames.SplitText:
                    return Addin.SplitText;

                case PropertyNames.ExtractText:
                    return Addin.ExtractText;

                case PropertyNames.RandomGenerator:
                    return Addin.RandomGenerator;

                case PropertyNames.Shuffle:
                    return Addin.Shuffle;

                case PropertyNames.SelectRandomly:
                    return Addin.SelectRandomly;

                case PropertyNames.MergeCells:
                    return Addin.MergeCells;

                case PropertyNames.QuickTools:
                    return Addin.QuickTools;

                case PropertyNames.ColumnsManager:
                    return Addin.ColumnsManager;

                // "rns" gives RandomSorter, not Shuffle or SelectRandomly, whose keys are rnd2 and
                // rnd3.
                case PropertyNames.RandomSorter:
                    return Addin.RandomSorter;

                case PropertyNames.FindReplace:
                    return Addin.FindReplace;

                case PropertyNames.FuzzyDuplicateFinder:
                    return Addin.FuzzyDuplicateFinder;

                case PropertyNames.SplitNames:
                    return Addin.SplitNames;

                case PropertyNames.SplitTableWizard:
                    return Addin.SplitTableWizard;

                case PropertyNames.FillBlankCells:
                    return Addin.FillBlankCells;

                case PropertyNames.FindBrokenLinks:
                    return Addin.FindBrokenLinks;

                // ssc1 to ssc3 map to the three select-special members.
                case PropertyNames.SelectSpecialCells:
                    return Addin.SelectSpecialCells;

                case PropertyNames.SelectSpecialCellsByValue:
                    return Addin.SelectSpecialCellsByValue;

                case PropertyNames.SelectSpecialCellsByValueColor:
                    return Addin.SelectSpecialCellsByValueColor;

                case PropertyNames.CommentsManager:
                    return Addin.CommentsManager;

                case PropertyNames.WorkbookManager:
                    return Addin.WorkbookManager;

                case PropertyNames.CreateCards:
                    return Addin.CreateCards;

                case PropertyNames.UnpivotTable:
                    return Addin.UnpivotTable;

                case PropertyNames.CountSumOneColor:
                    return Addin.CountSumOneColor;

                case PropertyNames.CountSumAllColor:
                    return Addin.CountSumAllColor;

                case PropertyNames.TransposeRange:
                    return Addin.TransposeRange;

                case PropertyNames.FlipRange:
                    return Addin.FlipRange;

                case PropertyNames.SwapRanges:
                    return Addin.SwapRanges;

                case PropertyNames.Watermark:
                    return Addin.Watermark;

                case PropertyNames.TableContent:
                    return Addin.TableContent;

                // The exception reports the input as passed, before trimming.
                default:
                    throw new System.ArgumentOutOfRangeException("propertyName", propertyName, null);
            }
        }

        /// <summary>
        /// Returns the same key as StringEnum.GetStringValue on the same member, since both read
        /// the same PropertyNames constant, but through a switch rather than reflection.
        /// </summary>
        public static string GetPropertyName(Addin addin) {
            switch (addin) {
                // GetAddin applied to this result gives UlitmateSuite back; the same round trip
                // holds for every member.
                case Addin.UlitmateSuite:
                    return PropertyNames.UlitmateSuite;

                case Addin.MergeTableWizard:
                    return PropertyNames.MergeTableWizard;

                case Addin.DuplicateRemover:
                    return PropertyNames.DuplicateRemover;

                case Addin.DedupeTable:
                    return PropertyNames.DedupeTable;

                case Addin.CompareTwoTable:
                    return PropertyNames.CompareTwoTable;

                case Addin.CombineWorksheets:
                    return PropertyNames.CombineWorksheets;

                case Addin.CopySeveralSheets:
                    return PropertyNames.CopySeveralSheets;

                case Addin.ConsolidateWorksheets:
                    return PropertyNames.ConsolidateWorksheets;

                case Addin.CombineRowsWizard:
                    return PropertyNames.CombineRowsWizard;

                case Addin.TrimSpaces:
                    return PropertyNames.TrimSpaces;

                case Addin.RemoveCharacters:
                    return PropertyNames.RemoveCharacters;

                case Addin.ChangeCase:
                    return PropertyNames.ChangeCase;

                case Addin.ConvertText:
                    return PropertyNames.ConvertText;

                case Addin.ClearFormatting:
                    return PropertyNames.ClearFormatting;

                case Addin.AddText:
                    return PropertyNames.AddText;

                case Addin.SplitText:
                    return PropertyNames.SplitText;

                case Addin.ExtractText:
                    return PropertyNames.ExtractText;

                case Addin.RandomGenerator:
                    return PropertyNames.RandomGenerator;

                case Addin.Shuffle:
                    return PropertyNames.Shuffle;

                case Addin.SelectRandomly:
                    return PropertyNames.SelectRandomly;

                case Addin.MergeCells:
                    return PropertyNames.MergeCells;

                case Addin.QuickTools:
                    return PropertyNames.QuickTools;

                case Addin.ColumnsManager:
                    return PropertyNames.ColumnsManager;

                case Addin.RandomSorter:
                    return PropertyNames.RandomSorter;

                case Addin.FindReplace:
                    return PropertyNames.FindReplace;

                case Addin.FuzzyDuplicateFinder:
                    return PropertyNames.FuzzyDuplicateFinder;

                case Addin.SplitNames:
                    return PropertyNames.SplitNames;

                case Addin.SplitTableWizard:
                    return PropertyNames.SplitTableWizard;

                case Addin.FillBlankCells:
                    return PropertyNames.FillBlankCells;

                case Addin.FindBrokenLinks:
                    return PropertyNames.FindBrokenLinks;

                case Addin.SelectSpecialCells:
                    return PropertyNames.SelectSpecialCells;

                case Addin.SelectSpecialCellsByValue:
                    return PropertyNames.SelectSpecialCellsByValue;

                case Addin.SelectSpecialCellsByValueColor:
                    return PropertyNames.SelectSpecialCellsByValueColor;

                case Addin.CommentsManager:
                    return PropertyNames.CommentsManager;

                case Addin.WorkbookManager:
                    return PropertyNames.WorkbookManager;

                case Addin.CreateCards:
                    return PropertyNames.CreateCards;

                case Addin.UnpivotTable:
                    return PropertyNames.UnpivotTable;

                case Addin.CountSumOneColor:
                    return PropertyNames.CountSumOneColor;

                case Addin.CountSumAllColor:
                    return PropertyNames.CountSumAllColor;

                case Addin.TransposeRange:
                    return PropertyNames.TransposeRange;

                case Addin.FlipRange:
                    return PropertyNames.FlipRange;

                case Addin.SwapRanges:
                    return PropertyNames.SwapRanges;

                case Addin.Watermark:
                    return PropertyNames.Watermark;

                case Addin.TableContent:
                    return PropertyNames.TableContent;

                // The parameter name reported here is "Addin", capitalized, unlike "addin" in the
                // other methods.
                default:
                    throw new System.ArgumentOutOfRangeException("Addin", addin, null);
            }
        }
    }
}
