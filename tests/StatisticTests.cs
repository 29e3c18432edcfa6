/*
 * Checks the per-tool start and finish counters the add-ins keep in a temp file named by
 * Fabric.GetFileName. Covered here: counting, reading the file back, writing and parsing the short
 * JSON string, parsing the version-trial string, and the XML round trip of SerializableDictionary.
 * Tests share these temp files, so each begins with GetInstance(..., true) or a delete before it
 * counts.
 */
using System.IO;
using System.Linq;
using AddIns.Templates.Statistic;
using Xunit;

namespace Tests
{
    public class StatisticTests
    {
        private static string FilePath(Addin addin)
        {
            return Path.Combine(Path.GetTempPath(), Fabric.GetFileName(addin));
        }

        [Fact]
        public void CountersAreKeptInTheTempFileAndReadBack()
        {
            // The asserted counts rely on this call starting the counters afresh for version
            // 16.1.1.
            Statistic.GetInstance(Addin.MergeTableWizard, "16.1.1", true);
            Statistic.StartIncrease(Addin.MergeTableWizard);
            Statistic.StartIncrease(Addin.MergeTableWizard);
            Statistic.FinishIncrease(Addin.MergeTableWizard);
            Statistic.Increase(Addin.SplitNames, IncreaseType.StartAndFinish);

            Statistic fromFile = Statistic.GetFromFile(Addin.MergeTableWizard, string.Empty, false);
            Assert.Equal("16.1.1", fromFile.Version);
            Assert.Equal(2, fromFile[Addin.MergeTableWizard].Start);
            Assert.Equal(1, fromFile[Addin.MergeTableWizard].Finish);
            Assert.Equal(1, fromFile[Addin.SplitNames].Finish);

            string json = fromFile.GetJSON();
            // Each tool is written as its short name, with starts and finishes joined by a dot: 2
            // starts and 1 finish give "mtw":"2.1".
            Assert.Contains("\"mtw\":\"2.1\"", json);
            Statistic fromJson = Statistic.GetFromJson(json);
            Assert.Equal(2, fromJson[Addin.MergeTableWizard].Start);
            Assert.Equal(1, fromJson[Addin.SplitNames].Start);
        }

        [Fact]
        public void UninstallReadsTheAddinsFileAndBuildsTheSurveyUrl()
        {
            Statistic.GetInstance(Addin.MergeTableWizard, "16.1.1", true);
            Statistic.StartIncrease(Addin.MergeTableWizard);

            // As MsgSpecialOfferNET's Program does for "mtw".
            Statistic stat = Statistic.GetFromFileWhenDeinstall(Fabric.GetAddin("mtw"));
            string url = string.Format(MsgSpecialOfferNET.Localization.strings.UninstallLinkStatistic,
                MsgSpecialOfferNET.Localization.strings.xlsuiteLinkProduct,
                stat.Activated.ToString().ToLower(),
                stat.Version,
                stat.GetJSON());

            Assert.True(stat.ExistsStatisticFile);
            Assert.Contains("xl-suite", url);
            Assert.Contains("16.1.1", url);
            // With one start and no finish, the entry has no dot part.
            Assert.Contains("\"mtw\":\"1\"", url);
        }

        [Fact]
        public void UninstallWithoutAFileMarksTheVersionAsNoStatistic()
        {
            // Deleting the file first makes the uninstall read take its no-file path, and that
            // path must not create the file either.
            File.Delete(FilePath(Addin.RandomGenerator));

            Statistic stat = Statistic.GetFromFileWhenDeinstall(Addin.RandomGenerator);

            Assert.False(stat.ExistsStatisticFile);
            Assert.Equal("rnd1nost", stat.Version);
            Assert.False(File.Exists(FilePath(Addin.RandomGenerator)));
        }

        [Fact]
        public void GetJsonStopsAtTheFirstToolThatWouldPass500Characters()
        {
            // Nine-digit counts for every tool make the JSON far longer than 500 characters, so it
            // has to be cut.
            Statistic stat = new Statistic { Version = "16.1.1" };
            foreach (Addin addin in System.Enum.GetValues(typeof(Addin)))
            {
                stat[addin] = new AddinStatistic(addin, 123456789, 987654321);
            }

            string json = stat.GetJSON();

            Assert.True(json.Length <= 500);
            Assert.EndsWith("}", json);
            // The cut drops whole tools and still closes the object, so the shortened JSON parses
            // back with fewer tools.
            Assert.True(Statistic.GetFromJson(json).Addins.Count < stat.Addins.Count);
        }

