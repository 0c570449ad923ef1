/*
 * Routes error text into LogWriter's ErrorLog category, given either as a plain message or as an
 * exception.
 */
using System;

namespace FT.GenericBL
{
    public class ErrorLog
    {
        public static void WriteLog(string strPageName, string strMethodName, string strMessage)
        {
            LogWriter.WriteLog(strPageName, strMethodName, strMessage, "ErrorLog");
        }

        public static void WriteLog(string strPageName, string strMethodName, string strStackTraceStatus, Exception ex)
        {
            string strMessage = string.Empty;
            if (ex != null)
            {
                strMessage = ex.Message;
                // The stack trace is added only when the status is exactly "ON", case-sensitive; a
                // null exception logs an empty message.
                if (strStackTraceStatus == "ON")
                {
                    strMessage = strMessage + Environment.NewLine + ex.StackTrace;
                }
            }
            LogWriter.WriteLog(strPageName, strMethodName, strMessage, "ErrorLog");
        }
    }
}
