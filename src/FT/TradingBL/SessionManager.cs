/*
 * Gives the session's LoggedinUser entry as a User, or null when there is no request, no session
 * or no User there.
 */
using System.Web;

namespace FT.TradingBL
{
    public class SessionManager
    {
        public static User GetLoggedinUser
        {
            get
            {
                if (HttpContext.Current == null || HttpContext.Current.Session == null)
                {
                    return null;
                }
                return HttpContext.Current.Session["LoggedinUser"] as User;
            }
        }
    }
}
