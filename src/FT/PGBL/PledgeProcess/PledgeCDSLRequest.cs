/*
 * Fields of a CDSL pledge request, in lowercase as they appear in its JSON. All are strings except
 * isindtls, a JSON array whose entries carry isinCode and tradeQty in the tests.
 */
using Newtonsoft.Json.Linq;

namespace FT.PGBL.PledgeProcess
{
    public class PledgeCDSLRequest
    {
        public string pledgeidentifier { get; set; }

        public string reqtime { get; set; }

        public string pledgorboid { get; set; }

        public string pledgeeboid { get; set; }

        public string executiondate { get; set; }

        public string expirydate { get; set; }

        public string uccid { get; set; }

        public string exid { get; set; }

        public string entityidentifier { get; set; }

        public string tmid { get; set; }

        public string remarks { get; set; }

        public string returnurl { get; set; }

        public JArray isindtls { get; set; }
    }
}
