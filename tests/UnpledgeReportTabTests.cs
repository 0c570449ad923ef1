/*
 * Exercises the UnPledge and Report tabs of the pledge request page for user UTU1. Before each
 * test it writes the user row, pledge settings, a CDSL demat account, three holdings and one
 * in-progress unpledge of 7 Reliance shares from yesterday, and it removes them all after. Each
 * test loads the page through PledgeUrl and clicks a tab button in a form postback. It then checks
 * row texts, input names and values in the HTML, and sometimes queries the request tables
 * directly. Only requests created today reach the Report tab, while yesterday's pending unpledge
 * still lowers the quantity Reliance can release.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;

namespace PledgeSite.Tests
{
    /// <summary>The UnPledge and Report tabs of PledgeRequest.aspx, for an own user UTU1 (code UTC1, CDSL) whose
    /// holdings are HDFC BANK (12 pledged), INFOSYS (none pledged) and RELIANCE (30 pledged, 7 being unpledged since yesterday).</summary>
    public class UnpledgeReportTabTests : IDisposable
    {
        private const string User = "UTU1", Code = "UTC1", Reliance = "INE002A01018", Hdfc = "INE040A01034";

        public UnpledgeReportTabTests()
        {
            // Clears leftovers first, so a run that stopped midway cannot make the inserts collide
            // or add rows.
            Dispose();
            SiteClient.Scalar("INSERT INTO WAUser VALUES (@p0, 'G1', @p1, 'OdinOM', 'OdinFeed'); " +
                "INSERT INTO OdinPledgeSetting (sUserCode, PledgeQty, DPPriority, PledgeColPrice, UnpledgeHolding) VALUES (@p1, 0, 0, 0, 1); " +
                "INSERT INTO OdinDematAccount (sUserCode, nPriority, sDepository, sDPId, nBeneficiaryAccountNumber) VALUES (@p1, 1, 'CDSL', '12081600', 12345679); " +
                "INSERT INTO OdinHolding (sUserCode, sISIN, sScripName, nAvailableQuantity, nPledgedQuantity, nHairCutPercentage, nPOOLHairCutPercentage, " +
                "nCollateralPrice, nPoolQuantity, nDPQuantity, nClosingPrice) VALUES (@p1, @p2, 'RELIANCE INDUSTRIES LTD', 100, 30, 1500, 2000, 245050, 0, 100, 2440), " +
                "(@p1, @p3, 'HDFC BANK LTD', 40, 12, 1000, 1250, 0, 0, 40, 1598), (@p1, 'INE009A01021', 'INFOSYS LTD', 50, 0, 1250, 1500, 0, 0, 50, 1502.30)",
                User, Code, Reliance, Hdfc);
            // Minus 20 hours is yesterday at 04:00, which keeps it off today's report while its -7
            // still counts against Reliance's 30 pledged.
            SiteClient.AddRequest(User, Code, "InProgress", -20, Reliance, -7);
        }

        public void Dispose()
        {
            SiteClient.RemoveRequests(User);
            SiteClient.Scalar("DELETE FROM WAUser WHERE sUserId = @p0; DELETE FROM OdinPledgeSetting WHERE sUserCode = @p1; " +
                "DELETE FROM OdinDematAccount WHERE sUserCode = @p1; DELETE FROM OdinHolding WHERE sUserCode = @p1", User, Code);
        }

        /// <summary>
        /// Identity comes from the query string on the GET; the tab then opens through a postback
        /// that clicks its button.
        /// </summary>
        private static SiteClient Open(string tab, string product = "AERO")
        {
            var site = new SiteClient();
            site.Get(SiteClient.PledgeUrl(User, Code, product));
            site.PostBack(click: tab);
            return site;
        }

        [Fact]
        public void UnpledgeTabListsPledgedHoldingsWithReleasableQuantityAndSearches()
        {
            var site = Open("btnUnpledgeView");
            // INFOSYS has nothing pledged, so it is left out of the list.
            Assert.Equal(new[] { "HDFC BANK LTD", "RELIANCE INDUSTRIES LTD" }, site.Texts("sScripName"));
            // Reliance shows 30 pledged minus the 7 pending unpledge, which is 23; HDFC shows its
            // full 12.
            Assert.Equal(new[] { "12", "23" }, site.Texts("lblAvailableQty"));

            // The lowercase term still finds the uppercase name.
            site.PostBack(new Dictionary<string, string> { { "txtSearch1", "reliance" } }, click: "btnSearch1");
            Assert.Equal(new[] { "RELIANCE INDUSTRIES LTD" }, site.Texts("sScripName"));
        }

        [Fact]
        public void UnpledgeStoresNegativeQuantitiesAndShowsReferencesAndReducedQuantities()
        {
            var site = Open("btnUnpledgeView");
            // Row inputs come back in row order, so index 0 is HDFC and index 1 is Reliance.
            var ticks = site.RowInputs("rptUnpledge", "cbScrip");
            var boxes = site.RowInputs("rptUnpledge", "ipUnpledgeQty");
            // Waits just over a second so the submission falls in a later clock second than the
            // page load.
            Thread.Sleep(1100);
            site.PostBack(new Dictionary<string, string> { { ticks[0], "on" }, { boxes[0], "4" }, { ticks[1], "on" }, { boxes[1], "3" } }, click: "btnUnpledge");

            // Restricting to today's rows leaves out yesterday's -7 request.
            const string today = " FROM WAPledgeRequestScrip s JOIN WAPledgeRequest r ON r.nRequestId = s.nRequestId WHERE r.sUserId = @p0 AND r.dCreatedOn >= CURDATE()";
            // Both releases are stored as negative quantities, ordered by reference number.
            Assert.Equal(Hdfc + " -4," + Reliance + " -3", SiteClient.Scalar("SELECT GROUP_CONCAT(s.sISIN, ' ', s.nQuantity ORDER BY s.nRefNum)" + today, User));
            Assert.Equal("Unpledge request submitted with reference number " + SiteClient.Scalar("SELECT GROUP_CONCAT(s.nRefNum ORDER BY s.nRefNum SEPARATOR ', ')" + today, User),
                site.Text("lblUnpledgeResp"));
            // After submission every tick is cleared and every quantity box is empty.
            Assert.All(site.Tags("cbScrip"), tag => Assert.DoesNotContain("checked", tag));
            Assert.All(boxes, box => Assert.True(string.IsNullOrEmpty(site.InputValue(box))));
            // HDFC 12-4 gives 8 and Reliance 23-3 gives 20, so a submitted unpledge lowers what
            // can be released at once.
            Assert.Equal(new[] { "8", "20" }, site.Texts("lblAvailableQty"));
        }

        [Fact]
        public void ReportTabShowsTodaysRequestsWithTypeQuantityAndChip()
        {
            // Created today at 02:00 and 01:00, so Reliance is listed first.
            SiteClient.AddRequest(User, Code, "Success", 2, Reliance, 5);
            SiteClient.AddRequest(User, Code, "Failed", 1, Hdfc, -2);
            var site = Open("btnPledgeReport");
            // Only the first class token carries the chip colour.
            var chips = site.Tags("lbl_Statuss").Select(tag => SiteClient.Attr(tag, "class").Split(' ')[0]);
            Assert.Equal(new[] { Reliance, Hdfc }, site.Texts("lblISIN"));
            // A positive quantity reads as Pledge and a negative one as UnPledge, shown as 2
            // rather than -2.
            Assert.Equal(new[] { "Pledge", "UnPledge" }, site.Texts("lblRequestType"));
            Assert.Equal(new[] { "5", "2" }, site.Texts("lblQty"));
            Assert.Equal(new[] { "SUCCESS", "FAILED" }, site.Texts("lbl_Statuss"));
            Assert.Equal(new[] { "positive-chip", "negative-chip" }, chips);
            // With rows present, the no-data element is not rendered at all.
            Assert.Null(site.Text("div_nodata"));
        }

        [Fact]
        public void ReportTabOfWave2ShowsCards()
        {
            SiteClient.AddRequest(User, Code, "Success", 2, Reliance, 5);
            SiteClient.AddRequest(User, Code, "Failed", 1, Hdfc, -2);
            // The WAVE2 product renders the same rows as cards, with the quantity prefixed.
            var site = Open("btnPledgeReport", "WAVE2");
            Assert.Equal(2, site.Html.Split(new[] { "class=\"report-card\"" }, StringSplitOptions.None).Length - 1);
            Assert.DoesNotContain("report-row", site.Html);
            Assert.Equal(new[] { "Pledge", "UnPledge" }, site.Texts("lblRequestType"));
            Assert.Equal(new[] { "Qty: 5", "Qty: 2" }, site.Texts("lblQty"));
        }

        [Fact]
        public void ReportTabWithoutRequestsTodayShowsNoRecords()
        {
            var site = Open("btnPledgeReport");
            // Only yesterday's request exists, so today's report is empty.
            Assert.Equal("No Records Found", site.Text("div_nodata"));
            Assert.Empty(site.Texts("lbl_Statuss"));
        }
    }
}
