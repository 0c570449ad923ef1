/*
 * Holds a user's two connection strings, OMConString and OFConString.
 */
namespace FT.TradingBL
{
    public class UserInfo
    {
        public string OMConString { get; set; }

        public string OFConString { get; set; }
    }
}
