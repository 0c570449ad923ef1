/*
 * Appends one line, timestamp | page | method | message, to the file category_yyyyMMdd.log in the
 * log folder, creating the folder as needed and ignoring any failure.
 */
using System;
using System.IO;

namespace FT.GenericBL
{
    public class LogWriter
    {
        /// <summary>
        /// One lock serves every category, so concurrent requests in this process don't collide on
        /// a file.
        /// </summary>
        private static readonly object objFileLock = new object();

        public static void WriteLog(string strPageName, string strMethodName, string strMessage, string strCategory)
        {
            try
            {
                string strFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, GenericConfigManager.LOG_FOLDER);
                string strFile = Path.Combine(strFolder, strCategory + "_" + DateTime.Now.ToString("yyyyMMdd") + ".log");
                string strLine = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " | " + strPageName + " | " + strMethodName + " | " + strMessage + Environment.NewLine;
                lock (objFileLock)
                {
                    Directory.CreateDirectory(strFolder);
                    File.AppendAllText(strFile, strLine);
                }
            }
            catch
            {
            }
        }
    }
}
