/*
 * Shows text as a browser alert through a page startup script; handlers that are not pages show
 * nothing.
 */
using System.Web;
using System.Web.UI;

namespace TradingBL
{
    public static class SymphonyMessage
    {
        public static void SetMessage(SymphonyMessageTypes type, string text)
        {
            Page page = HttpContext.Current.Handler as Page;
            if (page != null)
            {
                // The key is fixed, so later calls in the same response are ignored.
                page.ClientScript.RegisterStartupScript(typeof(SymphonyMessage), "SymphonyMessage", "alert(" + HttpUtility.JavaScriptStringEncode(text, true) + ");", true);
            }
        }
    }
}
