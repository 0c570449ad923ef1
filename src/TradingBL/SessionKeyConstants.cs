/*
 * Holds the session key text ClientCode as a constant.
 */
namespace TradingBL
{
    public static class SessionKeyConstants
    {
        public const string ClientCode = "ClientCode";
    }
}
