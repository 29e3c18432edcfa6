/*
 * Holds the short keys that name each addin in the statistics JSON. The StringValue attribute on
 * each Addin member and the switches in Fabric both use these same constants. Addins in one group
 * share a key prefix and differ by a number suffix.
 */
namespace AddIns.Templates.Statistic {
    public static class PropertyNames {
        /// <summary>
        /// HardwareId and VersionTrialTrialDays are not addin keys. Fabric.GetAddin has no case for
        /// them, so passing "id" or "v" there throws.
        /// </summary>
        public const string HardwareId = "id";
        public const string VersionTrialTrialDays = "v";

        /// <summary>
        /// Each key must stay unique across this class, because GetAddin switches on them and two
        /// equal constants there would not compile.
        /// </summary>
        public const string UlitmateSuite = "us";

        public const string MergeTableWizard = "mtw";

        public const string DuplicateRemover = "dre1";
        public const string DedupeTable = "dre2";
        public const string CompareTwoTable = "dre3";

        public const string CombineWorksheets = "cww1";
        public const string CopySeveralSheets = "cww2";
        public const string ConsolidateWorksheets = "cww3";

        public const string CombineRowsWizard = "crw";

        /// <summary>
        /// cln1 to cln8 are the eight text tools, and they share one statistic file.
        /// </summary>
        public const string TrimSpaces = "cln1";
        public const string RemoveCharacters = "cln2";
        public const string ChangeCase = "cln3";
        public const string ConvertText = "cln4";
        public const string ClearFormatting = "cln5";
        public const string AddText = "cln6";
        public const string SplitText = "cln7";
        public const string ExtractText = "cln8";

        public const string RandomGenerator = "rnd1";

        public const string Shuffle = "rnd2";
        public const string SelectRandomly = "rnd3";

        public const string MergeCells = "mcw";

        public const string QuickTools = "qt1";
        public const string ColumnsManager = "qt2";

        /// <summary>
        /// rns belongs to RandomSorter, outside the rnd group, though it shares a file with rnd2
        /// and rnd3.
        /// </summary>
        public const string RandomSorter = "rns";

        public const string FindReplace = "aefr";
        public const string FuzzyDuplicateFinder = "fdd";

        public const string SplitNames = "spn";

        public const string SplitTableWizard = "spt";

        public const string FillBlankCells = "fbc";

        public const string FindBrokenLinks = "fbl";

        public const string SelectSpecialCells = "ssc1";
        public const string SelectSpecialCellsByValue = "ssc2";
        public const string SelectSpecialCellsByValueColor = "ssc3";

        public const string CommentsManager = "cm";
        public const string WorkbookManager = "wbm";
        public const string CreateCards = "cc";

        public const string UnpivotTable = "upt";

        public const string CountSumOneColor = "clr1";
        public const string CountSumAllColor = "clr2";

        public const string TransposeRange = "transp";
        public const string FlipRange = "flip";
        public const string SwapRanges = "swap";
        public const string Watermark = "wtm";

        public const string TableContent = "tbl";
    }
}
