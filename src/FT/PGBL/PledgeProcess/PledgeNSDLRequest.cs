/*
 * Pairs the order section of an NSDL request with its pledge section.
 */
namespace FT.PGBL.PledgeProcess
{
    public class PledgeNSDLRequest
    {
        public NSDLOrderRequest orderDtls { get; set; }

        public NSDLPledgeRequest pledgeDtls { get; set; }
    }
}
