/*
 * Lists every addin that statistics are kept for. Each member carries a StringValue attribute
 * holding its short key from PropertyNames, and StringEnum.GetStringValue reads that key to name
 * the addin in JSON. Members take implicit values from 0 in declaration order, so UlitmateSuite is
 * the default of any unset Addin. Each of the four switch methods in Fabric has one case per
 * member and throws for anything else. A new member therefore needs a case in each of them, plus a
 * key and a file name.
 */
using System;
using System.Xml.Serialization;

namespace AddIns.Templates.Statistic {
    /// <summary>
    /// Здесь перечисление всех аддинов.
    /// Если начинается новый группа с каким то префиксом 
    /// например все аддины с prefix1: prefix1_1, prefix1_2 
    /// их можно перечислить явно или использовать промежуток
    /// prefix1_*, prefix2 = 78 : его нужно перечислить явно 
    /// </summary>
    [Serializable]
    public enum Addin {
        /// <summary>
        /// Maps to key "us", and Program falls back to this member when it gets no argument.
        /// </summary>
        [StringValue(PropertyNames.UlitmateSuite)]
        UlitmateSuite,

        [StringValue(PropertyNames.MergeTableWizard)]
        MergeTableWizard,

        /// <summary>
        /// These three carry the keys dre1 to dre3 and share one statistic file name.
        /// </summary>
        [StringValue(PropertyNames.DuplicateRemover)]
        DuplicateRemover,
        [StringValue(PropertyNames.DedupeTable)]
        DedupeTable,
        [StringValue(PropertyNames.CompareTwoTable)]
        CompareTwoTable,

        /// <summary>
        /// Keys cww1 to cww3; all three resolve to the ConsolidateWorksheets file.
        /// </summary>
        [StringValue(PropertyNames.CombineWorksheets)]
        CombineWorksheets,
        [StringValue(PropertyNames.CopySeveralSheets)]
        CopySeveralSheets,
        [StringValue(PropertyNames.ConsolidateWorksheets)]
        ConsolidateWorksheets,

        [StringValue(PropertyNames.CombineRowsWizard)]
        CombineRowsWizard,

        /// <summary>
        /// The eight text tools keyed cln1 to cln8 all share the CellCleaner file name.
        /// </summary>
        [StringValue(PropertyNames.TrimSpaces)]
        TrimSpaces,
        [StringValue(PropertyNames.RemoveCharacters)]
        RemoveCharacters,
        [StringValue(PropertyNames.ChangeCase)]
        ChangeCase,
        [StringValue(PropertyNames.ConvertText)]
        ConvertText,
        [StringValue(PropertyNames.ClearFormatting)]
        ClearFormatting,
        [StringValue(PropertyNames.AddText)]
        AddText,
        [StringValue(PropertyNames.SplitText)]
        SplitText,
        [StringValue(PropertyNames.ExtractText)]
        ExtractText,

        [StringValue(PropertyNames.RandomGenerator)]
        RandomGenerator,

        /// <summary>
        /// Shuffle and SelectRandomly share a file with RandomSorter below, although RandomSorter
        /// has its own key, "rns".
        /// </summary>
        [StringValue(PropertyNames.Shuffle)]
        Shuffle,
        [StringValue(PropertyNames.SelectRandomly)]
        SelectRandomly,

        [StringValue(PropertyNames.MergeCells)]
        MergeCells,

        [StringValue(PropertyNames.QuickTools)]
        QuickTools,
        [StringValue(PropertyNames.ColumnsManager)]
        ColumnsManager,

        [StringValue(PropertyNames.RandomSorter)]
        RandomSorter,

        [StringValue(PropertyNames.FindReplace)]
        FindReplace,
        [StringValue(PropertyNames.FuzzyDuplicateFinder)]
        FuzzyDuplicateFinder,

        [StringValue(PropertyNames.SplitNames)]
        SplitNames,

        [StringValue(PropertyNames.SplitTableWizard)]
        SplitTableWizard,

        [StringValue(PropertyNames.FillBlankCells)]
        FillBlankCells,

        [StringValue(PropertyNames.FindBrokenLinks)]
        FindBrokenLinks,

        /// <summary>
        /// The three select-special members differ only in key suffix and share one file.
        /// </summary>
        [StringValue(PropertyNames.SelectSpecialCells)]
        SelectSpecialCells,
        [StringValue(PropertyNames.SelectSpecialCellsByValue)]
        SelectSpecialCellsByValue,
        [StringValue(PropertyNames.SelectSpecialCellsByValueColor)]
        SelectSpecialCellsByValueColor,

        [StringValue(PropertyNames.CommentsManager)]
        CommentsManager,
        [StringValue(PropertyNames.WorkbookManager)]
        WorkbookManager,
        [StringValue(PropertyNames.CreateCards)]
        CreateCards,

        [StringValue(PropertyNames.UnpivotTable)]
        UnpivotTable,

        /// <summary>
        /// Keys clr1 and clr2; both store into the CountSum file.
        /// </summary>
        [StringValue(PropertyNames.CountSumOneColor)]
        CountSumOneColor,
        [StringValue(PropertyNames.CountSumAllColor)]
        CountSumAllColor,

        [StringValue(PropertyNames.TransposeRange)]
        TransposeRange,
        [StringValue(PropertyNames.FlipRange)]
        FlipRange,
        [StringValue(PropertyNames.SwapRanges)]
        SwapRanges,
        [StringValue(PropertyNames.Watermark)]
        Watermark,

        [StringValue(PropertyNames.TableContent)]
        TableContent,
    }

    /// <summary>
    /// Three named choices: Start alone, Finish alone, or both.
    /// </summary>
    public enum IncreaseType {
        OnlyStart,
        OnlyFinish,
        StartAndFinish
    }
}
