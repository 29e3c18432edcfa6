/*
 * Names the XML file that each addin's statistics are stored in. Each name is a compile-time
 * constant built from a prefix, the version suffix and the extension. Fabric.GetFileName picks one
 * per addin, and addins of one group share a prefix and so share a file.
 */
namespace AddIns.Templates.Statistic {
    public static class StatisticFileNames {

        /// <summary>
        /// Part of every file name, so changing it renames all statistic files at once, and files
        /// written under the old suffix no longer match these names.
        /// </summary>
        public const string version = "_2016";
        public const string ext = ".xml";
        /// <summary>
        /// The prefix text is used exactly as written; any change to its spelling points to a
        /// different file.
        /// </summary>
        public const string UlitmateSuite = "Statistic_UlitmateSuite" + version + ext;

        public const string MergeTableWizard = "Statistic_MergeTableWizard" + version + ext;

        /// <summary>
        /// DedupeTable and CompareTwoTable use the DuplicateRemover prefix, so all three resolve to
        /// one file.
        /// </summary>
        public const string DuplicateRemover = "Statistic_DuplicateRemover" + version + ext;
        public const string DedupeTable = "Statistic_DuplicateRemover" + version + ext;
        public const string CompareTwoTable = "Statistic_DuplicateRemover" + version + ext;

        /// <summary>
        /// All three worksheet-combining addins resolve to the ConsolidateWorksheets file.
        /// </summary>
        public const string CombineWorksheets = "Statistic_ConsolidateWorksheets" + version + ext;
        public const string CopySeveralSheets = "Statistic_ConsolidateWorksheets" + version + ext;
        public const string ConsolidateWorksheets = "Statistic_ConsolidateWorksheets" + version + ext;

        public const string CombineRowsWizard = "Statistic_CombineRowsWizard" + version + ext;

        /// <summary>
        /// The eight text tools use the CellCleaner prefix, which is not the name of any Addin
        /// member.
        /// </summary>
        public const string TrimSpaces = "Statistic_CellCleaner" + version + ext;
        public const string RemoveCharacters = "Statistic_CellCleaner" + version + ext;
        public const string ChangeCase = "Statistic_CellCleaner" + version + ext;
        public const string ConvertText = "Statistic_CellCleaner" + version + ext;
        public const string ClearFormatting = "Statistic_CellCleaner" + version + ext;
        public const string AddText = "Statistic_CellCleaner" + version + ext;
        public const string SplitText = "Statistic_CellCleaner" + version + ext;
        public const string ExtractText = "Statistic_CellCleaner" + version + ext;

        public const string RandomGenerator = "Statistic_RandomGenerator" + version + ext;

        /// <summary>
        /// Shuffle, SelectRandomly and RandomSorter all use the RandomSorter prefix.
        /// </summary>
        public const string Shuffle = "Statistic_RandomSorter" + version + ext;
        public const string SelectRandomly = "Statistic_RandomSorter" + version + ext;
        public const string RandomSorter = "Statistic_RandomSorter" + version + ext;

        public const string MergeCells = "Statistic_MergeCells" + version + ext;

        /// <summary>
        /// ColumnsManager writes into the QuickTools file.
        /// </summary>
        public const string QuickTools = "Statistic_QuickTools" + version + ext;
        public const string ColumnsManager = "Statistic_QuickTools" + version + ext;

        public const string FindReplace = "Statistic_FindReplace" + version + ext;
        public const string FuzzyDuplicateFinder = "Statistic_FuzzyDuplicateFinder" + version + ext;

        public const string SplitNames = "Statistic_SplitNames" + version + ext;

        public const string SplitTableWizard = "Statistic_SplitTableWizard" + version + ext;

        public const string FillBlankCells = "Statistic_FillBlankCells" + version + ext;

        public const string FindBrokenLinks = "Statistic_FindBrokenLinks" + version + ext;

        /// <summary>
        /// The three select-special addins share one file.
        /// </summary>
        public const string SelectSpecialCells = "Statistic_SelectSpecialCells" + version + ext;
        public const string SelectSpecialCellsByValue = "Statistic_SelectSpecialCells" + version + ext;
        public const string SelectSpecialCellsByValueColor = "Statistic_SelectSpecialCells" + version + ext;

        public const string CommentsManager = "Statistic_CommentsManager" + version + ext;
        public const string WorkbookManager = "Statistic_WorkbookManager" + version + ext;
        public const string CreateCards = "Statistic_CreateCards" + version + ext;

        public const string UnpivotTable = "Statistic_UnpivotTable" + version + ext;

        /// <summary>
        /// Both color-count addins use the CountSum prefix.
        /// </summary>
        public const string CountSumOneColor = "Statistic_CountSum" + version + ext;
        public const string CountSumAllColor = "Statistic_CountSum" + version + ext;

        public const string TransposeRange = "Statistic_TransposeRange" + version + ext;
        /// <summary>
        /// FlipRange and SwapRanges share the FlipSwopRange prefix; as with the other prefixes, the
        /// text must stay as written or a different file is used.
        /// </summary>
        public const string FlipRange = "Statistic_FlipSwopRange" + version + ext;
        public const string SwapRanges = "Statistic_FlipSwopRange" + version + ext;
        public const string Watermark = "Statistic_Watermark" + version + ext;

        public const string TableContent = "Statistic_TableContent" + version + ext;
    }
}
