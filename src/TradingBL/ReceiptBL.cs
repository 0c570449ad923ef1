/*
 * Declares the class ReceiptBL, which has no members.
 */
namespace TradingBL
{
    public class ReceiptBL
    {
    }
}
