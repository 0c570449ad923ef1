using FT;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FT.TradingBL;
using GenericDBManipulation;
using System.Xml;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Text;
using System.Data;
using System.Collections.Specialized;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using FT.GenericBL;
using System.Web.Services;
using FT.Constant;
using FT.PGBL.PledgeProcess;
using System.Data.OleDb;
using System.Web.UI.HtmlControls;

public partial class PledgeRequest : FT.BasePageUI
{
    #region Variables
    /// <summary>
    /// Built from the user and group ids; its user code and two connection strings are copied into
    /// Session, because page fields start fresh on each request and only Session carries them to
    /// later postbacks.
    /// </summary>
    private User objUser;
    private UserInfo userinfo;
    protected string strODINConn = string.Empty;
    /// <summary>
    /// Public message text, set only in the CDSL branch of SubmitForm when no encrypted payload
    /// could be built.
    /// </summary>
    public string strMessage = string.Empty;
    public string strUserId = string.Empty;
    public string strGroupId = string.Empty;
    public string strManagerIP = string.Empty;
    public string strUserCode = string.Empty;
    public string strGroupCode = string.Empty;
    public string strSessionId = string.Empty;
    public string strProduct = string.Empty;
    /// <summary>
    /// Starts as "L" and is replaced by the caller's theme parameter; only "L" and "D" pick a
    /// product stylesheet, so any other value adds none.
    /// </summary>
    public String strTheme = "L";
    public string sDPId = String.Empty;
    public string sClientId = string.Empty;
    public string strReqRef = string.Empty;
    /// <summary>
    /// Sent as the Version member of the CDSL details object that SubmitForm logs.
    /// </summary>
    public string strVersion = "1.0";
    /// <summary>
    /// AES-encrypted JSON of the CDSL pledge request; a non-empty value is what sets the CDSL
    /// request flags in SubmitForm.
    /// </summary>
    public string strEncRequestData = string.Empty;
    /// <summary>
    /// API address from the broker configuration row; for NSDL it is also the first part of the
    /// string that is digitally signed.
    /// </summary>
    public string strRequestUrl = string.Empty;
    /// <summary>
    /// DP id saved with the request record; for CDSL it is reduced to its last six digits with
    /// leading zeros dropped.
    /// </summary>
    public string strDPId = String.Empty;
    /// <summary>
    /// Broker order number saved with the pledge record; built from the broker DP id plus epoch
    /// seconds, and rebuilt in the NSDL branch.
    /// </summary>
    protected string strCDSLBrokerOrdrNo = string.Empty;
    protected string strBrokerDpId = String.Empty;
    protected string strBrokerClientId = String.Empty;
    /// <summary>
    /// Request reference built by appending to this field, which holds an empty string at the start
    /// of each request.
    /// </summary>
    public string strUniqueRefNo = String.Empty;
    protected string strSegmentId = string.Empty;
    private GridViewRow grdRow;
    /// <summary>
    /// Reset to empty on every Page_Load and set to "true" only when SubmitForm produced an
    /// encrypted CDSL payload or a non-empty NSDL signature.
    /// </summary>
    public string strReqparams = string.Empty;
    /// <summary>
    /// Follows strReqparams: empty unless this submit produced a payload, "true" otherwise.
    /// </summary>
    public string strPostparams = string.Empty;
    public string strDepository = string.Empty;
    public string strRequestor = string.Empty;
    public string strRequestorID = string.Empty;
    public string strChannel = string.Empty;
    public string strTransactionType = string.Empty;
    public string strReqId = string.Empty;
    public string strOrderReqDetails = string.Empty;
    public string strRequestTime = string.Empty;
    /// <summary>
    /// Digital signature of the NSDL query string; its emptiness decides the NSDL request flags.
    /// </summary>
    public string strDigSign = string.Empty;
    public string strErrMessage = string.Empty;
    public string strPledgeCSSTheme = string.Empty;
    /// <summary>
    /// Collateral price setting from the pledge configuration row; "0" makes GetDPStockConfig try
    /// the last traded price before the closing price, any other value the reverse. SubmitForm
    /// declares a local with the same name, so this field is not read there.
    /// </summary>
    private string strPledgeColPrice = "";
    private DataFetcher df;
    public int nDPId = 0;
    public int nClientId = 0;
    /// <summary>
    /// Address of the NSDL response page, built in SubmitForm by replacing the last path segment of
    /// the configured request URL.
    /// </summary>
    public string strPledgeNSDLResponsePath = string.Empty;
    /// <summary>
    /// Retry count for the NSDL response, read from configuration and converted with
    /// Convert.ToInt32 in the NSDL branch.
    /// </summary>
    public int nPledgeNSDLMultiISIN_Tries = 0;
    public int nPledgeNSDLMultiRetry_Interval = 0;
    /// <summary>
    /// Copy of the NSDL broker order number, set just before the NSDL string is signed.
    /// </summary>
    public string sBrokerOrderNo = string.Empty;
    /// <summary>
    /// Source DP id forced to exactly eight characters, left-padded with zeros or cut to the first
    /// eight.
    /// </summary>
    public string strNSDLDPId = string.Empty;
    private int PledgeQty;
    private int PledgeColPrice;
    private int DPPriority;
    private long nCollateralvalue;

    /// <summary>
    /// Caller parameters after decoding; stays empty unless a query string of type "1" or "2" or a
    /// form post supplied them, and then no user fields are set.
    /// </summary>
    NameValueCollection nvQS = new NameValueCollection();

    #endregion

    /// <summary>
    /// Numeric product code chosen from the product name; it stays 0 for products other than DIET,
    /// CNT and TWS.
    /// </summary>
    protected int nProductCode = 0;
    /// <summary>
    /// Eight-character DP id used as the first half of the CDSL pledgor BO id.
    /// </summary>
    public string strCDSLDPId = String.Empty;

