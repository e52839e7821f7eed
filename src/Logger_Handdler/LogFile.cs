using System;
using System.IO;

namespace Logger_Handdler
{
    public static class LogFile
    {
        /// <summary>
        /// Appends the entry to the day's file Log/yyyy-MM-dd.log under the program's folder.
        /// </summary>
        public static void WriteLog(string level, string title, string message, string stackTrace)
        {
            DateTime now = DateTime.Now;
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            Directory.CreateDirectory(folder);
            File.AppendAllText(Path.Combine(folder, now.ToString("yyyy-MM-dd") + ".log"),
                String.Format("{0:HH:mm:ss} {1} {2}: {3}{4}{5}{4}", now, level, title, message, Environment.NewLine, stackTrace));
        }
    }
}
