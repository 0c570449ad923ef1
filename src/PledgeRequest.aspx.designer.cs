public partial class PledgeRequest
{
    protected global::System.Web.UI.WebControls.Repeater rptPledge;
    protected global::System.Web.UI.WebControls.Label lblTotColMargin;
    protected global::System.Web.UI.HtmlControls.HtmlLink cssPerProduct;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylePerProduct;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.HiddenField hfLastSearched;
    protected global::System.Web.UI.ScriptManager smPledgeRequest;
    protected global::System.Web.UI.WebControls.Button btnPledgeView;
    protected global::System.Web.UI.WebControls.Button btnUnpledgeView;
    protected global::System.Web.UI.WebControls.Button btnPledgeReport;
    protected global::System.Web.UI.WebControls.MultiView mvPledgeSummary;
    protected global::System.Web.UI.WebControls.View PledgeView;
    protected global::System.Web.UI.HtmlControls.HtmlAnchor pledgeDisclaimerPage;
    protected global::System.Web.UI.WebControls.TextBox txtSearch;
    protected global::System.Web.UI.WebControls.Button btnSearch;
    protected global::System.Web.UI.WebControls.Button btnPledge;
    protected global::System.Web.UI.WebControls.Label lblDisclaimer;
    protected global::System.Web.UI.WebControls.View UnpledgeView;
    protected global::System.Web.UI.WebControls.TextBox txtSearch1;
    protected global::System.Web.UI.WebControls.Button btnSearch1;
    protected global::System.Web.UI.WebControls.Repeater rptUnpledge;
    protected global::System.Web.UI.WebControls.Button btnUnpledge;
    protected global::System.Web.UI.WebControls.Label lblUnpledgeResp;
    protected global::System.Web.UI.WebControls.View ReportView;
    protected global::System.Web.UI.WebControls.Repeater rptPledgeReport;
    protected global::System.Web.UI.WebControls.Repeater rptPledgeReportWave;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_nodata;
}
