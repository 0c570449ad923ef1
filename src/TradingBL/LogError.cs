/*
 * Logs text to the ReportError file under PledgeRequestReport, with no method name.
 */
using FT.GenericBL;

namespace TradingBL
{
    public static class LogError
    {
        public static void WriteToFile(string text)
        {
            LogWriter.WriteLog("PledgeRequestReport", string.Empty, text, "ReportError");
        }
    }
}
