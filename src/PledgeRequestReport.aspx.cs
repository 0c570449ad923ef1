/*
 * Shows a client's pledge requests for a date range in one of two repeater layouts. On the first
 * request Page_Load checks the session and loads data, and later changes to either date box or to
 * the layout choice reload it. GetData builds stored procedure parameters from the two date boxes
 * and the session client code, then binds the first returned table to the repeater the selection
 * names, or shows the no-data block. Errors in loading and date handling are shown as a page
 * message and written to the log, not rethrown.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web.UI.WebControls;
using TradingBL;
using System.Web;
using Modals;

public partial class PledgeRequestReport : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Appending "" turns a missing session entry into an empty string, so both an absent
            // and an empty ClientID redirect to login.
            if (Session["ClientID"] + "" == "")
                Response.Redirect("Login.aspx?Message=Session Expired");

            GetData();
        }
    }






    Report reportBL;
    ReceiptBL receiptBL;
    private void GetData()
    {
        try
        {
            reportBL = new Report();
            receiptBL = new ReceiptBL();
            


            DateTime FrmDate = Functions.ConvertToDate(TxtFromDate.Text);
            DateTime ToDate = Functions.ConvertToDate(TxtToDate.Text);
            // The from date is sent as the start of its day and the to date as 23:59:59, so a
            // range ending on a given day includes that whole day.
            KeyVal[] reportParams = { new KeyVal("@Action", Constants.ListAll),
                    new KeyVal("@ClientCode",Session[SessionKeyConstants.ClientCode].ToString()),
                    new KeyVal("@FromDate",FrmDate.ToString("yyyy-MM-dd 00:00:00.000")),
                new KeyVal("@ToDate",ToDate.ToString("yyyy-MM-dd 23:59:59.000"))
                };
            DataSet ds = (DataSet)generic.ExecuteSP(Constants.COMPASS_DM, "SP_GetPledgeRequestReportNew", reportParams, Constants.DataSet);
            // No tables and a table with no rows are handled alike: both repeaters are hidden and
            // the no-data block is shown.
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    div_nodata.Attributes.Add("style", "visibility: hidden;");
                    // Only the value "1" picks rptPledgeReport; any other value, including an
                    // empty one when nothing is selected, picks the Wave layout.
                    if (ReportSelection.SelectedValue == "1")
                    {
                        rptPledgeReport.DataSource = ds.Tables[0];
                        rptPledgeReport.DataBind();
                        rptPledgeReport.Visible = true;
                        rptPledgeReportWave.Visible = false;

                    }
                    else
                    {
                        rptPledgeReportWave.DataSource = ds.Tables[0];
                        rptPledgeReportWave.DataBind();
                        rptPledgeReportWave.Visible = true;
                        rptPledgeReport.Visible = false;
                    }
                   
                }
                else
                {
                    rptPledgeReport.Visible = false;
                    rptPledgeReportWave.Visible = false;
                    div_nodata.Attributes.Add("style", "visibility: visible;");
                }
            }
            else
            { 
                rptPledgeReport.Visible = false;
                rptPledgeReportWave.Visible = false;
                div_nodata.Attributes.Add("style", "visibility: visible;");
            }

        }
        catch (Exception ex)
        {
            SymphonyMessage.SetMessage(SymphonyMessageTypes.Error, ex.Message);
            LogError.WriteToFile(ex.Message + " Stackkk:" + ex.StackTrace);
        }
    }





    protected void TxtFromDate_TextChanged(object sender, EventArgs e)
    {

        try
        {


            // Text not in exactly MM/dd/yyyy form throws FormatException, which the catch below
            // turns into an error message.
            DateTime ToDate = DateTime.ParseExact(TxtToDate.Text, "MM/dd/yyyy", CultureInfo.CurrentCulture);
            DateTime FromDate = DateTime.ParseExact(TxtFromDate.Text, "MM/dd/yyyy", CultureInfo.CurrentCulture);

            // When the new from date falls after the to date, the to box is moved up to match and
            // no reload happens, so the report still shows the previous range's rows.
            if (FromDate > ToDate)
            {
                SymphonyMessage.SetMessage(SymphonyMessageTypes.Warning, "From Date Cannot Be Greater Than To Date");
                TxtToDate.Text = TxtFromDate.Text;
            }
            else
            {
                GetData();
            }


        }
        catch (Exception ex)
        {
            SymphonyMessage.SetMessage(SymphonyMessageTypes.Error, ex.Message);
            LogError.WriteToFile(ex.Message + " Stackkk:" + ex.StackTrace);

        }

    }

    protected void TxtToDate_TextChanged(object sender, EventArgs e)
    {

        try
        {


            DateTime ToDate = DateTime.ParseExact(TxtToDate.Text, "MM/dd/yyyy", CultureInfo.CurrentCulture);
            DateTime FromDate = DateTime.ParseExact(TxtFromDate.Text, "MM/dd/yyyy", CultureInfo.CurrentCulture);

            // Mirrors the from-date handler, but here the from box is pulled back to the to date.
            if (FromDate > ToDate)
            {
                SymphonyMessage.SetMessage(SymphonyMessageTypes.Warning, "From Date Cannot Be Greater Than To Date");
                TxtFromDate.Text = TxtToDate.Text;
            }
            else
            {

                GetData();
            }
        }
        catch (Exception ex)
        {
            SymphonyMessage.SetMessage(SymphonyMessageTypes.Error, ex.Message);
            LogError.WriteToFile(ex.Message + " Stackkk:" + ex.StackTrace);

        }
    }

    protected void rptPledgeReport_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        // Header and footer items lack the status label, so only data rows are styled.
        if (e.Item.ItemType == ListItemType.Item ||
            e.Item.ItemType == ListItemType.AlternatingItem)
        {
            Label lblstatus = (Label)e.Item.FindControl("lbl_Statuss");



            // Matching is exact and case-sensitive; any other status text keeps the class set in
            // the markup.
            if (lblstatus.Text == "REJECTED")
            {
                lblstatus.Attributes.Add("class", "default-bubble-txt-red font-size-12 font-medium m-t-5");

            }
            else if (lblstatus.Text == "CONFIRMED")
            {
                lblstatus.Attributes.Add("class", "default-bubble-txt-hover font-size-12 font-medium m-t-5");

            }
            else if (lblstatus.Text == "PENDING")
            {
                lblstatus.Attributes.Add("class", "default-bubble-txt font-size-12 font-medium m-t-5");

            }
        }
    }

    protected void rptPledgeReportWave_ItemCreated(object sender, RepeaterItemEventArgs e)
    {
    }

    protected void ReportSelection_SelectedIndexChanged(object sender, EventArgs e)
    {

        // Reloads with the current dates so the newly chosen layout is bound and the other
        // repeater hidden.
        GetData();
    }
}
