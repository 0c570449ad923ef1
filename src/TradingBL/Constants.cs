/*
 * Three string constants: ListAll, CompassDM and DataSet.
 */
namespace TradingBL
{
    public static class Constants
    {
        public const string ListAll = "ListAll";
        public const string COMPASS_DM = "CompassDM";
        public const string DataSet = "DataSet";
    }
}
