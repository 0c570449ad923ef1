using System;
using System.Configuration;
using System.IO;

namespace TradingBL
{
    public static class LogError
    {
        private static readonly object lockObject = new object();

        public static void WriteToFile(string text)
        {
            try
            {
                string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Convert.ToString(ConfigurationManager.AppSettings["LOG_FOLDER"]));
                Directory.CreateDirectory(folder);
                string file = Path.Combine(folder, "ReportError_" + DateTime.Now.ToString("yyyyMMdd") + ".log");
                lock (lockObject)
                {
                    File.AppendAllText(file, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + text + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
