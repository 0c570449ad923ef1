/*
 * Copies each inserted row's nRefNum into the RefNo of the request row at the same index, then
 * writes that request's fields to the DP log. A failure such as a missing column ends the loop, so
 * later rows stay unlogged, and the failure is written to ErrorLog.
 */
using System;
using System.Data;
using FT.GenericBL;

namespace FT.PGBL.PledgeProcess
{
    public class ProcessPledgeResponse
    {
        public static void ProcessUnpledgeRequest(DataTable dtRequest, DataTable dtInserted)
        {
            try
            {
                for (int i = 0; i < dtRequest.Rows.Count; i++)
                {
                    DataRow drRequest = dtRequest.Rows[i];
                    // With 3 request rows and 2 inserted rows, the third request row keeps
                    // whatever RefNo it already had.
                    if (i < dtInserted.Rows.Count)
                    {
                        // Writes into dtRequest itself, so the caller sees the numbers after the
                        // call.
                        drRequest["RefNo"] = Convert.ToString(dtInserted.Rows[i]["nRefNum"]);
                    }
                    LogWriter.WriteLog("ProcessPledgeResponse", "ProcessUnpledgeRequest", "Unpledge request: UserId " + Convert.ToString(drRequest["UserId"])
                        + ", GroupId " + Convert.ToString(drRequest["GroupId"]) + ", UserCode " + Convert.ToString(drRequest["UserCode"])
                        + ", BeneficiaryAccountNumber " + Convert.ToString(drRequest["BeneficiaryAccountNumber"]) + ", ISIN " + Convert.ToString(drRequest["ISIN"])
                        + ", ISINName " + Convert.ToString(drRequest["ISINName"]) + ", Qty " + Convert.ToString(drRequest["QtyToUnpledge"])
                        + ", RefNo " + Convert.ToString(drRequest["RefNo"]), "DP");
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog("ProcessPledgeResponse", "ProcessUnpledgeRequest", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            }
        }
    }
}
