using System;
using System.IO;
using System.Xml.Serialization;
using ObroVik.AddIns.Publish;

namespace ObroVik.AddIns.Templates
{
    /// <summary>
    /// The update settings the add-ins and DrareRix share, kept as XML in the user's
    /// application-data folder.
    /// </summary>
    [XmlRoot("autoupdatesettings", Namespace = "", IsNullable = false)]
    public class AutoUpdateSettings
    {
        private string filePath;

        public AutoUpdateSettings()
        {
            NextCheckAfterThisDate = DateTime.MinValue;
            SkipToThisVersion = string.Empty;
            SkipDays = 3;
            DrareRixPath = string.Empty;
            LatestAvailableVersion = string.Empty;
            LastVersionMessage = new Message();
        }

        /// <summary>
        /// No offer is shown before this date.
        /// </summary>
        public DateTime NextCheckAfterThisDate { get; set; }

        /// <summary>
        /// Versions up to this one are not offered.
        /// </summary>
        public string SkipToThisVersion { get; set; }

        /// <summary>
        /// How many days a check is deferred; the sign is ignored.
        /// </summary>
        public int SkipDays { get; set; }

        /// <summary>
        /// DrareRix.exe to run instead of the one beside the add-in.
        /// </summary>
        public string DrareRixPath { get; set; }

        public string LatestAvailableVersion { get; set; }

        public Message LastVersionMessage { get; set; }

        public static string GetSettingsFilePath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ObroVik", "AutoUpdateSettings.xml");
        }

        public static AutoUpdateSettings FromFile()
        {
            return FromFile(GetSettingsFilePath());
        }

        public static AutoUpdateSettings FromFile(string path)
        {
            AutoUpdateSettings settings = File.Exists(path)
                ? (AutoUpdateSettings)ReadWriteSerializeHelper.GetFromFile(path, typeof(AutoUpdateSettings))
                : new AutoUpdateSettings();
            settings.filePath = path;
            return settings;
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            ReadWriteSerializeHelper.SaveToFile(filePath, true, this);
        }

        public bool IsNextCheckLaterNow()
        {
            return NextCheckAfterThisDate > DateTime.Now;
        }

        public bool IsSkippedVersion(string version)
        {
            if (string.IsNullOrEmpty(version) || string.IsNullOrEmpty(SkipToThisVersion))
            {
                return false;
            }
            return !Updater.isGreaterVersion(version, SkipToThisVersion);
        }

        public void SaveLatestAvailableVersion(UpdateInfo updateInfo)
        {
            LatestAvailableVersion = updateInfo.Version;
            LastVersionMessage.CopyFrom(updateInfo.LastVersionMessage);
            Save();
        }
    }
}
