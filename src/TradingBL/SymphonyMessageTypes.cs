/*
 * Two message kinds, Warning and Error, passed to SymphonyMessage.SetMessage.
 */
namespace TradingBL
{
    public enum SymphonyMessageTypes
    {
        Warning,
        Error
    }
}
