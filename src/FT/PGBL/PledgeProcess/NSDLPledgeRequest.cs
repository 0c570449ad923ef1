/*
 * Pledge section of an NSDL request with pledgor and pledgee DP and client ids, pledgorUCC, tmId,
 * cmId and execDt; only pledgorClientId is an int.
 */
namespace FT.PGBL.PledgeProcess
{
    public class NSDLPledgeRequest
    {
        public string pledgorDpId { get; set; }

        public int pledgorClientId { get; set; }

        public string pledgeeDpId { get; set; }

        public string pledgeeClientId { get; set; }

        public string pledgorUCC { get; set; }

        public string tmId { get; set; }

        public string cmId { get; set; }

        public string execDt { get; set; }
    }
}
