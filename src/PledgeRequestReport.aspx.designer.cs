public partial class PledgeRequestReport
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.TextBox TxtFromDate;
    protected global::System.Web.UI.WebControls.TextBox TxtToDate;
    protected global::System.Web.UI.WebControls.RadioButtonList ReportSelection;
    protected global::System.Web.UI.WebControls.Repeater rptPledgeReport;
    protected global::System.Web.UI.WebControls.Repeater rptPledgeReportWave;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_nodata;
}
