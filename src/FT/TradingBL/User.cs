/*
 * Builds a user from the first row that stp_WAGetUserDetails returns for a user id and group id:
 * its user code and two connection strings. Empty defaults are set before the query, so a missing
 * row or a database error leaves empty strings rather than nulls. Both cases are logged, and the
 * constructor catches the database errors itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FT.GenericBL;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace FT.TradingBL
{
    public class User
    {
        public string UserCode { get; private set; }

        public UserInfo UserInfo { get; private set; }

        public Dictionary<string, string> LoginAllowed { get; private set; }

        public User(string strUserId, string strGroupId, bool bIsAdmin, bool bLoadUserInfo, string strPassword, string strSessionId)
        {
            UserCode = string.Empty;
            // Set first so callers see empty strings, not nulls, whatever the lookup does.
            UserInfo = new UserInfo { OMConString = string.Empty, OFConString = string.Empty };
            LoginAllowed = new Dictionary<string, string>();
            try
            {
                Database dbWAdmin = DatabaseFactory.CreateDatabase(GenericConfigManager.WEBADMIN_CONN_STRING);
                DataSet dsUser = dbWAdmin.ExecuteDataSet("stp_WAGetUserDetails", strUserId, strGroupId);
                if (dsUser.Tables.Count > 0 && dsUser.Tables[0].Rows.Count > 0)
                {
                    // Only the first row counts, and a DBNull column becomes an empty string
                    // through Convert.ToString.
                    DataRow drUser = dsUser.Tables[0].Rows[0];
                    UserCode = Convert.ToString(drUser["sUserCode"]);
                    UserInfo.OMConString = Convert.ToString(drUser["sOMConString"]);
                    UserInfo.OFConString = Convert.ToString(drUser["sOFConString"]);
                }
                else
                {
                    ErrorLog.WriteLog("User", "User", "No user record for " + strUserId + "/" + strGroupId);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog("User", "User", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            }
        }
    }
}
