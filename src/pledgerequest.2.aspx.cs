using System;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Net.Sockets;
using System.Data.ProviderBase;
using System.Data.Common;
using System.Web.UI;


public partial class PledgeRequest : System.Web.UI.Page
{
    protected global::System.Web.UI.WebControls.Repeater rptPledge;
    protected global::System.Web.UI.WebControls.Label lblTotColMargin;


    /// <summary>
    /// Copies each row's pledged quantity and priority setting into hidden fields so they travel
    /// with the postback.
    /// </summary>
    protected void rptPledge_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        // Only data rows carry the hidden fields; header, footer and separator items have no
        // DataItem, so FindControl would return null and the cast would throw.
        if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
        {
            ((HiddenField)e.Item.FindControl("hdnPledgedQty")).Value = Convert.ToString(DataBinder.Eval(e.Item.DataItem, "nPledgedQuantity"), System.Globalization.CultureInfo.CurrentCulture);
            ((HiddenField)e.Item.FindControl("hdnSDPPriorityConfig")).Value = Convert.ToString(DataBinder.Eval(e.Item.DataItem, "sDPPriorityConfig"), System.Globalization.CultureInfo.CurrentCulture);
        }
    }
}
