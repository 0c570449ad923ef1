/*
 * Declares the class Report, which has no members.
 */
namespace TradingBL
{
    public class Report
    {
    }
}
