/*
 * Page base class that gives its pages the JSFolder appSetting; a missing key gives null.
 */
using System;
using System.Configuration;

namespace FT
{
    public class BasePageUI : System.Web.UI.Page
    {
        public static string JSFolder
        {
            get { return Convert.ToString(ConfigurationManager.AppSettings["JSFolder"]); }
        }
    }
}