    /// <summary>
    /// Loads data on the first request and, on postbacks, reloads it only when the resubmission
    /// token does not match or when the Session pledge details have been lost.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Cleared on every request so that a plain postback never carries the request flags set by
        // an earlier submit.
        strReqparams = "";
        strPostparams = string.Empty;
        bool isOdinResponse = false;
        if (!IsPostBack)
        {
            // Creates the token that OnPreRender copies into ViewState; SubmitForm acts only when
            // the token posted back still equals the Session value.
            Session["update"] = Server.UrlEncode(System.DateTime.Now.ToString());
            // An ActiveViewIndex of -1 means no view has been chosen yet, so the pledge view is
            // shown.
            if (mvPledgeSummary.ActiveViewIndex == -1)
            {
                mvPledgeSummary.ActiveViewIndex = 0;
            }
            // The unpledge tab stays hidden unless GetDPStockConfig finds the UnpledgeHolding
            // setting equal to "1".
            btnUnpledgeView.Visible = false;
            // Must run first: GetDPStockConfig reads the user id, group id, user code and
            // connection strings that this call writes to Session.
            GetFundsViewParameters();
            GetDPStockConfig();
            if (FT.GenericBL.ConfigManager.APP_PLEDGE_DISCLAIMER != string.Empty)
            {
                String strviewdisclaimer = FT.GenericBL.ConfigManager.APP_PLEDGE_DISCLAIMER;
                // Each "|"-separated part becomes a numbered line, so "A|B" shows "1: A<br>2:
                // B<br>".
                string[] strText = strviewdisclaimer.Split('|');
                string strDisclaimer = "";
                for (int i = 0; i < strText.Length; i++)
                {
                    string strData = strText[i];
                    strDisclaimer = strDisclaimer + (i + 1) + ": " + strData + "<br>";
                }
                lblDisclaimer.Text = strDisclaimer;
            }
            else
            {
                lblDisclaimer.Text = "Pledged Qty includes both total pledge quantity and quantity in process for the day.";
            }
        }
        else
        {
            // A mismatch means the posted ViewState holds an older token than Session, for example
            // a form posted again after SubmitForm replaced the token, so data is reloaded instead
            // of a second request being sent.
            if (Session["update"] != null && ViewState["update"] != null)
            {
                if (Session["update"].ToString() != ViewState["update"].ToString())
                {
                    GetFundsViewParameters();
                    GetDPStockConfig();
                    if(mvPledgeSummary.ActiveViewIndex == 1)
                    {
                        // The unpledge view has its own data, so it is refreshed too when that
                        // view is showing.
                        GetUnpledgeQtyDetails();
                    }
                    // Marks that data was just reloaded, so the block below does not load it a
                    // second time.
                    isOdinResponse = true;
                    // Registers a call to the client HideLoader function so the loading indicator
                    // is removed after the reload.
                    ClientScript.RegisterStartupScript(this.GetType(), "Loading", "HideLoader();", true);
                }
            }

            // Missing pledge details (an expired Session, or a load that never stored them)
            // trigger a new token and a full reload.
            if (Session["PledgeDPDetails"] == null)
            {
                Session["update"] = Server.UrlEncode(System.DateTime.Now.ToString());
                if (!isOdinResponse)
                {
                    GetFundsViewParameters();
                    GetDPStockConfig();
                    if (mvPledgeSummary.ActiveViewIndex == 1)
                    {
                        GetUnpledgeQtyDetails();
                    }
                }
            }
        }

    }

    /// <summary>
    /// Fills the user fields and Session from the caller's parameters, then sets stylesheets and
    /// builds the User that supplies the connection strings. Any exception is logged, and the
    /// fields set before it are kept.
    /// </summary>
    private void GetFundsViewParameters()
    {
        try
        {
            // A query string wins over a form post; with both present, the form is ignored.
            if (Request.QueryString.Count > 0)
            {
                string strrequestType = Convert.ToString(Request.QueryString["type"]);
                // Only request types "1" and "2" are read; a query string with another or missing
                // type leaves nvQS empty, so no user field is set.
                if (strrequestType == "1" || strrequestType == "2")
                {
                    if (Request.QueryString["enct"] != null)
                    {
                        string enctrequestdata = Convert.ToString(Request.QueryString["enct"]);
                        if (strrequestType == "1")
                        {
                            string decodedrequestdata = String.Empty;
                            byte[] encodedDataAsBytes = null;
                            try
                            {
                                // Text that is not valid Base64 is ignored here, leaving the
                                // decoded string empty and the parsed collection with no keys.
                                encodedDataAsBytes = Convert.FromBase64String(Convert.ToString(Request.QueryString["enct"]));
                            }
                            catch { }
                            if (encodedDataAsBytes != null)
                            {
                                // ASCII decoding turns every byte above 127 into '?', so only
                                // ASCII parameter text survives this step.
                                decodedrequestdata = System.Text.Encoding.ASCII.GetString(encodedDataAsBytes);
                            }
                            // Logs the decoded parameters only when the PLEDGELOG app setting is
                            // exactly "ON".
                            if (System.Configuration.ConfigurationManager.AppSettings["PLEDGELOG"] == "ON")
                            {
                                ErrorLog.WriteLog("PledgeRequest.aspx", "Pledge.3.GetFundsViewParameters", decodedrequestdata);
                            }
                            nvQS = HttpUtility.ParseQueryString(decodedrequestdata);
                        }
                        else if (strrequestType == "2")
                        {
                            // Type "2" parameters are TDES-decrypted with the configured
                            // WAVE_API_KEY and then parsed as a query string.
                            nvQS = HttpUtility.ParseQueryString(FT.TradingBL.CommonMethods.DecryptTDES(enctrequestdata, ConfigManager.WAVE_API_KEY));
                            if (System.Configuration.ConfigurationManager.AppSettings["PLEDGELOG"] == "ON")
                            {
                                ErrorLog.WriteLog("PledgeRequest.aspx", "Pledge.2.GetFundsViewParameters", FT.TradingBL.CommonMethods.DecryptTDES(enctrequestdata, ConfigManager.WAVE_API_KEY));
                            }
                        }
                    }
                    else
                    {
                        // Without an "enct" value the query string itself holds the parameters.
                        nvQS = Request.QueryString;
                        if (System.Configuration.ConfigurationManager.AppSettings["PLEDGELOG"] == "ON")
                        {
                            ErrorLog.WriteLog("PledgeRequest.aspx", "Pledge.1.GetFundsViewParameters", string.Join("|", nvQS));
                        }
                    }
                }
            }
            else if (Request.Form != null && Request.Form.Keys.Count > 0)
            {
                // With no query string, the fields of a form post are used as the parameters.
                nvQS = Request.Form;
                if (System.Configuration.ConfigurationManager.AppSettings["PLEDGELOG"] == "ON")
                {
                    ErrorLog.WriteLog("PledgeRequest.aspx", "Pledge.1.GetFundsViewParameters", string.Join("|", nvQS));
                }
            }

            // An empty parameter set skips everything below, leaving Session as earlier requests
            // left it.
            if (nvQS.AllKeys.Count() > 0)
            {
                // Product is optional; when absent strProduct stays empty and no product code is
                // chosen.
                if (nvQS["Product"] != null)
                {
                    strProduct = nvQS["Product"].Trim();
                    Session["Product"] = nvQS["Product"].Trim();
                }

                // Product names are compared in upper case, so "diet" and "DIET" both map to code
                // 23.
                if (strProduct.ToUpper() == "DIET")
                {
                    nProductCode = 23;
                }
                else if (strProduct.ToUpper() == "CNT")
                {
                    nProductCode = 26;
                }
                else if (strProduct.ToUpper() == "TWS")
                {
                    nProductCode = 24;
                }

                // Convert.ToString returns null for a missing string key, and Trim then throws, so
                // a missing UserId, GroupId, ManagerIP, DealerCode, GroupCode, SessionId or theme
                // ends parsing in the catch block.
                strUserId = Convert.ToString(nvQS["UserId"]).Trim();
                Session["UserId"] = Convert.ToString(nvQS["UserId"]).Trim();
                strGroupId = Convert.ToString(nvQS["GroupId"]).Trim();
                Session["GroupId"] = Convert.ToString(nvQS["GroupId"]).Trim();
                strManagerIP = Convert.ToString(nvQS["ManagerIP"]).Trim();
                Session["ManagerIP"] = Convert.ToString(nvQS["ManagerIP"]).Trim();
                strUserCode = Convert.ToString(nvQS["DealerCode"]).Trim();
                Session["UserCode"] = Convert.ToString(nvQS["DealerCode"]).Trim();
                strGroupCode = Convert.ToString(nvQS["GroupCode"]).Trim();
                strSessionId = Convert.ToString(nvQS["SessionId"]).Trim();
                strTheme = Convert.ToString(nvQS["theme"]).Trim();

                // Picks the colour stylesheet from the product and theme: WAVE and WAVE2 have
                // their own files, and any other product uses the aero files.
                if (strProduct.ToUpper() == "WAVE")
                {
                    if (strTheme.ToUpper() == "L")
                    {
                        stylePerProduct.Attributes.Add("href", "CSS/style_light_wave_vars.css");
                    }
                    if (strTheme.ToUpper() == "D")
                    {
                        stylePerProduct.Attributes.Add("href", "CSS/style_dark_wave_vars.css");
                    }
                }
                else if (strProduct.ToUpper() == "WAVE2")
                {
                    if (strTheme.ToUpper() == "L")
                    {
                        stylePerProduct.Attributes.Add("href", "CSS/wave2_styles_pledge_light.css");
                    }
                    if (strTheme.ToUpper() == "D")
                    {
                        stylePerProduct.Attributes.Add("href", "CSS/wave2_styles_pledge_dark.css");
                    }
                }
                else
                {
                    if (strTheme.ToUpper() == "L")
                    {
                        stylePerProduct.Attributes.Add("href", "CSS/style_light_aero_vars.css");
                    }
                    if (strTheme.ToUpper() == "D")
                    {
                        stylePerProduct.Attributes.Add("href", "CSS/style_dark_aero_vars.css");
                    }
                }

                // WAVE2 gets its own layout stylesheet; every other product shares
                // styles_pledge.css.
                if (strProduct.ToUpper() == "WAVE2")
                {
                    cssPerProduct.Attributes.Add("href", "CSS/styles_pledge_wave_2_0.css");
                }
                else
                {
                    cssPerProduct.Attributes.Add("href", "CSS/styles_pledge.css");
                }
                // The disclaimer link is set only when a non-empty page is configured.
                if (FT.GenericBL.ConfigManager.PLEDGE_DISCLAIMER_PAGE != null && FT.GenericBL.ConfigManager.PLEDGE_DISCLAIMER_PAGE.Length > 0)
                {
                    pledgeDisclaimerPage.Attributes.Add("href", FT.GenericBL.ConfigManager.PLEDGE_DISCLAIMER_PAGE);
                }
                // The User built from user and group ids supplies the code and connection strings;
                // the UserCode stored a few lines up from DealerCode is replaced here by
                // objUser.UserCode.
                objUser = new User(strUserId, strGroupId, false, true, "", "");
                Session["UserCode"] = objUser.UserCode;
                Session["OMConString"] = objUser.UserInfo.OMConString;
                Session["OFConString"] = objUser.UserInfo.OFConString;
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("PledgeRequest.aspx", "GetFundsViewParameters", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Runs stp_GetDealerCodeDetails for the current user and group on the OM connection and logs
    /// any error status or exception to the "DP" log.
    /// </summary>
    private void SetOdinInfo()
    {
        try
        {
            string strQry = "";
            int nErrStatus = 0;
            string strErrMessage = "";
            objUser = new User(strUserId, strGroupId, false, true, "", "");
            // Doubles each single quote before placing the ids in the quoted arguments, so "a'b"
            // is sent as 'a''b'; null ids become empty strings.
            strQry = "Exec stp_GetDealerCodeDetails '" + (strUserId ?? "").Replace("'", "''") + "', '" + (strGroupId ?? "").Replace("'", "''") + "'";
            df = new DataFetcher(objUser.UserInfo.OMConString);
            // ExecuteTable reports failure through nErrStatus and strErrMessage; the connection is
            // closed right after the call either way.
            DataTable dt = df.ExecuteTable(strQry, ref nErrStatus, ref strErrMessage, 0);
            df.CloseConnection();

            if (nErrStatus != 0)
            {
                LogWriter.WriteLog("PledgeRequest.aspx", "SetOdinInfo", strErrMessage.Trim(), "DP");
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("PledgeRequest.aspx", "SetOdinInfo", ex.ToString().Trim(), "DP");
        }
    }

    /// <summary>
    /// Loads holdings and pledge settings, counts pending requests as pledged, works out each row's
    /// requestable quantity and collateral value, then binds the rows and caches them in Session.
    /// Returns the raw stp_GETPledgeDetail result, or an empty DataSet if creating the databases
    /// fails.
    /// </summary>
    private DataSet GetDPStockConfig()
    {
        DataSet dsRequest = new DataSet();
        DataSet dsQuantity = new DataSet();
        string strPledgeQty = string.Empty;
        string strDPPriority = string.Empty;
        int nDpQuantity = 0;
        int nPoolQuantity = 0;
        int nPledgeColPoolQty = 0;
        int nPledgeColDBQty = 0;
        int nPledgeQty = 0;
        int nTotalPledgedQty = 0;
        decimal dTemp = 0;
        decimal pTemp = 0;
        try
        {
            Database dbWAdmin = DatabaseFactory.CreateDatabase(GenericConfigManager.WEBADMIN_CONN_STRING);
            // Pending pledge quantities per ISIN come from the web admin database, keyed by the
            // Session user and group.
            dsQuantity = dbWAdmin.ExecuteDataSet("stp_WAGetPledgeISINPendingQty", Convert.ToString(Session["UserId"]), Convert.ToString(Session["GroupId"]));
            Database dbconn = DatabaseFactory.CreateDatabase(Convert.ToString(Session["OMConString"]));
            // Table 0 of this result holds the holdings rows, table 1 the pledge settings and
            // table 2 is stored with them; the code below relies on this order.
            dsRequest = dbconn.ExecuteDataSet("stp_GETPledgeDetail", Convert.ToString(Session["UserCode"]));
            // Fewer than two tables means nothing is bound, and the earlier PledgeHoldings in
            // Session stays as it was.
            if (dsRequest.Tables.Count > 1)
            {
                // Settings are read from the first row of table 1: PledgeQty picks DP, pool or
                // split pricing, DPPriority the split order, PledgeColPrice the price fallback.
                strPledgeQty = Convert.ToString(dsRequest.Tables[1].Rows[0]["PledgeQty"]);
                strDPPriority = Convert.ToString(dsRequest.Tables[1].Rows[0]["DPPriority"]);
                strPledgeColPrice = Convert.ToString(dsRequest.Tables[1].Rows[0]["PledgeColPrice"]);
                if (dsRequest.Tables[1].Columns.Contains("UnpledgeHolding"))
                {
                    if (Convert.ToString(dsRequest.Tables[1].Rows[0]["UnpledgeHolding"]) == "1")
                    {
                        btnUnpledgeView.Visible = true;
                    }
                }
                // Copies of tables 1 and 2 are stored as tables 0 and 1 of PledgeDPDetails, so
                // SubmitForm reads settings from Tables[0] and the priority-1 DP row from
                // Tables[1].
                if (dsRequest.Tables[1].Rows.Count > 0 && dsRequest.Tables[2].Rows.Count > 0)
                {
                    DataSet dsOdinDP = new DataSet();
                    DataTable tblOdinDp = dsRequest.Tables[1].Copy();
                    DataTable tblOdinPool = dsRequest.Tables[2].Copy();

                    dsOdinDP.Tables.Add(tblOdinDp);
                    dsOdinDP.Tables.Add(tblOdinPool);
                    Session["PledgeDPDetails"] = dsOdinDP;
                }
                DataTable dtBO = new DataTable();
                // Pending quantities are merged only when both sides have rows; otherwise a copy
                // of the holdings is used as is.
                if (dsQuantity != null && dsQuantity.Tables.Count > 0 && dsQuantity.Tables[0].Rows.Count > 0 && dsRequest.Tables[0].Rows.Count > 0)
                {
                    dtBO = updatePledgeQuantityCount(dsRequest.Tables[0], dsQuantity.Tables[0]);
                }
                else
                {
                    dtBO = dsRequest.Tables[0].Copy();
                }
                DataTable dtHoldings = dtBO;
                // dtHoldings is the same table as dtBO; these added columns hold the computed
                // values and the settings that the bound rows expose.
                dtHoldings.Columns.Add("nCollateralvalue", typeof(decimal));
                dtHoldings.Columns.Add("nPledgedReqQuantity", typeof(Int32));
                dtHoldings.Columns.Add("nLTP", typeof(decimal));
                dtHoldings.Columns.Add("nCollateralMargin", typeof(decimal));
                dtHoldings.Columns.Add("nStockValue", typeof(decimal));
                dtHoldings.Columns.Add("sColPriceConfig", typeof(string));
                dtHoldings.Columns.Add("nClosePrice", typeof(decimal));
                dtHoldings.Columns.Add("sPledgeQtyConfig", typeof(string));
                dtHoldings.Columns.Add("sDPPriorityConfig", typeof(string));
                dtHoldings.Columns.Add("nCollateralPrice_New", typeof(string));
                // One lookup fetches prices for every ISIN in the holdings; GetLTP later picks
                // rows from its first table.
                DataSet dsLTP = GetLTPFromScripISIN(dtHoldings, Convert.ToString(Session["OFConString"]));

                // Running sum of every row's collateral value, shown in lblTotColMargin.
                decimal nTotalCollateralMargin = 0;

                foreach (DataRow dr in dtHoldings.Rows)
                {
                    string strLTP = string.Empty;
                    // Requestable quantity is available minus pledged, so 100 available with 30
                    // pledged gives 70; a missing or zero available quantity, or a missing pledged
                    // quantity, gives 0.
                    if (dr["nAvailableQuantity"] != System.DBNull.Value && Convert.ToInt32(dr["nAvailableQuantity"]) != 0 && dr["nPledgedQuantity"] != System.DBNull.Value)
                    {
                        dr["nPledgedReqQuantity"] = Convert.ToString(Convert.ToInt32(dr["nAvailableQuantity"]) - Convert.ToInt32(dr["nPledgedQuantity"]));
                    }
                    else
                    {
                        dr["nPledgedReqQuantity"] = 0;
                    }

                    if (dr["nHairCutPercentage"] != System.DBNull.Value)
                    {
                        // Stored haircut values are divided by 100 before use, so a stored 2500
                        // becomes 25, then used as (100 - 25) / 100.
                        dr["nHairCutPercentage"] = Convert.ToDecimal(dr["nHairCutPercentage"]) / 100;
                    }
                    else
                    {
                        dr["nHairCutPercentage"] = 0.00;
                    }

                    if (dr["nPOOLHairCutPercentage"] != System.DBNull.Value)
                    {
                        // The pool haircut is scaled the same way; a missing value becomes 0.
                        dr["nPOOLHairCutPercentage"] = Convert.ToDecimal(dr["nPOOLHairCutPercentage"]) / 100;
                    }
                    else
                    {
                        dr["nPOOLHairCutPercentage"] = 0.00;
                    }

                    if (dr["nCollateralPrice"] != System.DBNull.Value)
                    {
                        // Stored collateral prices are divided by 100 as well, so a stored 15000
                        // becomes 150.
                        dr["nCollateralPrice"] = Convert.ToDecimal(dr["nCollateralPrice"]) / 100;
                    }
                    else
                    {
                        dr["nCollateralPrice"] = 0.00;
                    }

                    // Setting "1" prices the whole quantity at the pool haircut by copying it over
                    // the DP haircut.
                    if (strPledgeQty == "1")
                    {
                        dr["nHairCutPercentage"] = dr["nPOOLHairCutPercentage"];
                    }
                    else if (strPledgeQty == "2")
                    {
                        // Setting "2" splits the requestable quantity between DP and pool; missing
                        // or zero DP, pool and pledged quantities count as 0.
                        nPledgeQty = Convert.ToInt32(dr["nPledgedReqQuantity"]);
                        nPoolQuantity = dr["nPoolQuantity"] != System.DBNull.Value && Convert.ToInt32(dr["nPoolQuantity"]) != 0 ? Convert.ToInt32(dr["nPoolQuantity"]) : 0;
                        nDpQuantity = dr["nDPQuantity"] != System.DBNull.Value && Convert.ToInt32(dr["nDPQuantity"]) != 0 ? Convert.ToInt32(dr["nDPQuantity"]) : 0;
                        nTotalPledgedQty = dr["nPledgedQuantity"] != System.DBNull.Value && Convert.ToInt32(dr["nPledgedQuantity"]) != 0 ? Convert.ToInt32(dr["nPledgedQuantity"]) : 0;
                        // DPPriority "0" fills DP first: with 70 requested, 50 DP, 40 pool and 30
                        // already pledged, 30 does not exceed 50, so 50 goes to DP and 20 to pool.
                        // Once pledged exceeds DP, the request goes to pool, capped at the pool
                        // quantity.
                        if (strDPPriority == "0")
                        {
                            if (nTotalPledgedQty > nDpQuantity)
                            {
                                nPledgeColPoolQty = nPledgeQty > nPoolQuantity ? nPoolQuantity : nPledgeQty;
                                nPledgeColDBQty = 0;
                            }
                            else
                            {
                                nPledgeColDBQty = nPledgeQty > nDpQuantity ? nDpQuantity : nPledgeQty;
                                nPledgeColPoolQty = nPledgeQty > nDpQuantity ? nPledgeQty - nDpQuantity : 0;
                            }
                        }
                        else
                        {
                            // Any other DPPriority fills pool first: with 70 requested, 40 pool
                            // and 30 pledged, 40 goes to pool and 30 to DP. Once pledged exceeds
                            // pool, only DP takes it, capped at the DP quantity.
                            if (nTotalPledgedQty > nPoolQuantity)
                            {
                                nPledgeColDBQty = nPledgeQty > nDpQuantity ? nDpQuantity : nPledgeQty;
                                nPledgeColPoolQty = 0;
                            }
                            else
                            {
                                nPledgeColPoolQty = nPledgeQty > nPoolQuantity ? nPoolQuantity : nPledgeQty;
                                nPledgeColDBQty = nPledgeQty > nPoolQuantity ? nPledgeQty - nPoolQuantity : 0;
                            }
                        }
                    }

                    // A positive stored collateral price is used directly; otherwise a market
                    // price is found below.
                    if (Convert.ToDecimal(dr["nCollateralPrice"]) > 0)
                    {
                        if (strPledgeQty == "2")
                        {
                            if (nPledgeColDBQty > 0 && dr["nHairCutPercentage"] != System.DBNull.Value && dr["nHairCutPercentage"].ToString() != "0")
                            {
                                // DP part value = DP quantity × price × (100 − haircut) / 100; for
                                // example 50 × 150 × 75 / 100 = 5625. A zero or missing haircut
                                // makes this part 0.
                                dTemp = Convert.ToDecimal(nPledgeColDBQty) * Convert.ToDecimal(dr["nCollateralPrice"]) * (100 - Convert.ToDecimal(dr["nHairCutPercentage"])) / 100;
                            }
                            else
                            {
                                dTemp = 0;
                            }
                            if (nPledgeColPoolQty > 0 && dr["nPOOLHairCutPercentage"] != System.DBNull.Value && dr["nPOOLHairCutPercentage"].ToString() != "0")
                            {
                                // The pool part uses the pool haircut in the same formula, and the
                                // row value is the two parts added.
                                pTemp = Convert.ToDecimal(nPledgeColPoolQty) * Convert.ToDecimal(dr["nCollateralPrice"]) * (100 - Convert.ToDecimal(dr["nPOOLHairCutPercentage"])) / 100;
                            }
                            else
                            {
                                pTemp = 0;
                            }

                            dr["nCollateralvalue"] = (dTemp + pTemp).ToString("0.00");
                        }
                        else
                        {
                            if (dr["nHairCutPercentage"] != System.DBNull.Value && dr["nHairCutPercentage"].ToString() != "0")
                            {
                                // Without a split, the value is requested quantity × price × (100
                                // − haircut) / 100, so 70 × 150 × 75 / 100 gives "7875.00".
                                dr["nCollateralvalue"] = (Convert.ToInt32(dr["nPledgedReqQuantity"]) * Convert.ToDecimal(dr["nCollateralPrice"]) * (100 - Convert.ToDecimal(dr["nHairCutPercentage"])) / 100).ToString("0.00");
                            }
                            else
                            {
                                dr["nCollateralvalue"] = "0.00";
                            }
                        }
                        // nCollateralPrice_New records the price actually used, for display and
                        // the hidden collateral field.
                        dr["nCollateralPrice_New"] = dr["nCollateralPrice"];
                    }
                    else
                    {
                        // PledgeColPrice "0" tries the last traded price first and falls back to
                        // nClosingPrice only when GetLTP returns zero.
                        if (strPledgeColPrice == "0")
                        {
                            try
                            {
                                strLTP = GetLTP(dsLTP.Tables[0], dr["sISIN"].ToString());
                                if (Convert.ToDecimal(strLTP) == 0)
                                {
                                    strLTP = Convert.ToDecimal(dr["nClosingPrice"]).ToString("0.00");
                                }

                                if (strPledgeQty == "2")
                                {
                                    if (nPledgeColDBQty > 0 && dr["nHairCutPercentage"] != System.DBNull.Value && dr["nHairCutPercentage"].ToString() != "0")
                                    {
                                        dTemp = Convert.ToDecimal(nPledgeColDBQty) * Convert.ToDecimal(strLTP) * (100 - Convert.ToDecimal(dr["nHairCutPercentage"])) / 100;
                                    }
                                    else
                                    {
                                        dTemp = 0;
                                    }
                                    if (nPledgeColPoolQty > 0 && dr["nPOOLHairCutPercentage"] != System.DBNull.Value && dr["nPOOLHairCutPercentage"].ToString() != "0")
                                    {
                                        pTemp = Convert.ToDecimal(nPledgeColPoolQty) * Convert.ToDecimal(strLTP) * (100 - Convert.ToDecimal(dr["nPOOLHairCutPercentage"])) / 100;
                                    }
                                    else
                                    {
                                        pTemp = 0;
                                    }

                                    dr["nCollateralvalue"] = (dTemp + pTemp).ToString("0.00");
                                }
                                else
                                {
                                    // The value is computed only when quantity, haircut and price
                                    // text are all non-empty and the haircut is not "0"; otherwise
                                    // it is "0.00".
                                    if (dr["nPledgedReqQuantity"].ToString() != "" && dr["nHairCutPercentage"].ToString() != "" && dr["nHairCutPercentage"].ToString() != "0" && strLTP != "")
                                    {
                                        dr["nCollateralvalue"] = (Convert.ToInt32(dr["nPledgedReqQuantity"]) * Convert.ToDecimal(strLTP) * (100 - Convert.ToDecimal(dr["nHairCutPercentage"])) / 100).ToString("0.00");
                                    }
                                    else
                                    {
                                        dr["nCollateralvalue"] = "0.00";
                                    }
                                }
                                dr["nCollateralPrice_New"] = strLTP;
                            }
                            catch(Exception ex)
                            {
                                // A failure while pricing one row is logged, and that row's
                                // collateral value stays empty, so it adds nothing to the total.
                                LogWriter.WriteLog("PledgeRequest.aspx", "GetDPStockValue", "Step8a", ex.ToString());
                            }
                        }
                        else
                        {
                            // Any other setting tries nClosingPrice first and asks GetLTP only
                            // when the close is zero.
                            decimal dColPrice = Convert.ToDecimal(dr["nClosingPrice"]);
                            if (dColPrice == 0)
                            {
                                dColPrice = Convert.ToDecimal(GetLTP(dsLTP.Tables[0], dr["sISIN"].ToString()));
                            }

                            if (strPledgeQty == "2")
                            {
                                if (nPledgeColDBQty > 0 && dr["nHairCutPercentage"] != System.DBNull.Value && dr["nHairCutPercentage"].ToString() != "0")
                                {
                                    dTemp = Convert.ToDecimal(nPledgeColDBQty) * dColPrice * (100 - Convert.ToDecimal(dr["nHairCutPercentage"])) / 100;
                                }
                                else
                                {
                                    dTemp = 0;
                                }
                                if (nPledgeColPoolQty > 0 && dr["nPOOLHairCutPercentage"] != System.DBNull.Value && dr["nPOOLHairCutPercentage"].ToString() != "0")
                                {
                                    pTemp = Convert.ToDecimal(nPledgeColPoolQty) * dColPrice * (100 - Convert.ToDecimal(dr["nPOOLHairCutPercentage"])) / 100;
                                }
                                else
                                {
                                    pTemp = 0;
                                }

                                dr["nCollateralvalue"] = (dTemp + pTemp).ToString("0.00");
                            }
                            else
                            {
                                if (dr["nPledgedReqQuantity"].ToString() != "" && dr["nHairCutPercentage"].ToString() != "" && dr["nClosingPrice"].ToString() != "" && dr["nHairCutPercentage"].ToString() != "0")
                                {
                                    dr["nCollateralvalue"] = (Convert.ToInt32(dr["nPledgedReqQuantity"]) * dColPrice * (100 - Convert.ToDecimal(dr["nHairCutPercentage"])) / 100).ToString("0.00");
                                }
                                else
                                {
                                    dr["nCollateralvalue"] = "0.00";
                                }
                            }
                            dr["nCollateralPrice_New"] = dColPrice.ToString("0.00");
                        }
                    }

                    // The displayed LTP is looked up again, whichever price was used for
                    // collateral.
                    strLTP = GetLTP(dsLTP.Tables[0], dr["sISIN"].ToString());

                    // GetLTP returns "0.00" when no price row matches, so unpriced ISINs show
                    // zero.
                    dr["nLTP"] = Convert.ToDecimal(strLTP);
                    dr["sColPriceConfig"] = strPledgeColPrice;
                    dr["nClosePrice"] = dr["nClosingPrice"];
                    dr["sPledgeQtyConfig"] = strPledgeQty;
                    dr["sDPPriorityConfig"] = strDPPriority;

                    if (dr["nLTP"].ToString() != "")
                    {
                        // Stock value is available quantity × LTP, so 100 × 152.50 gives 15250.
                        dr["nStockValue"] = (Convert.ToDecimal(dr["nAvailableQuantity"]) * Convert.ToDecimal(strLTP));
                    }

                    // Rows whose collateral was never set (a failed price lookup) are left out of
                    // the total.
                    if (dr["nCollateralvalue"] != System.DBNull.Value)
                    {
                        nTotalCollateralMargin += Convert.ToDecimal(dr["nCollateralvalue"]);
                    }
                }
                lblTotColMargin.Text = nTotalCollateralMargin.ToString("0.00");

                // Cached so that searchClick can filter and rebind without going back to the
                // databases.
                Session["PledgeHoldings"] = dtHoldings;
                rptPledge.DataSource = dtHoldings;
                rptPledge.DataBind();
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("PledgeRequest.aspx", "GetDPStockConfig", ex.ToString().Trim(), "DP");
        }
        return dsRequest;
    }

    /// <summary>
    /// Sends the checked rows on the visible tab: an unpledge record on view 1, otherwise a CDSL or
    /// NSDL pledge request chosen by the priority-1 DP's depository. It acts only when the posted
    /// token matches Session, and then replaces the token.
    /// </summary>
    protected void SubmitForm(object sender, EventArgs e)
    {
        if (Session["update"] != null && ViewState["update"] != null)
        {
            // Equal tokens mean this postback comes from the page as last rendered; a reposted
            // older form has a stale token and is ignored here.
            if (Session["update"].ToString() == ViewState["update"].ToString())
            {
                try
                {
                    if (mvPledgeSummary.ActiveViewIndex == 1)
                    {
                        lblUnpledgeResp.Text = "";
                        // Both the unpledge rows and the DP details must be in Session; without
                        // them the click does nothing.
                        if (Session["dtOdinPledgedDetails"] != null && Session["PledgeDPDetails"] != null)
                        {
                            DataTable dtCheckedSrips = (DataTable)Session["dtOdinPledgedDetails"];

                            // RefNo is declared but not filled in the rows added below, so it
                            // holds DBNull.
                            DataTable dtRequest = new DataTable();
                            dtRequest.Columns.Add("UserId", typeof(string));
                            dtRequest.Columns.Add("GroupId", typeof(string));
                            dtRequest.Columns.Add("UserCode", typeof(string));
                            dtRequest.Columns.Add("ManagerIP", typeof(string));
                            dtRequest.Columns.Add("BeneficiaryAccountNumber", typeof(string));
                            dtRequest.Columns.Add("ISIN", typeof(string));
                            dtRequest.Columns.Add("ISINName", typeof(string));
                            dtRequest.Columns.Add("QtyToUnpledge", typeof(string));
                            dtRequest.Columns.Add("RefNo", typeof(string));

                            string strUserId = Convert.ToString(Session["UserId"]);
                            string strGroupId = Convert.ToString(Session["GroupId"]);
                            string strUserCode = Convert.ToString(Session["UserCode"]);
                            string strManagerIP = Convert.ToString(Session["ManagerIP"]);

                            DataSet dsOdinPedge = (DataSet)Session["PledgeDPDetails"];
                            // The DP row marked nPriority = 1 supplies the account; with no such
                            // row, indexing [0] throws into the outer catch.
                            DataRow[] drOdinPledge = dsOdinPedge.Tables[1].Select("nPriority = 1");
                            Int32 nTempCLientId = Convert.ToInt32(drOdinPledge[0]["nBeneficiaryAccountNumber"]);
                            // The account number is left-padded to eight digits and cut to eight,
                            // so 1234 becomes "00001234".
                            string strCDSLClientId = nTempCLientId.ToString().PadLeft(8, '0').Substring(0, 8);

                            // Only checked rows become request rows; their quantity text is sent
                            // without checks.
                            foreach (RepeaterItem ri in rptUnpledge.Items)
                            {
                                CheckBox cbChecked = (CheckBox)ri.FindControl("cbScrip");
                                if (cbChecked != null && cbChecked.Checked)
                                {
                                    TextBox txtReqQty = (TextBox)ri.FindControl("ipUnpledgeQty");
                                    Label lblScripName = (Label)ri.FindControl("sScripName");
                                    HiddenField hfISINCode = (HiddenField)ri.FindControl("hfISIN");

                                    dtRequest.Rows.Add(strUserId, strGroupId, strUserCode, strManagerIP,
                                        strCDSLClientId, hfISINCode.Value, lblScripName.Text, txtReqQty.Text);
                                }
                            }

                            string strDepository = Convert.ToString(drOdinPledge[0]["sDepository"]);
                            if (strDepository.ToUpper() == Constants.C_S_CDSL)
                            {
                                strDPId = Convert.ToString(drOdinPledge[0]["sDPId"]);
                                // CDSL DP ids are cut to their last six characters, so "12345678"
                                // becomes "345678"; shorter ids stay as they are.
                                strDPId = strDPId.Length <= 6 ? strDPId : strDPId.Substring((strDPId.Length - 6), 6);
                            }
                            else
                            {
                                strDPId = Convert.ToString(drOdinPledge[0]["sDPId"]);
                            }

                            string strTxnType = "";
                            string strCDSLBrokerOrderId = "";
                            string strRequestor = "";
                            string strRequestorName = "";
                            string strCmBpid = "";
                            DataSet dsPledgeConfigDetails = GenericMethods.GetPledgeDetails();
                            // Broker details are looked up by depository name; with no match they
                            // stay empty and the request is still recorded.
                            if (dsPledgeConfigDetails != null && dsPledgeConfigDetails.Tables.Count > 0 && dsPledgeConfigDetails.Tables[0].Rows.Count > 0 && strDepository.Length > 0)
                            {
                                DataTable dtPledgeConfigDetails = dsPledgeConfigDetails.Tables[0];
                                DataRow[] drBrokerDetails = dtPledgeConfigDetails.Select(@"sDepository = '" + strDepository + "'");
                                if (drBrokerDetails.Length > 0)
                                {
                                    strRequestor = Convert.ToString(drBrokerDetails[0]["sBrokerName"]);
                                    strRequestorName = Convert.ToString(drBrokerDetails[0]["sBrokerId"]);
                                    strCDSLBrokerOrderId = Convert.ToString(drBrokerDetails[0]["sDPId"]);
                                    strCmBpid = Convert.ToString(drBrokerDetails[0]["sClientId"]);
                                }
                            }

                            DateTime datenow = DateTime.Now;
                            // Reference made from local time to the second in ddMMyyyyHHmmss form.
                            string strODINTxnRefNo = datenow.ToString("ddMMyyyyHHmmss");

                            string strOdinProduct = Convert.ToString(Session["Product"]);

                            // The client address is the first comma-separated entry of
                            // X-Forwarded-For, or REMOTE_ADDR when that header is missing.
                            string user_ip = HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
                            if (user_ip != null)
                            {
                                user_ip = user_ip.Split(',')[0].Trim();
                            }
                            user_ip = user_ip == null ? Request.ServerVariables["REMOTE_ADDR"] : user_ip;

                            string strExchangeCd = "";
                            string strSegmentCd = "";
                            string strTxnReqId = "";
                            string strTxnRefNo = "";
                            // Builds the scrip XML with every unpledge quantity made negative.
                            string strXMLOrderDetails = GenerateUnpledgeReqXML(dtRequest);

                            Database dbWAdmin = DatabaseFactory.CreateDatabase(FT.GenericBL.GenericConfigManager.WEBADMIN_CONN_STRING);
                            // Records the unpledge request with status "InProgress"; its result
                            // rows carry the nRefNum values shown to the user.
                            DataSet dsUnpledgeDetailsSQL = dbWAdmin.ExecuteDataSet("stp_WAInsertAndUpdateDPPledgeReq", strUserId, strGroupId, strDepository, strDPId, nTempCLientId, strTxnType, "New", strRequestor, strRequestorName, strCDSLBrokerOrdrNo, strChannel, strODINTxnRefNo, "InProgress", strOdinProduct, strXMLOrderDetails, user_ip, strExchangeCd, strSegmentCd, strCDSLBrokerOrderId, strCmBpid, strODINTxnRefNo, "", strTxnReqId, strTxnRefNo, nTempCLientId, strUserCode, strManagerIP);

                            if (dsUnpledgeDetailsSQL != null && dsUnpledgeDetailsSQL.Tables.Count > 0 && dsUnpledgeDetailsSQL.Tables[0].Rows.Count > 0)
                            {
                                // Further handling of the request runs only when the insert
                                // returned rows.
                                ProcessPledgeResponse.ProcessUnpledgeRequest(dtRequest, dsUnpledgeDetailsSQL.Tables[0]);
                            }

                            // Joins all returned reference numbers, so two rows show "…reference
                            // number 101, 102".
                            string strRefs = string.Join(", ", dsUnpledgeDetailsSQL.Tables[0].AsEnumerable().Select(a => Convert.ToString(a.Field<Int32>("nRefNum"))).ToList());
                            lblUnpledgeResp.Text = "Unpledge request submitted with reference number " + strRefs;
                            // Clears selections and reloads the pledged quantities so the new
                            // request shows in the list.
                            PostUnpledgeRequest();
                        }
                    }
                    else
                    {
                        string strCmBpid = string.Empty;
                        string strSuccessUrl = string.Empty;
                        string strFailureUrl = string.Empty;
                        string strAllowedExchange = string.Empty;

                        string strODINTxnRefNo = string.Empty;

                        string strExchangeId = string.Empty;
                        string strTempPledgorIntRef = string.Empty;
                        string strTempPledgeeIntRef = string.Empty;

                        string user_ip = HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
                        if (user_ip != null)
                        {
                            user_ip = user_ip.Split(',')[0].Trim();
                        }
                        user_ip = user_ip == null ? Request.ServerVariables["REMOTE_ADDR"] : user_ip;

                        string strTradingMemberId = "";

                        DataSet dsPledgeDP = new DataSet();
                        string strPledgeQty = string.Empty;
                        string strDPPriority = string.Empty;
                        string strPledgeColPrice = string.Empty;
                        if (Session["PledgeDPDetails"] != null)
                        {
                            // PledgeDPDetails is the copy stored by GetDPStockConfig: Tables[0]
                            // holds the settings row and Tables[1] the DP list.
                            dsPledgeDP = (DataSet)Session["PledgeDPDetails"];
                            FT.GenericBL.ErrorLog.WriteLog("PledgeRequest.aspx", "1_SubmitForm", "Table Count " + dsPledgeDP.Tables.Count + "Table row " + dsPledgeDP.Tables[0].Rows.Count);
                            strPledgeQty = Convert.ToString(dsPledgeDP.Tables[0].Rows[0]["PledgeQty"]);
                            strDPPriority = Convert.ToString(dsPledgeDP.Tables[0].Rows[0]["DPPriority"]);
                            strPledgeColPrice = Convert.ToString(dsPledgeDP.Tables[0].Rows[0]["PledgeColPrice"]);
                            if (System.Configuration.ConfigurationManager.AppSettings["PLEDGELOG"] == "ON")
                            {
                                ErrorLog.WriteLog("PledgeRequest.aspx", "Pledge 2.SubmitForm", "PledgeDPDetails " + strPledgeQty + "," + strDPPriority + "," + strDPPriority + "," + strPledgeColPrice);
                            }
                            try
                            {
                                DataRow[] drDPDetails = dsPledgeDP.Tables[1].Select("nPriority = 1");
                                strDepository = Convert.ToString(drDPDetails[0]["sDepository"]);
                                if (strDepository.ToUpper() == Constants.C_S_CDSL)
                                {
                                    // A CDSL DP id is parsed as an integer, so leading zeros are
                                    // lost, then padded or cut to eight characters for the BO id.
                                    nDPId = Convert.ToInt32(drDPDetails[0]["sDPId"]);
                                    strCDSLDPId = strDPId = nDPId.ToString();
                                    strCDSLDPId = strCDSLDPId.Length < 8 ? strCDSLDPId.PadLeft(8, '0') : strCDSLDPId.Length > 8 ? strCDSLDPId.Substring(0, 8) : strCDSLDPId;

                                    // From "12034567" sDPId becomes "034567", and strDPId and
                                    // nDPId become 34567 with the leading zero dropped.
                                    sDPId = strDPId.Length <= 6 ? strDPId : strDPId.Substring((strDPId.Length - 6), 6);
                                    strDPId = Convert.ToInt32(sDPId).ToString();
                                    nDPId = Convert.ToInt32(sDPId);
                                }
                                else
                                {
                                    strDPId = Convert.ToString(drDPDetails[0]["sDPId"]);
                                }
                                nClientId = Convert.ToInt32(drDPDetails[0]["nBeneficiaryAccountNumber"]);

                                // The client id is padded to eight digits, so 1234 becomes
                                // "00001234"; for CDSL it is the second half of the BO id.
                                sClientId = nClientId.ToString().PadLeft(8, '0').Substring(0, 8);
                                strNSDLDPId = Convert.ToString(drDPDetails[0]["sDPId"]);
                                // The NSDL DP id keeps its original text, padded or cut to exactly
                                // eight characters.
                                strNSDLDPId = strNSDLDPId.Length < 8 ? strNSDLDPId.PadLeft(8, '0') : strNSDLDPId.Length > 8 ? strNSDLDPId.Substring(0, 8) : strNSDLDPId;
                                if (System.Configuration.ConfigurationManager.AppSettings["PLEDGELOG"] == "ON")
                                {
                                    ErrorLog.WriteLog("PledgeRequest.aspx", "Pledge 3.SubmitForm", "PledgeDPDetails " + sClientId + "," + strNSDLDPId + "," + strDPPriority + "," + strPledgeColPrice);
                                }
                            }
                            catch (Exception ex)
                            {
                                // On any failure the depository is cleared, so neither branch
                                // below runs and only the record insert happens.
                                strDepository = ""; sDPId = ""; sClientId = "";
                                ErrorLog.WriteLog("PledgeRequest.aspx", "1_SubmitForm", ex.Message);
                            }
                        }

                        DataSet dsPledgeConfigDetails = GenericMethods.GetPledgeDetails();
                        FT.GenericBL.ErrorLog.WriteLog("PledgeRequest.aspx", "1_SubmitForm", "Table Count " + dsPledgeConfigDetails.Tables.Count + "Table row " + dsPledgeConfigDetails.Tables[0].Rows.Count);
                        // Broker details are read only when a depository is known and the
                        // configuration has rows for it.
                        if (dsPledgeConfigDetails != null && dsPledgeConfigDetails.Tables.Count > 0 && dsPledgeConfigDetails.Tables[0].Rows.Count > 0 && strDepository.Length > 0)
                        {
                            DataTable dtPledgeConfigDetails = dsPledgeConfigDetails.Tables[0];
                            DataRow[] drBrokerDetails = dtPledgeConfigDetails.Select(@"sDepository = '" + strDepository + "'");
                            if (drBrokerDetails.Length > 0)
                            {
                                strRequestor = Convert.ToString(drBrokerDetails[0]["sBrokerName"]);
                                strRequestorID = Convert.ToString(drBrokerDetails[0]["sBrokerId"]);
                                strSuccessUrl = Convert.ToString(drBrokerDetails[0]["sSuccessUrl"]);
                                strFailureUrl = Convert.ToString(drBrokerDetails[0]["sFailureUrl"]);
                                strCmBpid = Convert.ToString(drBrokerDetails[0]["sCmbpId"]);
                                strRequestUrl = Convert.ToString(drBrokerDetails[0]["sAPIURL"]);
                                strAllowedExchange = Convert.ToString(drBrokerDetails[0]["sPrefExchange"]);

                                if (System.Configuration.ConfigurationManager.AppSettings["PLEDGELOG"] == "ON")
                                {
                                    ErrorLog.WriteLog("PledgeRequest.aspx", "Pledge 4.SubmitForm", "PledgeDetails " + strRequestor + "," + strRequestorID + "," + strSuccessUrl + "," + strFailureUrl + "," + strCmBpid + "," + strRequestUrl + "," + strAllowedExchange);
                                }

                                // The trading member id comes from the column for the preferred
                                // exchange; an exchange other than NSE, BSE or MSE leaves it
                                // empty.
                                if (strAllowedExchange == "NSE")
                                {
                                    strTradingMemberId = Convert.ToString(drBrokerDetails[0]["sTradingMemberIdNSE"]);

                                }
                                else if (strAllowedExchange == "BSE")
                                {
                                    strTradingMemberId = Convert.ToString(drBrokerDetails[0]["sTradingMemberIdBSE"]);
                                }
                                else if (strAllowedExchange == "MSE")
                                {
                                    strTradingMemberId = Convert.ToString(drBrokerDetails[0]["sTradingMemberIdMSE"]);
                                }
                                strBrokerDpId = Convert.ToString(drBrokerDetails[0]["sDPId"]);
                                strBrokerClientId = Convert.ToString(drBrokerDetails[0]["sClientId"]);
                                // Transaction reference = padded client id + epoch seconds from
                                // GetTime.
                                strODINTxnRefNo = sClientId + GetTime();

                                // Non-NSDL requests use ddMMyyyyHHmmss; NSDL uses an ISO-style
                                // local time with "+0530" appended.
                                strRequestTime = strDepository.ToUpper() != Constants.C_S_NSDL ? DateTime.Now.ToString("ddMMyyyyHHmmss") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss") + "+0530";
                                // Only NSE and BSE have exchange ids; every other exchange sends
                                // an empty id.
                                strExchangeId = strAllowedExchange == "NSE" ? "12" : strAllowedExchange == "BSE" ? "11" : "";
                                // Broker order number = broker DP id left-padded to six characters
                                // + epoch seconds.
                                strCDSLBrokerOrdrNo = (strBrokerDpId.Length == 6 ? strBrokerDpId : strBrokerDpId.PadLeft(6, '0')) + GetTime();
                                strSegmentId = "";
                                strReqId = "";
                                strUserId = strUserId != "" ? strUserId : Convert.ToString(Session["UserId"]);
                                // Adds up to six characters of the user id, then up to six of the
                                // broker DP id, then epoch seconds.
                                strUniqueRefNo += strUserId.Length > 6 ? strUserId.Substring(0, 6) : strUserId;
                                strUniqueRefNo = strUniqueRefNo + (strBrokerDpId.Length > 6 ? strBrokerDpId.Substring(0, 6) : strBrokerDpId) + GetTime();
                                if (System.Configuration.ConfigurationManager.AppSettings["PLEDGELOG"] == "ON")
                                {
                                    ErrorLog.WriteLog("PledgeRequest.aspx", "Pledge 5.SubmitForm", "BRKDetails " + strBrokerDpId + "," + strBrokerClientId + "," + strODINTxnRefNo + "," + strRequestTime + "," + strExchangeId + "," + strCDSLBrokerOrdrNo + "," + strUniqueRefNo);
                                }

                            }
                        }

                        // Fields empty on this request fall back to the values saved in Session.
                        strUserCode = strUserCode != "" ? strUserCode : Convert.ToString(Session["UserCode"]);
                        strProduct = strProduct.Length > 0 ? strProduct : Convert.ToString(Session["Product"]);
                        if (System.Configuration.ConfigurationManager.AppSettings["PLEDGELOG"] == "ON")
                        {
                            ErrorLog.WriteLog("PledgeRequest.aspx", "Pledge 6.SubmitForm", "strUserCode " + strUserCode + ",strProduct" + strProduct);
                        }


                        JObject objIsinContent = null;
                        JArray arrayIsinContent = new JArray();
                        JArray arrScripDetails = new JArray();
                        JObject objScrip = null;

                        if (strDepository.ToUpper() == Constants.C_S_CDSL)
                        {
                            // CDSL requests use segment "AL", which is also sent as securityName
                            // of each ISIN.
                            strSegmentId = "AL";
                            foreach (RepeaterItem ri in rptPledge.Items)
                            {
                                CheckBox cbChecked = (CheckBox)ri.FindControl("DPStock2");
                                if (cbChecked != null && cbChecked.Checked)
                                {
                                    TextBox txtReqQty = (TextBox)ri.FindControl("nPledgedReqQuantity");
                                    Label lblScripName = (Label)ri.FindControl("sScripName");
                                    HiddenField hdnScripISIN = (HiddenField)ri.FindControl("hdnISIN");
                                    HiddenField hdnCollateralValue = (HiddenField)ri.FindControl("hdnCollateralValue");
                                    HiddenField hdnHairCutPercentage = (HiddenField)ri.FindControl("hdnHairCutPercnt");

                                    // Pledgor and pledgee references are the first six characters
                                    // of the user code and user id, each followed by epoch
                                    // seconds.
                                    strTempPledgorIntRef = strUserCode != "" ? strUserCode : Convert.ToString(Session["UserCode"]);
                                    if (System.Configuration.ConfigurationManager.AppSettings["PLEDGELOG"] == "ON")
                                    {
                                        FT.GenericBL.ErrorLog.WriteLog("PledgeRequest.aspx", "Pledge 7.SubmitForm", "strUserCode " + txtReqQty + ",lblScrip :" + lblScripName + "," + hdnScripISIN + "," + hdnCollateralValue + "," + hdnHairCutPercentage + "," + strTempPledgorIntRef);
                                    }
                                    strTempPledgorIntRef = strTempPledgorIntRef.Length > 6 ? strTempPledgorIntRef.Substring(0, 6) : strTempPledgorIntRef;

                                    strTempPledgeeIntRef = strUserId != "" ? strUserId : Convert.ToString(Session["UserId"]);
                                    strTempPledgeeIntRef = strTempPledgeeIntRef.Length > 6 ? strTempPledgeeIntRef.Substring(0, 6) : strTempPledgeeIntRef;
                                    HiddenField hdnPoolQty = (HiddenField)ri.FindControl("hdnPoolQty");
                                    HiddenField hdnDPQty = (HiddenField)ri.FindControl("hdnDPQty");
                                    Label lblColPrice = (Label)ri.FindControl("lblColPrice");
                                    HiddenField hdnColPrice = (HiddenField)ri.FindControl("hdnColPrice");
                                    HiddenField hdnPledgedQty = (HiddenField)ri.FindControl("hdnPledgedQty");
                                    HiddenField hdnPoolHairCutPercnt = (HiddenField)ri.FindControl("hdnPoolHairCutPercnt");

                                    if (System.Configuration.ConfigurationManager.AppSettings["PLEDGELOG"] == "ON")
                                    {
                                        ErrorLog.WriteLog("PledgeRequest.aspx", "Pledge 8.SubmitForm", "strTempPledgorIntRef " + strTempPledgeeIntRef + "," + hdnPoolQty.Value + "," + hdnDPQty.Value + "," + lblColPrice + "," + hdnColPrice.Value + "," + hdnPledgedQty.Value + "," + hdnPoolHairCutPercnt.Value);
                                    }
                                    // One ISIN entry per checked row; "isin" adds epoch seconds to
                                    // the code, and a collateral value of "0.00" is sent as
                                    // "1.00".
                                    objIsinContent = JObject.FromObject(new
                                    {
                                        pledgorIntRef = strTempPledgorIntRef + GetTime(),
                                        pledgeeIntRef = strTempPledgeeIntRef + GetTime(),
                                        isin = hdnScripISIN.Value.Trim() + GetTime(),
                                        isinCode = hdnScripISIN.Value.Trim(),
                                        tradeQty = txtReqQty.Text.Trim(),
                                        closingPrice = hdnCollateralValue.Value.Trim() == "0.00" ? "1.00" : hdnCollateralValue.Value.Trim(),
                                        securityName = strSegmentId,
                                        brokerId = strCmBpid,
                                        productType = "04"
                                    });
                                    if (System.Configuration.ConfigurationManager.AppSettings["PLEDGELOG"] == "ON")
                                    {
                                        ErrorLog.WriteLog("PledgeRequest.aspx", "Pledge 9.SubmitForm", "objIsinContent " + strTempPledgorIntRef + "," + strTempPledgeeIntRef + "," + hdnScripISIN.Value.Trim() + "," + txtReqQty.Text + "," + hdnCollateralValue.Value + "," + hdnPledgedQty.Value + "," + hdnPoolHairCutPercnt.Value + "," + strSegmentId + "," + strCmBpid);
                                    }
                                    arrayIsinContent.Add(objIsinContent);
                                    objIsinContent = null;
                                    if (System.Configuration.ConfigurationManager.AppSettings["PLEDGELOG"] == "ON")
                                    {
                                        ErrorLog.WriteLog("PledgeRequest.aspx", "Pledge 9.SubmitForm", "objIsinContent " + hdnScripISIN.Value.Trim() + "," + lblScripName.Text.Trim() + "," + hdnHairCutPercentage.Value.Trim() + "," + hdnCollateralValue.Value.Trim() + "," + lblColPrice.Text.Trim() + "," + hdnColPrice.Value.Trim());
                                    }
                                    // objScrip goes into the XML record; its quantities are filled
                                    // below by PledgeQty mode.
                                    objScrip = JObject.FromObject(new
                                    {
                                        sISINCode = hdnScripISIN.Value.Trim(),
                                        nPledgedReqQuantity = Convert.ToInt32(txtReqQty.Text.Trim()),
                                        sScripName = lblScripName.Text.Trim(),
                                        DPPledgeQuantity = 0,
                                        DPPOOLPledgeQuantity = 0,
                                        HairCutPercentage = Convert.ToDouble(hdnHairCutPercentage.Value.Trim()),
                                        CollateralPrice = Convert.ToDouble(hdnCollateralValue.Value.Trim()),
                                        nColPrice = lblColPrice.Text.Trim(),
                                        nColPricePool = hdnColPrice.Value.Trim()

                                    });

                                    // Mode "0" puts the whole quantity on DP, mode "1" the whole
                                    // quantity on pool at the pool haircut, mode "2" splits it.
                                    if (strPledgeQty == "0")
                                    {
                                        objScrip["DPPledgeQuantity"] = Convert.ToInt32(txtReqQty.Text.Trim());
                                    }
                                    else if (strPledgeQty == "1")
                                    {
                                        objScrip["DPPOOLPledgeQuantity"] = Convert.ToInt32(txtReqQty.Text.Trim());
                                        objScrip["HairCutPercentage"] = hdnPoolHairCutPercnt.Value.Trim();
                                    }
                                    else if (strPledgeQty == "2")
                                    {
                                        // Mode "2" uses what is left after earlier pledges: with
                                        // 70 requested, DP 50 and 30 pledged under DPPriority "0",
                                        // 20 goes to DP and 50 to pool. Once pledged reaches DP,
                                        // or DP is 0, pool takes it up to the pool quantity.
                                        Int32 txtQuantity = Convert.ToInt32(txtReqQty.Text);
                                        Int32 nPoolQuantity_Temp = Convert.ToInt32(hdnPoolQty.Value);
                                        Int32 nDPQuantity_Temp = Convert.ToInt32(hdnDPQty.Value);
                                        Int32 nTotalPledgedQty_Temp = Convert.ToInt32(hdnPledgedQty.Value);
                                        if (strDPPriority == "0")
                                        {
                                            if (nTotalPledgedQty_Temp >= nDPQuantity_Temp || nDPQuantity_Temp == 0)
                                            {
                                                objScrip["DPPOOLPledgeQuantity"] = (txtQuantity > nPoolQuantity_Temp) ? nPoolQuantity_Temp : txtQuantity;
                                                objScrip["DPPledgeQuantity"] = 0;
                                                objScrip["HairCutPercentage"] = hdnPoolHairCutPercnt.Value.Trim();
                                            }
                                            else
                                            {
                                                nDPQuantity_Temp = nDPQuantity_Temp - nTotalPledgedQty_Temp;
                                                objScrip["DPPledgeQuantity"] = (txtQuantity > nDPQuantity_Temp) ? nDPQuantity_Temp : txtQuantity;
                                                objScrip["DPPOOLPledgeQuantity"] = (txtQuantity > nDPQuantity_Temp) ? txtQuantity - nDPQuantity_Temp : 0;
                                            }

                                        }
                                        else
                                        {
                                            // Pool-first order mirrors it: when pledged reaches
                                            // pool or pool is 0, DP takes up to the DP quantity
                                            // and the haircut stays the DP one.
                                            if (nTotalPledgedQty_Temp >= nPoolQuantity_Temp || nPoolQuantity_Temp == 0)
                                            {
                                                objScrip["DPPledgeQuantity"] = (txtQuantity > nDPQuantity_Temp) ? nDPQuantity_Temp : txtQuantity;
                                                objScrip["DPPOOLPledgeQuantity"] = 0;
                                            }
                                            else
                                            {
                                                nPoolQuantity_Temp = nPoolQuantity_Temp - nTotalPledgedQty_Temp;

                                                objScrip["DPPOOLPledgeQuantity"] = (txtQuantity > nPoolQuantity_Temp) ? nPoolQuantity_Temp : txtQuantity;
                                                objScrip["DPPledgeQuantity"] = (txtQuantity > nPoolQuantity_Temp) ? txtQuantity - nPoolQuantity_Temp : 0;
                                                objScrip["HairCutPercentage"] = hdnPoolHairCutPercnt.Value.Trim();
                                            }
                                        }
                                    }

                                        arrScripDetails.Add(objScrip);
                                    objScrip = null;
                                }
                            }
                            if (System.Configuration.ConfigurationManager.AppSettings["PLEDGELOG"] == "ON")
                            {
                                ErrorLog.WriteLog("PledgeRequest.aspx", "Pledge 9.SubmitForm", "arrScripDetails " + string.Join("|", arrScripDetails));
                            }

                            // Fields of the CDSL pledge request; the ISIN list built above goes
                            // into isindtls.
                            PledgeCDSLRequest pledgeCDSLRequest = new PledgeCDSLRequest();

                            pledgeCDSLRequest.pledgeidentifier = "MP";
                            pledgeCDSLRequest.reqtime = DateTime.Now.ToString("ddMMyyyyHHmmss");
                            // The pledgor BO id is the eight-character DP id followed by the
                            // eight-character client id, 16 characters in all.
                            pledgeCDSLRequest.pledgorboid = strCDSLDPId + sClientId;
                            pledgeCDSLRequest.pledgeeboid = strRequestorID;
                            pledgeCDSLRequest.executiondate = DateTime.Now.ToString("ddMMyyyy");
                            if (System.Configuration.ConfigurationManager.AppSettings["PLEDGELOG"] == "ON")
                            {
                                ErrorLog.WriteLog("PledgeRequest.aspx", "Pledge 10.pledgeCDSLRequest", "pledgeidentifier " + pledgeCDSLRequest.pledgeidentifier + "," + pledgeCDSLRequest.reqtime + "," + pledgeCDSLRequest.pledgorboid + "," + pledgeCDSLRequest.pledgeeboid);
                            }
                            // Expiry is today plus the configured PLEDGE_CDSL_EXPIRY_DAYS, in
                            // ddMMyyyy form.
                            pledgeCDSLRequest.expirydate = DateTime.Now.AddDays(FT.GenericBL.ConfigManager.PLEDGE_CDSL_EXPIRY_DAYS).ToString("ddMMyyyy");
                            pledgeCDSLRequest.uccid = (!String.IsNullOrWhiteSpace(strUserId) ? strUserId.Trim() : strUserId);
                            pledgeCDSLRequest.exid = strExchangeId;
                            pledgeCDSLRequest.entityidentifier = "TM";
                            pledgeCDSLRequest.tmid = strTradingMemberId;
                            pledgeCDSLRequest.remarks = "CDSL Pledge request";
                            pledgeCDSLRequest.returnurl = strSuccessUrl;
                            pledgeCDSLRequest.isindtls = arrayIsinContent;


                            // The payload is encrypted only when a CDSL key is configured; the
                            // stored key is first passed through AESEncodeDecode in mode 'D'.
                            if (FT.GenericBL.ConfigManager.PLEDGE_CDSL_ENCDECR_KEY != null
                                && FT.GenericBL.ConfigManager.PLEDGE_CDSL_ENCDECR_KEY.Length > 0)
                            {
                                string strDecrKey = ConfigManager.AESEncodeDecode(FT.GenericBL.ConfigManager.PLEDGE_CDSL_ENCDECR_KEY, 'D', "<CONFIG_DECRYPTION_KEY>");
                                strEncRequestData = GenericMethods.AESEncryptData(JsonConvert.SerializeObject(pledgeCDSLRequest), strDecrKey);
                            }

                            var objPledgeDetails = new
                            {
                                DPId = nDPId,
                                ReqId = strUniqueRefNo,
                                Version = strVersion,
                                PledgeRequest = pledgeCDSLRequest
                            };
                            FT.GenericBL.ErrorLog.WriteLog("PLedgeRequest.aspx", "2_SubmitForm", "CDSL Pledge details: " + JsonConvert.SerializeObject(objPledgeDetails));
                            ErrorLog.WriteLog("PLedgeRequest.aspx", "3_SubmitForm", "CDSL Pledge request: DPId: " + sDPId + "  ReqId: " + strUniqueRefNo + "  Pledge encrypted details: " + strEncRequestData + " Url: " + strRequestUrl);
                            // Only a non-empty encrypted payload sets the flags; otherwise the
                            // message asks the user to contact the administrator.
                            if (!string.IsNullOrWhiteSpace(strEncRequestData))
                            {
                                strReqparams = "true";
                                strPostparams = "true";
                            }
                            else
                            {
                                strMessage = "Encryption Key is Invalid or not found. Kindly contact the Administrator";
                            }
                        }
                        else if (strDepository.ToUpper() == Constants.C_S_NSDL)
                        {
                            // NSDL requests use segment "00".
                            strSegmentId = "00";
                            string strPledgeBaseUrl = FT.GenericBL.ConfigManager.PLEDGE_REQUEST_NEWNETNET_URL;
                            // Keeps the configured request URL up to its last "/", so
                            // "/x/Page.aspx" becomes "/x/PledgeNSDLShowResponse.aspx"; a URL with
                            // no "/" throws into the outer catch.
                            strPledgeBaseUrl = strPledgeBaseUrl.Substring(0, strPledgeBaseUrl.LastIndexOf("/"));
                            strPledgeNSDLResponsePath = (strPledgeBaseUrl + "/PledgeNSDLShowResponse.aspx");

                            nPledgeNSDLMultiISIN_Tries = Convert.ToInt32(FT.GenericBL.ConfigManager.PLEDGE_RESP_RETRY_TRIES);
                            nPledgeNSDLMultiRetry_Interval = Convert.ToInt32(FT.GenericBL.ConfigManager.PLEDGE_RESP_RETRY_INTERVAL_MS);

                            // The NSDL reference replaces the one built earlier: up to six
                            // characters of the user id + epoch seconds.
                            strUniqueRefNo = (strUserId.Length > 6 ? strUserId.Substring(0, 6) : strUserId) + GetTime();
                            strBrokerDpId = strBrokerDpId.Length > 8 ? strBrokerDpId.Substring(0, 8) : strBrokerDpId;
                            // The broker order number becomes the first six characters of the
                            // transaction reference + epoch seconds, and both fields get that
                            // value.
                            strCDSLBrokerOrdrNo = strODINTxnRefNo = (strODINTxnRefNo.Length > 6 ? strODINTxnRefNo.Substring(0, 6) : strODINTxnRefNo) + GetTime();

                            if (System.Configuration.ConfigurationManager.AppSettings["PLEDGELOG"] == "ON")
                            {
                                ErrorLog.WriteLog("PledgeRequest.aspx", "nsdl.", "strUserCode " + strPledgeBaseUrl + "," + strPledgeNSDLResponsePath + "," + nPledgeNSDLMultiISIN_Tries + "," + nPledgeNSDLMultiRetry_Interval + "," + strUniqueRefNo + "," + strBrokerDpId + "," + strCDSLBrokerOrdrNo);
                            }
                            // Exchange names become two-digit codes for the NSDL order; any
                            // unlisted exchange becomes "00".
                            if (strAllowedExchange == "NSE")
                            {
                                strAllowedExchange = "01";
                            }
                            else if (strAllowedExchange == "BSE")
                            {
                                strAllowedExchange = "02";
                            }
                            else if (strAllowedExchange == "MSE")
                            {
                                strAllowedExchange = "03";
                            }
                            else if (strAllowedExchange == "NCDEX")
                            {
                                strAllowedExchange = "04";
                            }
                            else if (strAllowedExchange == "MCX")
                            {
                                strAllowedExchange = "05";
                            }
                            else if (strAllowedExchange == "ICEX")
                            {
                                strAllowedExchange = "06";
                            }
                            else
                            {
                                strAllowedExchange = "00";
                            }

                            // Counts the checked rows so each security gets a sequence number
                            // starting at 1.
                            int nSecurityCount = 0;
                            foreach (RepeaterItem ri in rptPledge.Items)
                            {
                                CheckBox cbChecked = (CheckBox)ri.FindControl("DPStock2");
                                if (cbChecked != null && cbChecked.Checked)
                                {
                                    TextBox txtReqQty = (TextBox)ri.FindControl("nPledgedReqQuantity");
                                    Label lblScripName = (Label)ri.FindControl("sScripName");
                                    HiddenField hdnScripISIN = (HiddenField)ri.FindControl("hdnISIN");
                                    HiddenField hdnCollateralValue = (HiddenField)ri.FindControl("hdnCollateralValue");
                                    HiddenField hdnHairCutPercentage = (HiddenField)ri.FindControl("hdnHairCutPercnt");
                                    HiddenField hdnPoolQty = (HiddenField)ri.FindControl("hdnPoolQty");
                                    if (System.Configuration.ConfigurationManager.AppSettings["PLEDGELOG"] == "ON")
                                    {
                                        ErrorLog.WriteLog("PledgeRequest.aspx", "nsdl.1", "strUserCode " + txtReqQty.Text + ",lblScrip :" + lblScripName.Text + "," + hdnScripISIN.Value + "," + hdnCollateralValue.Value + "," + hdnHairCutPercentage.Value + "," + hdnPoolQty.Value);
                                    }

                                    HiddenField hdnDPQty = (HiddenField)ri.FindControl("hdnDPQty");
                                    Label lblColPrice = (Label)ri.FindControl("lblColPrice");
                                    HiddenField hdnColPrice = (HiddenField)ri.FindControl("hdnColPrice");
                                    HiddenField hdnPledgedQty = (HiddenField)ri.FindControl("hdnPledgedQty");
                                    HiddenField hdnPoolHairCutPercnt = (HiddenField)ri.FindControl("hdnPoolHairCutPercnt");

                                    nSecurityCount = nSecurityCount + 1;
                                    if (System.Configuration.ConfigurationManager.AppSettings["PLEDGELOG"] == "ON")
                                    {
                                        ErrorLog.WriteLog("PledgeRequest.aspx", "nsdl.2.", "strUserCode " + txtReqQty.Text + ",lblScrip :" + lblScripName.Text + "," + hdnScripISIN.Value + "," + hdnCollateralValue.Value + "," + hdnHairCutPercentage.Value + "," + hdnPoolQty.Value);
                                    }
                                    // totQty is the quantity times 1000; LenderName and Lenderid
                                    // are sent empty.
                                    objIsinContent = JObject.FromObject(new
                                    {
                                        seqNofSec = nSecurityCount,
                                        securityISIN = hdnScripISIN.Value.Trim(),
                                        qtyOfSecurities = Convert.ToInt32(txtReqQty.Text.Trim()),
                                        totQty = Convert.ToInt32(txtReqQty.Text.Trim()) * 1000,
                                        LenderName = "",
                                        Lenderid = "",
                                    });
                                    arrayIsinContent.Add(objIsinContent);
                                    objIsinContent = null;
                                    if (System.Configuration.ConfigurationManager.AppSettings["PLEDGELOG"] == "ON")
                                    {
                                        ErrorLog.WriteLog("PledgeRequest.aspx", "nsdl.3.arrayIsinContent", string.Join("|", arrayIsinContent));
                                    }
                                    objScrip = JObject.FromObject(new
                                    {
                                        sISINCode = hdnScripISIN.Value.Trim(),
                                        nPledgedReqQuantity = Convert.ToInt32(txtReqQty.Text.Trim()),
                                        sScripName = lblScripName.Text.Trim(),
                                        DPPledgeQuantity = 0,
                                        DPPOOLPledgeQuantity = 0,
                                        HairCutPercentage = Convert.ToDouble(hdnHairCutPercentage.Value.Trim()),
                                        CollateralPrice = Convert.ToDouble(hdnCollateralValue.Value.Trim()),
                                        nColPrice = lblColPrice.Text.Trim(),
                                        nColPricePool = hdnColPrice.Value.Trim()
                                    });

                                    if (System.Configuration.ConfigurationManager.AppSettings["PLEDGELOG"] == "ON")
                                    {
                                        ErrorLog.WriteLog("PledgeRequest.aspx", "nsdl.objScrip", hdnScripISIN.Value.Trim() + "," + txtReqQty.Text + "," + hdnHairCutPercentage.Value.Trim() + "," + hdnCollateralValue.Value.Trim() + "," + lblColPrice.Text + "," + hdnColPrice.Value.Trim());
                                    }

                                    if (strPledgeQty == "0")
                                    {
                                        objScrip["DPPledgeQuantity"] = Convert.ToInt32(txtReqQty.Text.Trim());
                                    }
                                    else if (strPledgeQty == "1")
                                    {
                                        objScrip["DPPOOLPledgeQuantity"] = Convert.ToInt32(txtReqQty.Text.Trim());
                                    }
                                    else if (strPledgeQty == "2")
                                    {
                                        Int32 txtQuantity = Convert.ToInt32(txtReqQty.Text);
                                        Int32 nPoolQuantity_Temp = Convert.ToInt32(hdnPoolQty.Value);
                                        Int32 nDPQuantity_Temp = Convert.ToInt32(hdnDPQty.Value);
                                        Int32 nTotalPledgedQty_Temp = Convert.ToInt32(hdnPledgedQty.Value);

                                        if (System.Configuration.ConfigurationManager.AppSettings["PLEDGELOG"] == "ON")
                                        {
                                            ErrorLog.WriteLog("PledgeRequest.aspx", "nsdl.strPledgeQty", txtReqQty.Text + "," + hdnPoolQty.Value.Trim() + "," + hdnDPQty.Value.Trim() + "," + hdnPledgedQty.Value.Trim());
                                        }

                                        if (strDPPriority == "0")
                                        {
                                            if (nTotalPledgedQty_Temp >= nDPQuantity_Temp || nDPQuantity_Temp == 0)
                                            {
                                                objScrip["DPPOOLPledgeQuantity"] = (txtQuantity > nPoolQuantity_Temp) ? nPoolQuantity_Temp : txtQuantity;
                                                objScrip["DPPledgeQuantity"] = 0;
                                                objScrip["HairCutPercentage"] = hdnPoolHairCutPercnt.Value.Trim();
                                            }
                                            else
                                            {
                                                nDPQuantity_Temp = nDPQuantity_Temp - nTotalPledgedQty_Temp;
                                                objScrip["DPPledgeQuantity"] = (txtQuantity > nDPQuantity_Temp) ? nDPQuantity_Temp : txtQuantity;
                                                objScrip["DPPOOLPledgeQuantity"] = (txtQuantity > nDPQuantity_Temp) ? txtQuantity - nDPQuantity_Temp : 0;
                                            }

                                        }
                                        else
                                        {
                                            if (nTotalPledgedQty_Temp >= nPoolQuantity_Temp || nPoolQuantity_Temp == 0)
                                            {
                                                objScrip["DPPledgeQuantity"] = (txtQuantity > nDPQuantity_Temp) ? nDPQuantity_Temp : txtQuantity;
                                                objScrip["DPPOOLPledgeQuantity"] = 0;
                                            }
                                            else
                                            {
                                                nPoolQuantity_Temp = nPoolQuantity_Temp - nTotalPledgedQty_Temp;
                                                objScrip["DPPOOLPledgeQuantity"] = (txtQuantity > nPoolQuantity_Temp) ? nPoolQuantity_Temp : txtQuantity;
                                                objScrip["DPPledgeQuantity"] = (txtQuantity > nPoolQuantity_Temp) ? txtQuantity - nPoolQuantity_Temp : 0;
                                                objScrip["HairCutPercentage"] = hdnPoolHairCutPercnt.Value.Trim();
                                            }
                                        }
                                    }

                                    arrScripDetails.Add(objScrip);
                                    if (System.Configuration.ConfigurationManager.AppSettings["PLEDGELOG"] == "ON")
                                    {
                                        ErrorLog.WriteLog("PledgeRequest.aspx", "nsdl.4.arrScripDetails", string.Join("|", arrScripDetails));
                                    }
                                    objScrip = null;
                                }
                            }

                            if (System.Configuration.ConfigurationManager.AppSettings["PLEDGELOG"] == "ON")
                            {
                                ErrorLog.WriteLog("PledgeRequest.aspx", "nsdl.5.strBrokerOrdrNo", strODINTxnRefNo + "," + strAllowedExchange + "," + strSegmentId + "," + arrayIsinContent.Count + arrayIsinContent);
                            }

                            // The order part gets the broker order number, exchange code, segment,
                            // count and list of securities.
                            PledgeNSDLRequest pledgeNSDLOrderRequest = new PledgeNSDLRequest();
                            pledgeNSDLOrderRequest.orderDtls = new NSDLOrderRequest();
                            pledgeNSDLOrderRequest.orderDtls.brokerOrderNo = strODINTxnRefNo;
                            pledgeNSDLOrderRequest.orderDtls.exchangeCd = strAllowedExchange;
                            pledgeNSDLOrderRequest.orderDtls.segment = strSegmentId;
                            pledgeNSDLOrderRequest.orderDtls.numOfSecurities = arrayIsinContent.Count;
                            pledgeNSDLOrderRequest.orderDtls.secDtls = arrayIsinContent;
                            if (System.Configuration.ConfigurationManager.AppSettings["PLEDGELOG"] == "ON")
                            {
                                ErrorLog.WriteLog("PledgeRequest.aspx", "nsdl.6.strNSDLDPId", strNSDLDPId + "," + sClientId + "," + strBrokerDpId + "," + strBrokerClientId + "," + strUserId + "," + strTradingMemberId + "," + strCmBpid);
                            }
                            pledgeNSDLOrderRequest.pledgeDtls = new NSDLPledgeRequest();
                            pledgeNSDLOrderRequest.pledgeDtls.pledgorDpId = strNSDLDPId;
                            // The client id is sent as a number, so "00001234" becomes 1234.
                            pledgeNSDLOrderRequest.pledgeDtls.pledgorClientId = Convert.ToInt32(sClientId);
                            pledgeNSDLOrderRequest.pledgeDtls.pledgeeDpId = strBrokerDpId;
                            if (System.Configuration.ConfigurationManager.AppSettings["PLEDGELOG"] == "ON")
                            {
                                ErrorLog.WriteLog("PledgeRequest.aspx", "nsdl.7.strBrokerClientId", strBrokerClientId);
                            }
                            pledgeNSDLOrderRequest.pledgeDtls.pledgeeClientId = strBrokerClientId;
                            pledgeNSDLOrderRequest.pledgeDtls.pledgorUCC = strUserId;
                            pledgeNSDLOrderRequest.pledgeDtls.tmId = strTradingMemberId;
                            pledgeNSDLOrderRequest.pledgeDtls.cmId = strCmBpid;
                            pledgeNSDLOrderRequest.pledgeDtls.execDt = DateTime.Now.ToString("dd-MM-yyyy");

                            if (System.Configuration.ConfigurationManager.AppSettings["PLEDGELOG"] == "ON")
                            {
                                ErrorLog.WriteLog("PledgeRequest.aspx", "nsdl.9.pledgeeClientId", strBrokerClientId);
                            }
                            //key values
                            strChannel = "WEB";
                            strTransactionType = "MPI";
                            strOrderReqDetails = JsonConvert.SerializeObject(pledgeNSDLOrderRequest);

                            
                            if (System.Configuration.ConfigurationManager.AppSettings["PLEDGELOG"] == "ON")
                            {
                                ErrorLog.WriteLog("PledgeRequest.aspx", "nsdl.10.strOrderReqDetails", strOrderReqDetails);
                            }
                            StringBuilder strDigSignParams = new StringBuilder();
                            // The signed text is the URL, then transactionType, requestor,
                            // requestorId, requestReference, channel, orderReqDtls and requestTime
                            // in this fixed order; any change to order or content changes the
                            // signature.
                            strDigSignParams.Append(strRequestUrl + "?");
                            strDigSignParams.Append("transactionType=" + strTransactionType + "&requestor=" + strRequestor + "&requestorId=" + strRequestorID + "&");
                            strDigSignParams.Append("requestReference=" + strUniqueRefNo + "&");
                            strDigSignParams.Append("channel=" + strChannel + "&");
                            strDigSignParams.Append("orderReqDtls=" + strOrderReqDetails);
                            strDigSignParams.Append("&requestTime=" + strRequestTime);
                            sBrokerOrderNo = strODINTxnRefNo;
                            string strDigSignParams_Temp = strDigSignParams.ToString();
                            if (System.Configuration.ConfigurationManager.AppSettings["PLEDGELOG"] == "ON")
                            {
                                ErrorLog.WriteLog("PLedgeRequest.aspx", "SubmitForm", "NSDL strDigSignParams:" + strDigSignParams_Temp);
                            }

                            // Signed with the configured certificate name and password.
                            strDigSign = GenericMethods.DigitalSign(ConfigManager.SSL_CERT_NAME, ConfigManager.SSL_CERT_PWD, strDigSignParams_Temp);
                            if (System.Configuration.ConfigurationManager.AppSettings["PLEDGELOG"] == "ON")
                            {
                                ErrorLog.WriteLog("PLedgeRequest.aspx", "4_SubmitForm", "NSDL Final Pledge request: TransactionType: " + strTransactionType + " Requestor: " + strRequestor + "  RequestorId:  " + strRequestorID + "  RequestReference: " + strUniqueRefNo + "  Channel: " + strChannel + " OrderReqDetails: " + strOrderReqDetails + "  RequestTime: " + strRequestTime + " DigitalSign: " + strDigSign + " RequestUrl: " + strRequestUrl);
                            }
                            // An empty signature leaves both flags empty, so no request is marked
                            // to post.
                            strReqparams = strDigSign != "" ? "true" : "";
                            strPostparams = strDigSign != "" ? "true" : "";
                        }

                        // The scrip XML is built from objScrip entries for either depository, with
                        // an empty list when no branch ran.
                        string strXMLOrderDetails = GenericMethods.CreatePledgeReqDetailsXML(arrScripDetails);

                        Database dbWAdmin = DatabaseFactory.CreateDatabase(FT.GenericBL.GenericConfigManager.WEBADMIN_CONN_STRING);
                        strGroupId = Convert.ToString(Session["GroupId"]);
                        strManagerIP = Convert.ToString(Session["ManagerIP"]);
                        // Records the pledge with status "InProgress" after either branch, whether
                        // or not encryption or signing succeeded.
                        DataSet dsPledgeDetailsSQL = dbWAdmin.ExecuteDataSet("stp_WAInsertAndUpdateDPPledgeReq", strUserId, strGroupId
                            , strDepository, strDPId, nClientId, strTransactionType, "New", strRequestor, strRequestorID
                            , strCDSLBrokerOrdrNo, strChannel, strRequestTime, "InProgress", strProduct, strXMLOrderDetails
                            , user_ip, strAllowedExchange, strSegmentId, strBrokerDpId, strBrokerClientId
                            , strRequestTime, "", strReqId, strUniqueRefNo, nClientId, strUserCode, strManagerIP);
                    }
                } 
                catch (Exception ex)
                {
                    ErrorLog.WriteLog("PledgeRequest.aspx", "5_SubmitForm", ex.Message);
                }
                // A new token after every accepted submit makes a repost of the same form fail the
                // equality check.
                Session["update"] = Server.UrlEncode(System.DateTime.Now.ToString());
            }
        }
    }

    /// <summary>
    /// Copies the current Session token into ViewState as the last step before rendering, so the
    /// next postback carries the token that matches this page.
    /// </summary>
    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        ViewState["update"] = Session["update"];
    }

    /// <summary>
    /// Returns whole seconds since 1970-01-01 computed from local time, with no fraction; one day
    /// and five seconds after that start gives "86405".
    /// </summary>
    private string GetTime()
    {
        int day = DateTime.Now.Day;
        int month = DateTime.Now.Month;
        int year = DateTime.Now.Year;

        int hr = DateTime.Now.Hour;
        int min = DateTime.Now.Minute;
        int sec = DateTime.Now.Second;

        DateTime curTime = new DateTime(year, month, day, hr, min, sec);
        DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0);
        TimeSpan span = curTime - epoch;

        return Convert.ToString(span.TotalSeconds);
    }

    /// <summary>
    /// Hides the second cell of every row.
    /// </summary>
    protected void gvPledge_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        e.Row.Cells[1].Style.Add("display", "none");
    }

    /// <summary>
    /// Sends all holding ISINs as XML to stp_GetLTPUsingISIN and returns the price DataSet. On
    /// failure it returns an empty DataSet with no tables.
    /// </summary>
    private DataSet GetLTPFromScripISIN(DataTable dtHoldings, string strODINFEEDDBConn)
    {
        DataSet dsLTP = new DataSet();
        XmlDocument xmlDoc = new XmlDocument();
        try
        {
            LogWriter.WriteLog("DPHoldingView.aspx", "GetLTPFromScripISIN", "Step1", "DP");
            // The XML is a declaration followed by a ScripDetails root with one Sequence element
            // per holding row, each carrying ISINCode.
            XmlNode xmlDecNode = xmlDoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
            xmlDoc.AppendChild(xmlDecNode);
            XmlNode xmlRoot = xmlDoc.CreateNode(XmlNodeType.Element, "ScripDetails", String.Empty);
            LogWriter.WriteLog("DPHoldingView.aspx", "GetLTPFromScripISIN", "Step2 - XmlRoot", "DP");

            if (dtHoldings != null && dtHoldings.Rows.Count > 0)
            {
                LogWriter.WriteLog("DPHoldingView.aspx", "GetLTPFromScripISIN", "Step3 - dtHoldings Row Count - " + dtHoldings.Rows.Count.ToString(), "DP");
                foreach (DataRow drTemp in dtHoldings.Rows)
                {
                    XmlElement xmlSequence = xmlDoc.CreateElement("Sequence");
                    xmlSequence.Attributes.Append(FT.TradingBL.CommonMethods.CreateXmlAttribute(xmlDoc, "ISINCode", Convert.ToString(drTemp["sISIN"])));
                    xmlRoot.AppendChild(xmlSequence);
                }
                // For segment keys "1", "8" and "512" an ExchAllowed element is added only when
                // the logged-in user's LoginAllowed value for that key is "ON".
                if (SessionManager.GetLoggedinUser != null)
                {
                    if (SessionManager.GetLoggedinUser.LoginAllowed.ContainsKey("1"))
                    {
                        if (SessionManager.GetLoggedinUser.LoginAllowed["1"] == "ON")
                        {
                            XmlElement xmlExchAllowed = xmlDoc.CreateElement("ExchAllowed");
                            xmlExchAllowed.Attributes.Append(FT.TradingBL.CommonMethods.CreateXmlAttribute(xmlDoc, "MktSegId", "1"));
                            xmlRoot.AppendChild(xmlExchAllowed);
                        }
                    }

                    if (SessionManager.GetLoggedinUser.LoginAllowed.ContainsKey("8"))
                    {
                        if (SessionManager.GetLoggedinUser.LoginAllowed["8"] == "ON")
                        {
                            XmlElement xmlExchAllowed = xmlDoc.CreateElement("ExchAllowed");
                            xmlExchAllowed.Attributes.Append(FT.TradingBL.CommonMethods.CreateXmlAttribute(xmlDoc, "MktSegId", "8"));
                            xmlRoot.AppendChild(xmlExchAllowed);
                        }
                    }

                    if (SessionManager.GetLoggedinUser.LoginAllowed.ContainsKey("512"))
                    {
                        if (SessionManager.GetLoggedinUser.LoginAllowed["512"] == "ON")
                        {
                            XmlElement xmlExchAllowed = xmlDoc.CreateElement("ExchAllowed");
                            xmlExchAllowed.Attributes.Append(FT.TradingBL.CommonMethods.CreateXmlAttribute(xmlDoc, "MktSegId", "512"));
                            xmlRoot.AppendChild(xmlExchAllowed);
                        }
                    }
                }
            }

            // The root is appended even when there are no holdings, so the procedure then gets an
            // empty ScripDetails element.
            xmlDoc.AppendChild(xmlRoot);
            LogWriter.WriteLog("DPHoldingView.aspx", "GetLTPFromScripISIN", "Step4 - xmlDoc.InnerXml - " + xmlDoc.InnerXml, "DP");
            Database dbWAdmin = DatabaseFactory.CreateDatabase(strODINFEEDDBConn);
            dsLTP = dbWAdmin.ExecuteDataSet("stp_GetLTPUsingISIN", xmlDoc.InnerXml);

            if (dsLTP != null && dsLTP.Tables.Count > 0)
            {
                LogWriter.WriteLog("DPHoldingView.aspx", "GetLTPFromScripISIN", "Step5a - dsLTP - Row Count - " + dsLTP.Tables[0].Rows.Count, "DP");
            }
            else
            {
                LogWriter.WriteLog("DPHoldingView.aspx", "GetLTPFromScripISIN", "Step5b - dsLTP - null", "DP");
            }
        }
        catch (Exception ex)
        {
            // On an exception the XML is cleared and the empty DataSet created at the start is
            // returned.
            xmlDoc.RemoveAll();
            LogWriter.WriteLog("PledgeRequest.aspx", "GetLTPFromScripISIN", ex.ToString(), "DP");
        }

        return dsLTP;
    }

    

    /// <summary>
    /// Checks the checked pledge rows and returns the error text, or an empty string when they
    /// pass.
    /// </summary>
    private string pledgeValidaions()
    {
        string strPledgeMarginStatus = string.Empty;
        try
        {
            int UnPledgeCount = 0;
            foreach (RepeaterItem ri in rptPledge.Items)
            {
                var strSrQty = string.Empty;
                var strScripName = string.Empty;
                CheckBox cbPledge = (CheckBox)ri.FindControl("DPStock2");
                if (cbPledge.Checked && cbPledge != null)
                {
                    UnPledgeCount++;
                    TextBox txtReqQty = (TextBox)ri.FindControl("nPledgedReqQuantity");
                    Label lblScripName = (Label)ri.FindControl("sScripName");

                    if (txtReqQty != null)
                    {
                        strSrQty = txtReqQty.Text.Trim();
                    }
                    if (lblScripName != null)
                    {
                        strScripName = lblScripName.Text.Trim();
                    }
                    // A blank quantity adds a message naming the scrip; messages run together with
                    // no separator.
                    if (String.IsNullOrWhiteSpace(strSrQty))
                    {
                        strPledgeMarginStatus += "Quantity should be greater than zero for the scrip " + strScripName;
                    }
                }
            }

            // No checked rows replaces any earlier text with one message; more than 50 adds a
            // limit message to it.
            if (UnPledgeCount == 0)
            {
                strPledgeMarginStatus = "select at least one scrip \n";
            }
            else if (UnPledgeCount > 50)
            {
                strPledgeMarginStatus += "Only 50 scrips selection is allowed \n";
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("PledgeRequest.aspx", "pledgeValidaions", ex.ToString(), "DP");
        }
        return strPledgeMarginStatus;
    }
    /// <summary>
    /// Shows the message in a browser alert through a startup script; the text is placed inside
    /// single quotes without escaping.
    /// </summary>
    public void ShowCustomizedErrorMessage(string strErrorMessage)
    {
        try
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "Message", "<script>alert('" + strErrorMessage + "')</script>", true);
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("PledgeRequest.aspx", "pledgeValidaions", ex.ToString(), "DP");
        }
    }

    #region MySearches
    /// <summary>
    /// Filters the visible tab's rows by scrip name using the cached Session tables, with no
    /// database call.
    /// </summary>
    protected void searchClick(object sender, EventArgs e)
    {
        try
        {
            // Stores the pledge search text whichever tab is showing.
            hfLastSearched.Value = txtSearch.Text.Trim();
            if (mvPledgeSummary.ActiveViewIndex == 1)
            {
                if (Session["dtOdinPledgedDetails"] != null)
                {
                    DataTable dtPledgedQty = (DataTable)Session["dtOdinPledgedDetails"];
                    if(dtPledgedQty.Rows.Count > 0)
                    {
                        DataView dv = dtPledgedQty.DefaultView;
                        // LIKE '%text%' matches anywhere in the name; single quotes are doubled so
                        // "a'b" stays a literal.
                        dv.RowFilter = "sScripName LIKE '%" + txtSearch1.Text.Trim().Replace("'", "''") + "%'";
                        rptUnpledge.DataSource = dv.ToTable();
                        rptUnpledge.DataBind();
                    }
                }
            }
            else
            {
                DataTable dtHolding = new DataTable();
                if (Session["PledgeHoldings"] != null)
                {
                    dtHolding = (DataTable)Session["PledgeHoldings"];
                    if (dtHolding != null && dtHolding.Rows.Count > 0)
                    {
                        // An empty search rebinds the full cached holdings.
                        if (txtSearch.Text.Trim() != "")
                        {
                            DataView dv = new DataView(dtHolding);
                            dv.RowFilter = "sScripName LIKE '%" + txtSearch.Text.Trim().Replace("'", "''") + "%'";
                            rptPledge.DataSource = dv.ToTable();
                            rptPledge.DataBind();
                        }
                        else
                        {
                            rptPledge.DataSource = dtHolding;
                            rptPledge.DataBind();
                        }
                    }
                }
            }
            

        }
        catch(Exception ex)
        {
            FT.GenericBL.ErrorLog.WriteLog("PledgeRequest.aspx", "searchClick", ex.Message);
        }
    }

    /// <summary>
    /// Returns the price for one ISIN as text with two decimals: nLastTradedPrice, or nClose when
    /// that is zero or less. Returns "0.00" when no row matches or the lookup fails.
    /// </summary>
    private string GetLTP(DataTable dtLTP, string strISINCode)
    {
        string strLTP = "0.00";
        try
        {
            DataView dv = dtLTP.DefaultView;
            // The filter is set on the table's DefaultView, so it replaces the filter from the
            // previous call on the same table.
            dv.RowFilter = "[sISINCode] = '" + strISINCode + "'";
            DataTable dt = dv.ToTable();
            if (dt.Rows.Count > 0)
            {
                Decimal ltp = Convert.ToDecimal(dt.Rows[0]["nLastTradedPrice"]);
                if (ltp <= 0)
                    ltp = Convert.ToDecimal(dt.Rows[0]["nClose"]);
                strLTP = ltp.ToString("0.00");
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("PledgeRequest.aspx.cs", "GetLTP", ex.Message);
        }
        return strLTP;
    }

    /// <summary>
    /// Recalculates one row's collateral as quantity × LTP × (100 − haircut) / 100, so 10 × 200
    /// with haircut 25 gives 1500. A blank or "0" haircut leaves the label unchanged.
    /// </summary>
    protected void PledgeQty_TextChanged(object sender, EventArgs e)
    {
        try
        {
            TextBox tbtemp = (TextBox)sender;
            RepeaterItem ri2 = (RepeaterItem)tbtemp.NamingContainer;
            Label lblCollateralMargin = (Label)ri2.FindControl("lblCollateralMargin");
            HiddenField hdnLTP = (HiddenField)ri2.FindControl("hdnLTP");
            HiddenField hdnHairCutPercnt = (HiddenField)ri2.FindControl("hdnHairCutPercnt");
            TextBox txtQty = (TextBox)ri2.FindControl("nPledgedReqQuantity");

            if (hdnHairCutPercnt.Value != "" && hdnHairCutPercnt.Value != "0")
            {
                lblCollateralMargin.Text = (Convert.ToDecimal(txtQty.Text) * Convert.ToDecimal(hdnLTP.Value) * (100 - Convert.ToDecimal(hdnHairCutPercnt.Value)) / 100).ToString();
            }
        }
        catch (Exception ex)
        {
            // Text that is not a number throws, is logged, and leaves the label as it was.
            ErrorLog.WriteLog("PledgeRequest.aspx.cs", "PledgeQty_TextChanged", ex.Message);
        }
    }
    /// <summary>
    /// Copies each row's pledged quantity and DP priority setting into hidden fields, and shows the
    /// quantity input and collateral labels only on checked rows.
    /// </summary>
    protected void rptPledge_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        try
        {
            if (e.Item.ItemType == ListItemType.Item ||
                e.Item.ItemType == ListItemType.AlternatingItem)
            {
                ((HiddenField)e.Item.FindControl("hdnPledgedQty")).Value = Convert.ToString(DataBinder.Eval(e.Item.DataItem, "nPledgedQuantity"), System.Globalization.CultureInfo.CurrentCulture);
                ((HiddenField)e.Item.FindControl("hdnSDPPriorityConfig")).Value = Convert.ToString(DataBinder.Eval(e.Item.DataItem, "sDPPriorityConfig"), System.Globalization.CultureInfo.CurrentCulture);
                CheckBox cboxPledge = (CheckBox)e.Item.FindControl("DPStock2");
                TextBox txtQty = (TextBox)e.Item.FindControl("nPledgedReqQuantity");
                Label lblCol = (Label)e.Item.FindControl("lblColText");
                Label lblColPrice = (Label)e.Item.FindControl("lblCollateralMargin");
                if (cboxPledge.Checked == true)
                {
                    txtQty.Attributes.Add("style", "display:block;");
                    lblCol.Attributes.Add("style", "display:block;");
                    lblColPrice.Attributes.Add("style", "display:block;");
                }
                else
                {
                    txtQty.Attributes.Add("style", "display:none;");
                    lblCol.Attributes.Add("style", "display:none;");
                    lblColPrice.Attributes.Add("style", "display:none;");
                }
            }
        }                    
        catch(Exception ex)
        {
            ErrorLog.WriteLog("PledgeRequest.aspx.cs", "rptPledge_ItemDataBound", ex.Message);

        }
    }

    /// <summary>
    /// Adds each ISIN's pending pledge quantity to its pledged quantity, so 30 pledged with 20
    /// pending shows 50. Pending values of zero or less change nothing, and the input table itself
    /// is changed and returned.
    /// </summary>
    private DataTable updatePledgeQuantityCount(DataTable dtODINDtls, DataTable dtWADtls)
    {
        try
        {
            DataRow[] drQty;
            Int32 nPledgedReqQty = 0;
            for (int nBO = 0; nBO < dtODINDtls.Rows.Count; nBO++)
            {
                nPledgedReqQty = 0;
                // Only the first pending row of a given ISIN is used.
                drQty = dtWADtls.Select("sISIN='" + Convert.ToString(dtODINDtls.Rows[nBO]["sISIN"]) + "'");
                if (drQty != null && drQty.Length > 0)
                {
                    nPledgedReqQty = Convert.ToInt32(drQty[0]["Quantity"].ToString());
                    if (nPledgedReqQty > 0)
                    {
                        dtODINDtls.Rows[nBO]["nPledgedQuantity"] = (Convert.ToInt32(dtODINDtls.Rows[nBO]["nPledgedQuantity"].ToString()) + nPledgedReqQty);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("PledgeRequest.aspx.cs", "updPledgeQuantityCount", ex.Message);
        }
        return dtODINDtls;
    }
    /// <summary>
    /// Stores the page as a zero-based index, so argument "3" becomes 2, then reloads the holdings.
    /// </summary>
    protected void Repeater1_ItemCommand(object source, RepeaterCommandEventArgs e)
    {
        ViewState["PageNumber"] = Convert.ToInt32(e.CommandArgument) - 1;
        GetDPStockConfig();
    }
    #endregion

    protected void rptUnpledge_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
    }

    /// <summary>
    /// Reloads holdings, shows the pledge view and marks its tab active while the others get the
    /// plain tab class.
    /// </summary>
    protected void btnPledgeView_Click(object sender, EventArgs e)
    {
        try
        {
            GetDPStockConfig();
            mvPledgeSummary.ActiveViewIndex = 0;
            btnPledgeView.CssClass = btnPledgeView.CssClass + " active";
            btnUnpledgeView.CssClass = "pledge-tabs";
            btnPledgeReport.CssClass = "pledge-tabs";
            txtSearch.Text = "";
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("PledgeRequest.aspx.cs", "btnPledgeView_Click", ex.Message);
        }
    }

    /// <summary>
    /// Loads pledged quantities, shows the unpledge view, marks its tab active and binds the cached
    /// rows when there are any.
    /// </summary>
    protected void btnUnpledgeView_Click(object sender, EventArgs e)
    {
        try
        {
            GetUnpledgeQtyDetails();
            mvPledgeSummary.ActiveViewIndex = 1;
            btnUnpledgeView.CssClass = btnUnpledgeView.CssClass + " active";
            btnPledgeView.CssClass = "pledge-tabs";
            btnPledgeReport.CssClass = "pledge-tabs";
            txtSearch1.Text = "";
            if (Session["dtOdinPledgedDetails"] != null)
            {
                DataTable dtUnpledgeDet = (DataTable)Session["dtOdinPledgedDetails"];
                if (dtUnpledgeDet.Rows.Count > 0)
                {
                    rptUnpledge.DataSource = dtUnpledgeDet;
                    rptUnpledge.DataBind();
                }
            }
            else
            {
                GetUnpledgeQtyDetails();
            }

        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("PledgeRequest.aspx.cs", "btnUnpledgeView_Click", ex.Message);
        }
    }

    
    /// <summary>
    /// Lists holdings with a pledged quantity above zero and adds nUnPledgedReqQuantity, then
    /// caches the rows in Session and binds them. Returns that table, or an empty one when nothing
    /// is found or an error occurs.
    /// </summary>
    private DataTable GetUnpledgeQtyDetails()
    {
        DataTable dtResponseDet = new DataTable();
        try
        {
            Database dbWAdmin = DatabaseFactory.CreateDatabase(FT.GenericBL.GenericConfigManager.WEBADMIN_CONN_STRING);
            DataSet dsQuantity = dbWAdmin.ExecuteDataSet("stp_WAGetUnpledgeISINPendingQty", Convert.ToString(Session["UserId"]), Convert.ToString(Session["GroupId"]));
            Database dbconn = DatabaseFactory.CreateDatabase(Convert.ToString(Session["OMConString"]));
            DataSet dsRequest = dbconn.ExecuteDataSet("stp_GETPledgeDetail", Convert.ToString(Session["UserCode"]));
            if (dsRequest != null && dsRequest.Tables.Count > 0 && dsRequest.Tables[0].Rows.Count > 0)
            {
                // Only rows whose nPledgedQuantity is above zero can be unpledged.
                DataTable dtBO = new DataView(dsRequest.Tables[0]) { RowFilter = "nPledgedQuantity > 0" }.ToTable();
                dtBO.Columns.Add("nUnPledgedReqQuantity", typeof(Int32));
                if (dsQuantity.Tables.Count > 0 && dsQuantity.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < dtBO.Rows.Count; i++)
                    {
                        var row = dtBO.Rows[i];
                        var ODINRow = dsQuantity.Tables[0].Select("sISIN = '" + Convert.ToString(row["sISIN"]) + "'").FirstOrDefault();
                        Int32 nPledgedQuantity = Convert.ToInt32(row["nPledgedQuantity"]);
                        if (ODINRow != null)
                        {
                            Int32 nODINQty = Convert.ToInt32(ODINRow["Quantity"]);
                            // Pledged quantity plus the pending Quantity for the ISIN, so 50 and
                            // −20 give 30; ISINs without a pending row keep their pledged
                            // quantity.
                            dtBO.Rows[i]["nUnPledgedReqQuantity"] = nPledgedQuantity + nODINQty;
                        }
                        else
                        {
                            dtBO.Rows[i]["nUnPledgedReqQuantity"] = nPledgedQuantity;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < dtBO.Rows.Count; i++)
                    {
                        dtBO.Rows[i]["nUnPledgedReqQuantity"] = Convert.ToInt32(dtBO.Rows[i]["nPledgedQuantity"]);
                    }
                }
                dtResponseDet = dtBO;
                Session["dtOdinPledgedDetails"] = dtBO;
                rptUnpledge.DataSource = dtBO;
                rptUnpledge.DataBind();
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("PledgeRequest.aspx.cs", "GetUnpledgeQtyDetails", ex.Message);
        }
        return dtResponseDet;
    }

    /// <summary>
    /// Builds a ScripDetails XML with one Scrip element per request row, holding ISIN, negated
    /// quantity, name and four "0" fields, and returns it as a string. On an exception it returns
    /// an empty string.
    /// </summary>
    private string GenerateUnpledgeReqXML(DataTable dt)
    {
        XmlDocument xmlDoc = new XmlDocument();
        try
        {
            XmlNode xmlDeclareNode = xmlDoc.CreateNode(XmlNodeType.XmlDeclaration, string.Empty, string.Empty);
            xmlDoc.AppendChild(xmlDeclareNode);
            XmlNode xmlNodeRoot = xmlDoc.CreateNode(XmlNodeType.Element, "ScripDetails", string.Empty);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                XmlNode node = xmlDoc.CreateNode(XmlNodeType.Element, "Scrip", string.Empty);
                XmlAttribute xmlAttrib_1 = xmlDoc.CreateAttribute("ISIN");
                xmlAttrib_1.Value = Convert.ToString(dt.Rows[i]["ISIN"]);
                node.Attributes.Append(xmlAttrib_1);

                XmlAttribute xmlAttrib_2 = xmlDoc.CreateAttribute("Qty");
                // Unpledge quantities are stored negative, so 25 becomes "-25"; non-numeric text
                // throws into the catch.
                xmlAttrib_2.Value = (Convert.ToInt32(dt.Rows[i]["QtyToUnpledge"]) * -1).ToString();
                node.Attributes.Append(xmlAttrib_2);

                XmlAttribute xmlAttrib_3 = xmlDoc.CreateAttribute("ISINName");
                // Every "amp;" in the scrip name is replaced with "&" before it becomes an
                // attribute.
                xmlAttrib_3.Value = Convert.ToString(dt.Rows[i]["ISINName"]).Replace("amp;", "&");
                node.Attributes.Append(xmlAttrib_3);

                XmlAttribute xmlAttrib_4 = xmlDoc.CreateAttribute("DPPledgeQuantity"); //0
                xmlAttrib_4.Value = "0";
                node.Attributes.Append(xmlAttrib_4);

                XmlAttribute xmlAttrib_5 = xmlDoc.CreateAttribute("DPPOOLPledgeQuantity"); //0
                xmlAttrib_5.Value = "0";
                node.Attributes.Append(xmlAttrib_5);

                XmlAttribute xmlAttrib_6 = xmlDoc.CreateAttribute("HairCutPercentage"); //0
                xmlAttrib_6.Value = "0";
                node.Attributes.Append(xmlAttrib_6);

                XmlAttribute xmlAttrib_7 = xmlDoc.CreateAttribute("CollateralPrice"); //0
                xmlAttrib_7.Value = "0";
                node.Attributes.Append(xmlAttrib_7);


                xmlNodeRoot.AppendChild(node);
            }
            xmlDoc.AppendChild(xmlNodeRoot);
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("PledgeRequest.aspx.cs", "GenerateUnpledgeReqXML", ex.Message);
            xmlDoc.RemoveAll();
        }

        return xmlDoc.InnerXml;
    }

    /// <summary>
    /// Clears every row's checkbox and quantity after an unpledge submit, registers a client call
    /// to rowCheckboxClick('unpledge') and reloads the pledged quantities.
    /// </summary>
    private void PostUnpledgeRequest()
    {
        try
        {
            foreach (RepeaterItem ri in rptUnpledge.Items)
            {
                CheckBox cbScrip = (CheckBox)ri.FindControl("cbScrip");
                cbScrip.Checked = false;
                TextBox ipUnpledgeQty = (TextBox)ri.FindControl("ipUnpledgeQty");
                ipUnpledgeQty.Text = "";
            }

            ClientScript.RegisterClientScriptBlock(this.GetType(), "Reload", "<script>rowCheckboxClick('unpledge');</script>");
            GetUnpledgeQtyDetails();
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("PledgeRequest.aspx.cs", "PostUnpledgeRequest", ex.Message);
        }

    }

    /// <summary>
    /// Shows today's pledge and unpledge records for the current user and group, labelling each row
    /// by the sign of its quantity.
    /// </summary>
    protected void btnPledgeReport_Click(object sender, EventArgs e)
    {
        try
        {
            mvPledgeSummary.ActiveViewIndex = 2;
            btnPledgeReport.CssClass = btnPledgeReport.CssClass + " active";
            btnUnpledgeView.CssClass = "pledge-tabs";
            btnPledgeView.CssClass = "pledge-tabs";
            txtSearch.Text = "";
            // Today's date in dd/MM/yyyy is both the start and end of the report range.
            string dte = DateTime.Now.ToString("dd/MM/yyyy");
            // Empty user and group ids fall back to the Session values.
            strUserId = (strUserId != "" ? strUserId : Convert.ToString(Session["UserId"]));
            strGroupId = (strGroupId != "" ? strGroupId : Convert.ToString(Session["GroupId"]));
            GenericResponse objReportResp = GetPledgeReport(strUserId, strGroupId, "", "", "", "",dte, dte,"");
            if (objReportResp.ResponseStatus)
            {
                DataTable dtGridData = (DataTable)objReportResp.ResponseObject;
                dtGridData.Columns.Add("RequestType", typeof(String));
                dtGridData.Columns.Add("QTY", typeof(String));
                if (dtGridData.Rows.Count >= 0)
                {
                    foreach (DataRow dr in dtGridData.Rows)
                    {
                        if (dr["Quantity"] != System.DBNull.Value && Convert.ToInt32(dr["Quantity"]) != 0)
                        {
                            // A negative quantity is labelled "UnPledge" and a positive one
                            // "Pledge", and QTY holds its absolute value, so −25 shows UnPledge
                            // with 25; a zero or null quantity leaves both columns empty.
                            int num = Convert.ToInt32(dr["Quantity"]);
                            if(num < 0)
                                dr["RequestType"] = "UnPledge";
                            else
                                dr["RequestType"] = "Pledge";
                            dr["QTY"] = Math.Abs(num);

                        }
                    }
                    // WAVE2 uses its own repeater and hides the standard one.
                    if (Session["Product"].ToString().ToUpper() == "WAVE2")
                    {
                        rptPledgeReportWave.DataSource = dtGridData;
                        rptPledgeReportWave.DataBind();
                        rptPledgeReport.Visible = false;
                        rptPledgeReportWave.Visible = true;
                    }
                    else
                    {
                        rptPledgeReport.DataSource = dtGridData;
                        rptPledgeReport.DataBind();
                    }

                    
                }
            }
            else
            {
                // No records shows the no-data panel.
                div_nodata.Visible = true;
            }
        }
        catch (Exception exLog)
        {
            ErrorLog.WriteLog("btPledgeReport", "LoadPledgeRecords", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, exLog);
        }
    }


    /// <summary>
    /// Calls stp_WAGetPledgeReport with the user id in upper case and the other filters unchanged.
    /// ResponseStatus is true with table 0 as ResponseObject when it has rows; otherwise it is
    /// false with a "No Records found!" message.
    /// </summary>
    public static GenericResponse GetPledgeReport(string strUserId, string strGroupId, string strChannel, string strProduct, string strStatus, string strDepository, string FromDate, string ToDate, string strRequestType)
    {
        GenericResponse objRsp = new GenericResponse();
        objRsp.Messages = new List<string>();

        Database dbWAdmin = DatabaseFactory.CreateDatabase(GenericConfigManager.WEBADMIN_CONN_STRING);
        objRsp.ResponseDataset = dbWAdmin.ExecuteDataSet("stp_WAGetPledgeReport", strUserId.ToUpper(), strGroupId, strChannel, strProduct, strStatus, strDepository, FromDate, ToDate, strRequestType);

        if (objRsp.ResponseDataset.Tables[0].Rows.Count > 0)
        {
            objRsp.ResponseObject = objRsp.ResponseDataset.Tables[0];
            objRsp.ResponseStatus = true;
        }
        else
        {
            objRsp.ResponseObject = null;
            objRsp.ResponseStatus = false;
            objRsp.Messages.Add("No Records found!");
        }

        return objRsp;
    }

    /// <summary>
    /// Only the exact text "Success" shows a green SUCCESS chip; every other status shows a red
    /// FAILED chip.
    /// </summary>
    protected void rptPledgeReport_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            Label lblStatus = e.Item.FindControl("lbl_Statuss") as Label;
            if(lblStatus.Text == "Success")
            {
                lblStatus.CssClass = "positive-chip font-size-10 font-medium";
                lblStatus.Text = "SUCCESS";
            }
            else
            {
                lblStatus.CssClass = "negative-chip font-size-10 font-medium";
                lblStatus.Text = "FAILED";
            }
            
        }

    }

    protected void rptPledgeReportWave_ItemCreated(object sender, RepeaterItemEventArgs e)
    {
    }
}