        [Fact]
        public void ParseJsonReadsKnownKeysAndIgnoresOthers()
        {
            // Worked case: id sets HardwareID, and v "16.r.30" gives version 16, activated, 30
            // trial days. cln1 "4.2" gives TrimSpaces 4 starts and 2 finishes, and mtw "7" gives 7
            // starts. The unknown zzz is dropped, leaving two tools.
            Statistic stat = Statistic.GetFromJson("{\"id\":\"CPU42\",\"v\":\"16.r.30\",\"cln1\":\"4.2\",\"mtw\":\"7\",\"zzz\":\"1.1\"}");

            Assert.Equal("CPU42", stat.HardwareID);
            Assert.Equal("16", stat.Version);
            Assert.True(stat.Activated);
            Assert.Equal(30, stat.TrialDays);
            Assert.Equal(4, stat[Addin.TrimSpaces].Start);
            Assert.Equal(2, stat[Addin.TrimSpaces].Finish);
            Assert.Equal(7, stat[Addin.MergeTableWizard].Start);
            Assert.Equal(2, stat.Addins.Count);
        }

        [Fact]
        public void VersionTrialDaysReadsTheSevenAndThreePartFormsAndKeepsAnythingElseAsVersion()
        {
            Statistic seven = new Statistic();
            // In the seven-part form, the first five numbers join into version 51234, r marks it
            // activated, and 30 and 12 become the trial and count days. In the three-part form
            // below, t leaves it not activated.
            seven.SetVersionTrialTrialDays("5.1.2.3.4.r:30.12");
            Assert.Equal("51234", seven.Version);
            Assert.True(seven.Activated);
            Assert.Equal(30, seven.TrialDays);
            Assert.Equal(12, seven.CountDays);

            Statistic three = new Statistic();
            three.SetVersionTrialTrialDays("16.t.20");
            Assert.Equal("16", three.Version);
            Assert.False(three.Activated);
            Assert.Equal(20, three.TrialDays);

            Statistic broken = new Statistic();
            broken.SetVersionTrialTrialDays("16.r");
            // Two parts match neither form, so the whole string is kept as the version.
            Assert.Equal("16.r", broken.Version);
        }

        [Fact]
        public void GetFromFileRecordsANewVersionAndResetsWhenAskedTo()
        {
            Statistic.GetInstance(Addin.FindReplace, "1.0", true);
            Statistic.StartIncrease(Addin.FindReplace);

            // A new version is stored in the file with the counts kept, so a later call with an
            // empty version reads 2.0 back. Passing true clears every tool's counts.
            Statistic updated = Statistic.GetFromFile(Addin.FindReplace, "2.0", false);
            Assert.Equal("2.0", updated.Version);
            Assert.Equal(1, updated[Addin.FindReplace].Start);
            Assert.Equal("2.0", Statistic.GetFromFile(Addin.FindReplace, string.Empty, false).Version);

            Statistic reset = Statistic.GetFromFile(Addin.FindReplace, "2.0", true);
            Assert.Empty(reset.Addins);
        }

        /// <summary>
        /// Serialized only: a dictionary member followed by a plain string, with Next left null so
        /// the callbacks meet a null member.
        /// </summary>
        public class Holder
        {
            public SerializableDictionary<string, int> Items { get; set; }
            public string After { get; set; }
            public Holder Next { get; set; }
        }

        [Fact]
        public void ADictionaryMemberReadsBackWithTheMembersAfterItAndCallbacksPassNullMembers()
        {
            string path = Path.Combine(Path.GetTempPath(), "holder.xml");
            Holder holder = new Holder { Items = new SerializableDictionary<string, int> { { "mtw", 2 } }, After = "kept" };
            ReadWriteSerializeHelper.SaveToFile(path, true, holder);

            Holder back = (Holder)ReadWriteSerializeHelper.GetFromFile(path, typeof(Holder));
            ReadWriteSerializeHelper.CheckForDeserializationCallbacks(back);

            // After read back shows that the dictionary member did not take in the members that
            // follow it.
            Assert.Equal(2, back.Items["mtw"]);
            Assert.Equal("kept", back.After);
        }

        [Fact]
        public void ReadingAToolWithoutStatisticsAddsADefaultEntry()
        {
            Statistic stat = new Statistic();

            // The indexer adds a zero entry, named by the tool's short name, for a tool that has
            // no statistics yet.
            AddinStatistic entry = stat[Addin.Watermark];

            Assert.Equal(0, entry.Start);
            Assert.Equal("wtm", entry.Name);
            Assert.True(stat.Addins.ContainsKey(Addin.Watermark));
        }
    }
}
