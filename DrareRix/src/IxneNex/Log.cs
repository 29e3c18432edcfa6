/*
 * Keeps a process-wide, timestamped text log in a static StringBuilder, trimmed to the newest
 * MaxRecords lines on every Add. Text returns the buffer and Clear empties it. Save asks for a
 * file through a save dialog and writes the buffer there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace IxneNex
{
    public static class Log
    {
        /// <summary>
        /// The limit counts lines, not entries, so one multi-line entry uses several of the 100.
        /// </summary>
        private static int MaxRecords = 100;
        private static StringBuilder log = new StringBuilder();

        public static void Clear()
        {
            log.Clear();
        }

        public static string Text()
        {
            return log.ToString();
        }
        public static void Add(string text)
        {
            // Prefixes local month/day/two-digit year, 24-hour time and UTC offset, and AppendLine
            // adds the line break.
            log.AppendLine(string.Format("{0:MM/dd/yy H:mm:ss zzz}: {1}", DateTime.Now, text));

            // Text ending in a newline splits into one more piece than it has lines, hence the
            // minus one.
            var lineCount = log.ToString().Split(new char[] { '\n' }).Length - 1;
            while (lineCount-- > MaxRecords)
            {
                // Drops the first line plus its '\n' (the +1) until MaxRecords lines remain, so an
                // entry of several lines pushes out as many old ones.
                log.Remove(0, log.ToString().Split(new char[] { '\n' })
                    .FirstOrDefault().Length + 1);
            }
        }

        public static void Save()
        {
            try
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                
                sfd.FileName = "sydatiaAddin-log-" + DateTime.Now.ToString("MM-dd-yy");
                sfd.DefaultExt = Path.GetExtension("txt");
                sfd.Filter = "Log files (*.txt)|*.txt";

                if (sfd.ShowDialog() != DialogResult.OK)
                    return;

                if (string.IsNullOrEmpty(sfd.FileName))
                    return;

                // Passing false overwrites an existing file instead of appending to it.
                StreamWriter sw = new StreamWriter(sfd.FileName, false);
                sw.Write(log.ToString());
                sw.Flush();
                sw.Close();
                sw = null;
            }
            catch (Exception e)
            {
                // The bare throw that follows keeps the original stack trace.
                e.Data.Add("Log.Save exception", e.Message);
                throw;
            }
        }
    }
}
