/*
 * Names the two depositories, CDSL and NSDL, as string constants.
 */
namespace FT.Constant
{
    public class Constants
    {
        public const string C_S_CDSL = "CDSL";
        public const string C_S_NSDL = "NSDL";
    }
}
