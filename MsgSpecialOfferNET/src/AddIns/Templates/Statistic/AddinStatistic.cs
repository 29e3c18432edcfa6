/*
 * Keeps usage counters for one addin and turns them into a short delimited string, which
 * GetJsonStatisticInfo wraps as a "key":"value" pair whose key is the addin's StringValue
 * attribute. The base class writes Start and, when positive, Finish. MergeTableStatistic and
 * ConsolidateWorksheets override both the format and the parse method to carry extra step counters
 * in a fixed order. Each parse method must read fields in exactly the order its GetStatisticInfo
 * writes them. XmlInclude lets an XmlSerializer built for the base type read and write the two
 * subclasses.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace AddIns.Templates.Statistic
{
    /// <summary>
    /// Общий класс для сбора статистики по аддину или по продуктам
    /// доля аддина
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(MergeTableStatistic))]
    [XmlInclude(typeof(ConsolidateWorksheets))]
    public class AddinStatistic
    {
        /// <summary>
        /// В конце работы с аддином внутренняя статистика аддина будет вставленна через разделитель
        /// используется при вдключении доп информации по аддину
        /// </summary>
        public static char Delimiter = '.';

        /// <summary>
        /// Cache for Name. Empty means not yet known, so the getter fills it from Addin on first
        /// read; that is how a deserialized object gets a Name, since Name is marked XmlIgnore.
        /// </summary>
        private string _name = string.Empty;

        public AddinStatistic()
        {
        }

        public AddinStatistic(Addin addin)
        {
            Addin = addin;
            Start = default(int);
            Finish = default(int);
            Name = StringEnum.GetStringValue(addin);
        }

        public AddinStatistic(Addin addin, int start, int finish)
        {
            Addin = addin;
            Start = start;
            Finish = finish;
            Name = StringEnum.GetStringValue(addin);
        }

        /// <summary>
        /// Идентификатор аддина
        /// </summary>
        [XmlIgnore]
        public string Name
        {
            get
            {
                // A null or empty cache is refilled on every read, so setting Name to "" brings
                // back the attribute value. The parameterless constructor leaves Addin at its
                // default, UlitmateSuite, so Name reads "us" until Addin is set.
                if (string.IsNullOrEmpty(_name))
                {
                    _name = StringEnum.GetStringValue(Addin);
                }

                return _name;
            }

            set { _name = value; }
        }

        public Addin Addin { get; set; }

        /// <summary>
        /// With DefaultValue(0), XmlSerializer leaves out a counter that is 0, and a missing
        /// element leaves the property at 0 when read back.
        /// </summary>
        [DefaultValue(0)]
        public int Start { get; set; }

        [DefaultValue(0)]
        public int Finish { get; set; }

        /// <summary>
        /// Exceptions travels only in the XML; none of the format or parse methods here puts it in
        /// the delimited string.
        /// </summary>
        [DefaultValue(0)]
        public int Exceptions { get; set; }

        /// <summary>
        /// Both arguments are inserted as they are, without escaping; ("us", "3.5") gives
        /// "us":"3.5" with the quotes included.
        /// </summary>
        public static string GetJsonProperty(string property, string value)
        {
            return string.Format("\"{0}\":\"{1}\"", property, value);
        }

        /// <summary>
        /// Заполняется свойтсво и значение (key : value)
        /// </summary>
        public static string ParseJsonProperty(string jsonRecord, out string property, out string value)
        {
            Regex regexKeyValue = new Regex("(?:\\\"|\\')(?<key>[^\"]*)(?:\\\"|\\')(?=:)(?:\\:\\s*)(?:\\\"|\\')?(?<value>true|false|[0-9a-zA-Z\\+\\-\\,\\.\\$]*)");

            property = string.Empty;
            value = string.Empty;

            return string.Empty;
        }

        /// <summary>
        /// возвращает в формате json
        /// </summary>
        public virtual string GetJsonStatisticInfo()
        {
            // возвращает в формате с раздилителями "имя аддина":"внутренняя статистика"
            return GetJsonProperty(Name, GetStatisticInfo());
        }

        /// <summary>
        /// заполняет валюю Value
        /// </summary>
        public virtual void ParseJsonStatisticInfo(string value)
        {
            // Reads back what GetStatisticInfo writes: "Start" or "Start.Finish".
            Start = 0;
            // Both counters are cleared before parsing, so an input with no Finish part, or one
            // that fails to convert, leaves Finish at 0 rather than at a value from an earlier
            // call.
            Finish = 0;

            // Split runs outside the try, so a null value throws out of this method. An empty
            // string splits into one empty part, which Convert.ToInt32 rejects, leaving Start at
            // 0.
            var splited = value.Split(Delimiter);
            // Any conversion error is swallowed, and fields converted before it keep their values:
            // "7.x" leaves Start 7 and Finish 0.
            try {
                Start = Convert.ToInt32(splited[0]);
                // Only the first two parts are read, so "4.9.2" sets Start 4 and Finish 9.
                if (splited.Length > 1)
                    Finish = Convert.ToInt32(splited[1]);
            } catch { }
        }

        /// <summary>
        /// Внутренняя статистика подлежищая сохранению
        /// </summary>
        public virtual string GetStatisticInfo()
        {
            // A Finish of 0 or less is dropped. Start 3 with Finish 5 gives "3.5", and Start 3
            // with Finish 0 gives "3"; the parse method reads both back as the same pair.
            if (Finish > 0) {
                return string.Format("{0}{1}{2}",
                    this.Start,
                    Delimiter,
                    this.Finish);
            } else {
                return string.Format("{0}", this.Start);
            }
            
        }

    }
    
    /// <summary>
    /// Adds five counters, Step2 through Step6; there is no Step1.
    /// </summary>
    public class MergeTableStatistic : AddinStatistic {

        public MergeTableStatistic() : base() { }
        public MergeTableStatistic(Addin addin) : base(addin) { }
        public MergeTableStatistic(Addin addin, int start, int finish)
            : base(addin, start, finish) { }

        public int Step2 { get; set; }
        public int Step3 { get; set; }
        public int Step4 { get; set; }
        public int Step5 { get; set; }
        public int Step6 { get; set; }

        public override string GetStatisticInfo()
        {
            // All seven values are always written, zeros included, in the order Start, Step2 to
            // Step6, Finish. Format index 0 is the delimiter. Start 1 and Finish 9 with every step
            // 0 give "1.0.0.0.0.0.9".
            return string.Format("{1}{0}{2}{0}{3}{0}{4}{0}{5}{0}{6}{0}{7}",
                Delimiter,
                this.Start,
                this.Step2,
                this.Step3,
                this.Step4,
                this.Step5,
                this.Step6,
                this.Finish);
        }

        public override void ParseJsonStatisticInfo(string value)
        {
            Start = 0;
            Step2 = 0;
            Step3 = 0;
            Step4 = 0;
            Step5 = 0;
            Step6 = 0;
            Finish = 0;

            // A string with fewer than seven parts stops at the missing index inside the try. The
            // base-style "3.5" therefore sets Start 3 and Step2 5 and leaves Finish 0.
            var splited = value.Split(Delimiter);
            try {
                Start = Convert.ToInt32(splited[0]);
                Step2 = Convert.ToInt32(splited[1]);
                Step3 = Convert.ToInt32(splited[2]);
                Step4 = Convert.ToInt32(splited[3]);
                Step5 = Convert.ToInt32(splited[4]);
                Step6 = Convert.ToInt32(splited[5]);
                Finish = Convert.ToInt32(splited[6]);
            } catch { }
        }

    }

    /// <summary>
    /// Adds four counters, Step1 to Step4, which are written between Start and Finish.
    /// </summary>
    public class ConsolidateWorksheets : AddinStatistic {

        public ConsolidateWorksheets() : base() { }
        public ConsolidateWorksheets(Addin addin) : base(addin) { }
        public ConsolidateWorksheets(Addin addin, int start, int finish)
            : base(addin, start, finish) {
        }


        public int Step1 { get; set; }
        public int Step2 { get; set; }
        public int Step3 { get; set; }
        public int Step4 { get; set; }

        public override string GetStatisticInfo()
        {
            // Six values are written in the order Start, Step1 to Step4, Finish, for example
            // "2.1.0.0.0.6".
            return string.Format("{1}{0}{2}{0}{3}{0}{4}{0}{5}{0}{6}",
                Delimiter,
                this.Start,
                this.Step1,
                this.Step2,
                this.Step3,
                this.Step4,
                this.Finish);
        }

        public override void ParseJsonStatisticInfo(string value)
        {
            Start = 0;
            Step1 = 0;
            Step2 = 0;
            Step3 = 0;
            Step4 = 0;
            Finish = 0;

            // The six parts are read by position under the same rules as in MergeTableStatistic. A
            // short or malformed string keeps the parts converted before the failure and leaves
            // the rest at 0.
            var splited = value.Split(Delimiter);
            try {
                Start = Convert.ToInt32(splited[0]);
                Step1 = Convert.ToInt32(splited[1]);
                Step2 = Convert.ToInt32(splited[2]);
                Step3 = Convert.ToInt32(splited[3]);
                Step4 = Convert.ToInt32(splited[4]);
                Finish = Convert.ToInt32(splited[5]);
            } catch {  }
        }

    }
}
