/*
 * Order section of an NSDL pledge: order number, exchange, segment, security count and a JSON
 * security list.
 */
using Newtonsoft.Json.Linq;

namespace FT.PGBL.PledgeProcess
{
    public class NSDLOrderRequest
    {
        public string brokerOrderNo { get; set; }

        public string exchangeCd { get; set; }

        public string segment { get; set; }

        public int numOfSecurities { get; set; }

        public JArray secDtls { get; set; }
    }
}
