/*
 * End-to-end xUnit tests of the pledge page's Pledge tab, run through SiteClient against the site
 * and its database. Every test gets PTU1 and PTU2 freshly seeded with holdings, settings and feed
 * prices, and Dispose removes them again. Tests on users U1001 and U2002 delete only the requests
 * they create. Helpers find a scrip's repeater row by its hidden ISIN, read its cells, post
 * changes and parse the depository form the page writes after a pledge.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using FT.GenericBL;
using Newtonsoft.Json.Linq;
using Xunit;

namespace PledgeSite.Tests
{
    /// <summary>The pledge page's Pledge tab. PTU1 (CDSL) and PTU2 (NSDL) are this class's own users.</summary>
    public class PledgeTabTests : IDisposable
    {
        /// <summary>
        /// The first DELETE reaches scrips through their requests' sUserId, so it must run before
        /// the requests go. The other tables are cleared by the seeded user codes, and FeedLTP by
        /// the PTIN prefix that all seeded ISINs share.
        /// </summary>
        private const string Cleanup = @"
            DELETE s FROM WAPledgeRequestScrip s JOIN WAPledgeRequest r ON r.nRequestId = s.nRequestId WHERE r.sUserId IN ('PTU1', 'PTU2');
            DELETE FROM WAPledgeRequest WHERE sUserId IN ('PTU1', 'PTU2');
            DELETE FROM WAUser WHERE sUserId IN ('PTU1', 'PTU2');
            DELETE FROM OdinPledgeSetting WHERE sUserCode IN ('PTC1', 'PTC2');
            DELETE FROM OdinDematAccount WHERE sUserCode IN ('PTC1', 'PTC2');
            DELETE FROM OdinHolding WHERE sUserCode IN ('PTC1', 'PTC2');
            DELETE FROM FeedLTP WHERE sISINCode LIKE 'PTIN%';";

        // Haircuts and collateral prices in hundredths: ALPHA 10 % (pool 20 %) at 500.00, EPSILON 10 % (pool 20 %) at 100.00.
        private const string Fixture = Cleanup + @"
            INSERT INTO WAUser VALUES ('PTU1', 'G1', 'PTC1', 'OdinOM', 'OdinFeed'), ('PTU2', 'G1', 'PTC2', 'OdinOM', 'OdinFeed');
            INSERT INTO OdinPledgeSetting VALUES ('PTC1', 0, 0, 0, 0), ('PTC2', 0, 0, 0, 0);
            INSERT INTO OdinDematAccount VALUES ('PTC1', 1, 'CDSL', '12081600', 33000001), ('PTC2', 1, 'NSDL', 'IN300126', 33000002);
            INSERT INTO OdinHolding (sUserCode, sISIN, sScripName, nAvailableQuantity, nPledgedQuantity, nHairCutPercentage,
                nPOOLHairCutPercentage, nCollateralPrice, nPoolQuantity, nDPQuantity, nClosingPrice) VALUES
                ('PTC1', 'PTIN00000001', 'PT ALPHA', 80, 10, 1000, 2000, 50000, 30, 60, 480),
                ('PTC1', 'PTIN00000002', 'PT BETA', 40, 0, 2500, 3000, 0, 10, 30, 195),
                ('PTC1', 'PTIN00000003', 'PT GAMMA', 20, 0, 1000, 1000, 0, 0, 20, 0),
                ('PTC1', 'PTIN00000004', 'PT DELTA', 10, 0, 5000, 5000, 0, 0, 10, 80),
                ('PTC1', 'PTIN00000005', 'PT EPSILON', 50, 30, 1000, 2000, 10000, 25, 20, 100),
                ('PTC2', 'PTIN00000002', 'PT BETA', 40, 0, 2500, 3000, 0, 10, 30, 195);
            INSERT INTO FeedLTP VALUES ('PTIN00000001', 510, 505), ('PTIN00000002', 200, 198), ('PTIN00000003', 0, 101),
                ('PTIN00000004', 0, 0), ('PTIN00000005', 100, 99);";

        private const string Alpha = "PTIN00000001", Beta = "PTIN00000002", Gamma = "PTIN00000003", Delta = "PTIN00000004", Epsilon = "PTIN00000005";
        /// <summary>
        /// ISINs expected among the holdings of U1001 and U2002, users this class does not seed.
        /// </summary>
        private const string Reliance = "INE002A01018", Hdfc = "INE040A01034", Itc = "INE154A01025";
        /// <summary>
        /// The placeholders are product, user id, dealer code and theme; AERO, PTU1, PTC1, D gives
        /// Product=AERO&amp;UserId=PTU1&amp;…&amp;DealerCode=PTC1&amp;…&amp;theme=D.
        /// </summary>
        private const string UserParams = "Product={0}&UserId={1}&GroupId=G1&ManagerIP=127.0.0.1&DealerCode={2}&GroupCode=G1&SessionId=S1&theme={3}";

        /// <summary>
        /// xUnit builds a new instance for each test, so the fixture is reseeded before each one;
        /// it starts with Cleanup so rows left by an aborted run don't clash with the inserts.
        /// </summary>
        public PledgeTabTests() => SiteClient.Scalar(Fixture);

        public void Dispose() => SiteClient.Scalar(Cleanup);

        [Fact]
        public void OpeningWithPlainParametersShowsHoldingsStylesDisclaimerAndUnpledgeTab()
        {
            // U1001 should open with light Aero styling and an Unpledge tab. The HDFC margin check
            // fixes a price of 1600 and a 10 % haircut, so 30 free shares must show 43200.
            var site = Open("U1001", "C1001");
            Assert.Equal(new[] { "HDFC BANK LTD", "INFOSYS LTD", "MAHINDRA & MAHINDRA LTD", "RELIANCE INDUSTRIES LTD" }, site.Texts("sScripName"));
            Assert.Equal("40", Cell(site, Hdfc, "lblTotalQty"));
            int free = int.Parse(Cell(site, Hdfc, "lblFreeQty"));
            Assert.Equal(40, free + int.Parse(Cell(site, Hdfc, "lblPledgedQty")));
            Assert.Equal(free * 1600m * 90 / 100, decimal.Parse(Cell(site, Hdfc, "lblCollateralMargin")));
            Assert.Equal(new[] { "CSS/styles_pledge.css", "CSS/style_light_aero_vars.css" }, Styles(site));
            Assert.Equal("Pledged Qty includes both total pledge quantity and quantity in process for the day.", site.Text("lblDisclaimer"));
            Assert.Equal("Read More", site.Text("pledgeDisclaimerPage"));
            Assert.Equal("PledgeDisclaimer.html", SiteClient.Attr(Regex.Match(site.Html, "<a id=\"pledgeDisclaimerPage\"[^>]*>").Value, "href"));
            Assert.Contains("name=\"btnUnpledgeView\"", site.Html);
        }

        [Fact]
        public void SearchShowsOnlyMatchingScripsAndAnEmptyBoxShowsAllAgain()
        {
            var site = Open("U1001", "C1001");
            var all = site.Texts("sScripName");
            // "bank" matches the upper-case name, so the search ignores case; the empty search
            // must restore the full list captured first.
            site.PostBack(new Dictionary<string, string> { ["txtSearch"] = "bank" }, click: "btnSearch");
            Assert.Equal(new[] { "HDFC BANK LTD" }, site.Texts("sScripName"));
            site.PostBack(new Dictionary<string, string> { ["txtSearch"] = "" }, click: "btnSearch");
            Assert.Equal(all, site.Texts("sScripName"));
        }

        [Fact]
        public void ChangingATickedRowsQuantityRecomputesItsMargin()
        {
            var site = Open("U1001", "C1001");
            string row = Row(site, Hdfc);
            // The row prefix plus DPStock2 is the tick box, and posting the quantity box as event
            // target triggers the recompute: 7 × 1600 × 90 % = 10080.
            site.PostBack(new Dictionary<string, string> { [row + "DPStock2"] = "on", [row + "nPledgedReqQuantity"] = "7" }, eventTarget: row + "nPledgedReqQuantity");
            Assert.Equal(7 * 1600m * 90 / 100, decimal.Parse(Cell(site, Hdfc, "lblCollateralMargin")));
        }

        [Fact]
        public void CdslPledgeStoresTheRequestPostsItToTheDepositoryAndRaisesThePledgedQuantity()
        {
            var site = Open("U1001", "C1001");
            int pledged = int.Parse(Cell(site, Reliance, "lblPledgedQty"));
            // This is the highest request id now, so every request stored during this test has a
            // larger one.
            long last = LastRequestId();
            try
            {
                Pledge(site, (Reliance, 2));
                var form = DepositoryForm(site);
                Assert.Equal("/PledgeGateway.aspx", form["@action"]);
                Assert.Equal("81600", form["dpid"]);
                Assert.Equal("1.0", form["version"]);
                Assert.NotEmpty(form["pledgedtls"]);
                // The form's reqid must be the sTxnRefNo of a request newer than last, stored with
                // status InProgress.
                Assert.Equal("U1001|CDSL|InProgress", Scalar("SELECT CONCAT_WS('|', sUserId, sDepository, sStatus) FROM WAPledgeRequest WHERE nRequestId > @p0 AND sTxnRefNo = @p1", last, form["reqid"]));
                Assert.Equal(Reliance + "|2", StoredScrips("U1001", last));
                // Reopening the page must show Reliance's pledged quantity up by the 2 just
                // requested.
                Open("U1001", "C1001", site);
                Assert.Equal(pledged + 2, int.Parse(Cell(site, Reliance, "lblPledgedQty")));
            }
            finally
            {
                // This sits in finally so a failed assertion still removes the request; otherwise
                // the next run would start from a higher pledged quantity.
                DeleteRequest("U1001", last, Reliance, 2);
            }
        }

        [Fact]
        public void NsdlPledgeStoresTheRequestAndPostsTheSignedOrder()
        {
            var site = Open("U2002", "C2002");
            long last = LastRequestId();
            try
            {
                Pledge(site, (Itc, 3));
                var form = DepositoryForm(site);
                Assert.Equal("/PledgeGateway.aspx", form["@action"]);
                Assert.Equal("MPI|LOCALBROKER|IN300999|WEB", string.Join("|", form["transactionType"], form["requestor"], form["requestorId"], form["channel"]));
                // The order JSON has the orderDtls.secDtls shape of PledgeNSDLRequest, and Single
                // fails unless exactly one security was sent.
                var security = JObject.Parse(form["orderReqDtls"])["orderDtls"]["secDtls"].Single();
                Assert.Equal(Itc + "|3", security["securityISIN"] + "|" + security["qtyOfSecurities"]);
                Assert.NotEmpty(form["requestTime"]);
                Assert.NotEmpty(form["digiSign"]);
                // NSDL carries the stored sTxnRefNo in requestReference where CDSL uses reqid.
                Assert.Equal("U2002|NSDL|InProgress", Scalar("SELECT CONCAT_WS('|', sUserId, sDepository, sStatus) FROM WAPledgeRequest WHERE nRequestId > @p0 AND sTxnRefNo = @p1", last, form["requestReference"]));
                Assert.Equal(Itc + "|3", StoredScrips("U2002", last));
            }
            finally
            {
                DeleteRequest("U2002", last, Itc, 3);
            }
        }

        [Fact]
        public void UnderPledgeQty0TheMarginUsesTheCollateralPriceElseTheLtpElseTheClose()
        {
            var site = OpenWithPledgeSettings(0, 0, 0);
            // The free quantity is 80 available − 10 pledged = 70, and 70 × 500.00 collateral
            // price × 90 % = 31500.
            Assert.Equal("31500.00", Cell(site, Alpha, "lblCollateralMargin"));
            // Beta has no collateral price, so its FeedLTP price 200 is used: 40 × 200 × 75 % =
            // 6000.
            Assert.Equal("6000.00", Cell(site, Beta, "lblCollateralMargin"));
            // Gamma's first FeedLTP price is 0, so its 101 is used: 20 × 101 × 90 % = 1818.
            Assert.Equal("1818.00", Cell(site, Gamma, "lblCollateralMargin"));
            // Both feed prices are 0, so Delta falls back to its holding close of 80: 10 × 80 × 50
            // % = 400.
            Assert.Equal("400.00", Cell(site, Delta, "lblCollateralMargin"));
            Assert.DoesNotContain("name=\"btnUnpledgeView\"", site.Html);
        }

        [Fact]
        public void UnderPledgeQty1TheMarginUsesThePoolHaircut()
        {
            var site = OpenWithPledgeSettings(1, 0, 0);
            // The 20 % pool haircut replaces the 10 % one: 70 × 500 × 80 % = 28000, and Beta gives
            // 40 × 200 × 70 % = 5600.
            Assert.Equal("28000.00", Cell(site, Alpha, "lblCollateralMargin"));
            Assert.Equal("5600.00", Cell(site, Beta, "lblCollateralMargin"));
        }

        [Fact]
        public void UnderPledgeQty2WithDpPriority0TheDpQuantityGoesFirst()
        {
            var site = OpenWithPledgeSettings(2, 0, 0);
            // Alpha's 70 free shares split into its 60 DP shares at 10 % and 10 pool shares at 20
            // %: 27000 + 4000 = 31000. Beta gives 30 × 200 × 75 % + 10 × 200 × 70 % = 4500 + 1400
            // = 5900.
            Assert.Equal("31000.00", Cell(site, Alpha, "lblCollateralMargin"));
            Assert.Equal("5900.00", Cell(site, Beta, "lblCollateralMargin"));
            Assert.Equal("1600.00", Cell(site, Epsilon, "lblCollateralMargin"));
        }

        [Fact]
        public void UnderPledgeQty2WithDpPriority1ThePoolQuantityGoesFirst()
        {
            var site = OpenWithPledgeSettings(2, 1, 0);
            // Pool first: Alpha's 30 pool shares at 20 % and the other 40 at 10 % give 12000 +
            // 18000 = 30000.
            Assert.Equal("30000.00", Cell(site, Alpha, "lblCollateralMargin"));
            Assert.Equal("1800.00", Cell(site, Epsilon, "lblCollateralMargin"));
        }

        [Fact]
        public void UnderPledgeColPrice1TheMarginUsesTheClosingPriceElseTheLtp()
        {
            var site = OpenWithPledgeSettings(0, 0, 1);
            // Beta now uses its holding close of 195 instead of 200: 40 × 195 × 75 % = 5850.
            Assert.Equal("5850.00", Cell(site, Beta, "lblCollateralMargin"));
            Assert.Equal("1818.00", Cell(site, Gamma, "lblCollateralMargin"));
        }

        [Fact]
        public void Type1EnctBase64ParametersOpenTheUsersPage()
        {
            var site = new SiteClient();
            string plain = string.Format(UserParams, "WAVE", "PTU1", "PTC1", "D");
            // With type=1 the query is plain Base64 of ASCII, URL-escaped because Base64 may
            // contain +, / and =.
            site.Get("PledgeRequest.aspx?type=1&enct=" + Uri.EscapeDataString(Convert.ToBase64String(Encoding.ASCII.GetBytes(plain))));
            Assert.Equal("PT ALPHA", Cell(site, Alpha, "sScripName"));
            Assert.Equal(new[] { "CSS/styles_pledge.css", "CSS/style_dark_wave_vars.css" }, Styles(site));
        }

        [Fact]
        public void Type2EnctTripleDesParametersOpenTheUsersPage()
        {
            var site = new SiteClient();
            string plain = string.Format(UserParams, "WAVE2", "PTU1", "PTC1", "L");
            // With type=2 the query is Triple DES under the WAVE_API_KEY setting, which
            // CommonMethods.DecryptTDES reverses.
            site.Get("PledgeRequest.aspx?type=2&enct=" + Uri.EscapeDataString(EncryptTDES(plain, Setting("WAVE_API_KEY"))));
            Assert.Equal("PT ALPHA", Cell(site, Alpha, "sScripName"));
            // WAVE2 swaps both stylesheets for the Wave 2.0 pair, light for theme L.
            Assert.Equal(new[] { "CSS/styles_pledge_wave_2_0.css", "CSS/wave2_styles_pledge_light.css" }, Styles(site));
        }

        [Fact]
        public void ParametersPostedAsAFormOpenTheUsersPage()
        {
            var site = new SiteClient();
            // Posts the same fields as a form; splitting on & and = works only because no value
            // contains either.
            site.Post("PledgeRequest.aspx", string.Format(UserParams, "AERO", "PTU1", "PTC1", "D").Split('&')
                .Select(p => new KeyValuePair<string, string>(p.Split('=')[0], p.Split('=')[1])));
            Assert.Equal("PT ALPHA", Cell(site, Alpha, "sScripName"));
            Assert.Equal(new[] { "CSS/styles_pledge.css", "CSS/style_dark_aero_vars.css" }, Styles(site));
        }

        [Fact]
        public void CdslPledgedtlsDecryptsToTheTickedIsinsAndQuantities()
        {
            var site = OpenWithPledgeSettings(0, 0, 0);
            Pledge(site, (Alpha, 4), (Gamma, 9));
            // The configured CDSL key is itself stored AES-encrypted, so it is first decrypted
            // with a fixed phrase and then used to open pledgedtls.
            string key = ConfigManager.AESEncodeDecode(Setting("PLEDGE_CDSL_ENCDECR_KEY"), 'D', "<CONFIG_DECRYPTION_KEY>");
            var request = JObject.Parse(ConfigManager.AESEncodeDecode(DepositoryForm(site)["pledgedtls"], 'D', key));
            Assert.Equal("PTU1", (string)request["uccid"]);
            // uccid carries the user id, and isindtls lists Alpha and then Gamma with their
            // entered quantities.
            Assert.Equal(new[] { Alpha + ":4", Gamma + ":9" }, request["isindtls"].Select(i => (string)i["isinCode"] + ":" + (string)i["tradeQty"]));
        }

        [Fact]
        public void NsdlDigiSignVerifiesAgainstTheCertificate()
        {
            var site = Open("PTU2", "PTC2");
            Pledge(site, (Beta, 5));
            var f = DepositoryForm(site);
            // Rebuilds the signed text from the form action and the fields as an unencoded query
            // in this exact order; any change of order or encoding breaks verification.
            string data = f["@action"] + "?transactionType=" + f["transactionType"] + "&requestor=" + f["requestor"] + "&requestorId=" + f["requestorId"]
                + "&requestReference=" + f["requestReference"] + "&channel=" + f["channel"] + "&orderReqDtls=" + f["orderReqDtls"] + "&requestTime=" + f["requestTime"];
            // The public certificate is enough to verify, with the same SHA-256 and PKCS#1
            // settings that GenericMethods.DigitalSign uses.
            using (var cert = new X509Certificate2(SitePath("App_Data/pledge-sign.crt")))
            using (RSA rsa = cert.GetRSAPublicKey())
            {
                Assert.True(rsa.VerifyData(Encoding.UTF8.GetBytes(data), Convert.FromBase64String(f["digiSign"]), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
            }
        }

        [Fact]
        public void RefreshingThePledgeResultStoresNothingTwice()
        {
            var site = OpenWithPledgeSettings(0, 0, 0);
            Pledge(site, (Beta, 6));
            Assert.Equal("1|1", Scalar("SELECT CONCAT(COUNT(DISTINCT r.nRequestId), '|', COUNT(*)) FROM WAPledgeRequest r JOIN WAPledgeRequestScrip s ON s.nRequestId = r.nRequestId WHERE r.sUserId = 'PTU1'"));
            // Resending the same post must produce neither a second depository form nor a second
            // stored request.
            site.Repost();
            Assert.DoesNotContain("frmDepository", site.Html);
            Assert.Equal("1|1", Scalar("SELECT CONCAT(COUNT(DISTINCT r.nRequestId), '|', COUNT(*)) FROM WAPledgeRequest r JOIN WAPledgeRequestScrip s ON s.nRequestId = r.nRequestId WHERE r.sUserId = 'PTU1'"));
        }

        private static SiteClient Open(string userId, string userCode, SiteClient site = null)
        {
            site = site ?? new SiteClient();
            site.Get(SiteClient.PledgeUrl(userId, userCode));
            return site;
        }

        private static SiteClient OpenWithPledgeSettings(int pledgeQty, int dpPriority, int colPrice)
        {
            // Only PTC1's setting changes, and Cleanup deletes the row, so the next test gets the
            // fixture's zeros again.
            SiteClient.Scalar("UPDATE OdinPledgeSetting SET PledgeQty = @p0, DPPriority = @p1, PledgeColPrice = @p2 WHERE sUserCode = 'PTC1'", pledgeQty, dpPriority, colPrice);
            return Open("PTU1", "PTC1");
        }

        /// <summary>Ticks the rows, enters their quantities and clicks Pledge, a second after the page was opened as a person would.</summary>
        private static void Pledge(SiteClient site, params (string Isin, int Qty)[] rows)
        {
            var changes = new Dictionary<string, string>();
            foreach (var (isin, qty) in rows)
            {
                changes[Row(site, isin) + "DPStock2"] = "on";
                changes[Row(site, isin) + "nPledgedReqQuantity"] = qty.ToString();
            }
            Thread.Sleep(1100);
            site.PostBack(changes, click: "btnPledge");
        }

        private static string Row(SiteClient site, string isin)
        {
            // Takes the repeater prefix, such as rptPledge$ctl02$, from the name of the row's
            // hidden ISIN field.
            var m = Regex.Match(site.Html, "name=\"(rptPledge\\$ctl\\d+\\$)hdnISIN\" value=\"" + isin + "\"");
            Assert.True(m.Success, "no row for " + isin);
            return m.Groups[1].Value;
        }

        /// <summary>
        /// Client ids use _ where names use $, so rptPledge$ctl02$ plus lblFreeQty becomes
        /// rptPledge_ctl02_lblFreeQty.
        /// </summary>
        private static string Cell(SiteClient site, string isin, string id) => site.Text(Row(site, isin).Replace('$', '_') + id);

        private static string[] Styles(SiteClient site) =>
            new[] { "cssPerProduct", "stylePerProduct" }.Select(id => SiteClient.Attr(Regex.Match(site.Html, "<link id=\"" + id + "\"[^>]*>").Value, "href")).ToArray();

        /// <summary>The fields of the form the page writes for the depository, and its action under "@action".</summary>
        private static Dictionary<string, string> DepositoryForm(SiteClient site)
        {
            // The regex needs id="frmDepository" right after "<form" and takes everything up to
            // the first </form>.
            var form = Regex.Match(site.Html, "<form id=\"frmDepository\"[^>]*>(.*?)</form>", RegexOptions.Singleline);
            Assert.True(form.Success, "no depository form");
            var fields = Regex.Matches(form.Groups[1].Value, "<input[^>]*>").Cast<Match>()
                .ToDictionary(m => SiteClient.Attr(m.Value, "name"), m => SiteClient.Attr(m.Value, "value"));
            fields["@action"] = SiteClient.Attr(Regex.Match(form.Value, "<form[^>]*>").Value, "action");
            return fields;
        }

        private static string Scalar(string sql, params object[] values) => Convert.ToString(SiteClient.Scalar(sql, values));

        /// <summary>
        /// IFNULL turns an empty table into 0, so every later request id is above it.
        /// </summary>
        private static long LastRequestId() => Convert.ToInt64(SiteClient.Scalar("SELECT IFNULL(MAX(nRequestId), 0) FROM WAPledgeRequest"));

        /// <summary>
        /// Counts only nonzero quantities, ordered by nRefNum: one Reliance scrip of 2 reads
        /// "INE002A01018|2", and several are comma-joined by GROUP_CONCAT.
        /// </summary>
        private static string StoredScrips(string userId, long after) =>
            Scalar("SELECT GROUP_CONCAT(s.sISIN, '|', s.nQuantity ORDER BY s.nRefNum) FROM WAPledgeRequest r JOIN WAPledgeRequestScrip s ON s.nRequestId = r.nRequestId WHERE r.nRequestId > @p0 AND r.sUserId = @p1 AND s.nQuantity > 0", after, userId);

        /// <summary>Deletes this test's own request of a seeded user (the one for this ISIN and quantity), so the seed stays as it was.</summary>
        private static void DeleteRequest(string userId, long after, string isin, int qty)
        {
            // Takes the newest matching request after the mark, so requests with other scrips or
            // quantities are left alone.
            object id = SiteClient.Scalar("SELECT MAX(r.nRequestId) FROM WAPledgeRequest r JOIN WAPledgeRequestScrip s ON s.nRequestId = r.nRequestId "
                + "WHERE r.nRequestId > @p0 AND r.sUserId = @p1 AND s.sISIN = @p2 AND s.nQuantity = @p3", after, userId, isin, qty);
            SiteClient.Scalar("DELETE FROM WAPledgeRequestScrip WHERE nRequestId = @p0; DELETE FROM WAPledgeRequest WHERE nRequestId = @p0", id);
        }

        /// <summary>
        /// Mirrors CommonMethods.DecryptTDES (MD5 of the key, ECB, PKCS7, Base64) so the page can
        /// decrypt what the test sends.
        /// </summary>
        private static string EncryptTDES(string plain, string key)
        {
            using (var tdes = TripleDES.Create())
            using (var md5 = MD5.Create())
            {
                tdes.Key = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
                tdes.Mode = CipherMode.ECB;
                tdes.Padding = PaddingMode.PKCS7;
                byte[] bytes = Encoding.UTF8.GetBytes(plain);
                return Convert.ToBase64String(tdes.CreateEncryptor().TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        /// <summary>
        /// Reads the appSettings value straight from src/web.config; First throws
        /// InvalidOperationException when the key is absent.
        /// </summary>
        private static string Setting(string key) =>
            XDocument.Load(SitePath("web.config")).Descendants("add").First(a => (string)a.Attribute("key") == key).Attribute("value").Value;

        /// <summary>A file of the site (src/), found from the working directory or the tests' own folder upwards.</summary>
        private static string SitePath(string relative)
        {
            // Tries the working directory and then the test assembly's folder, climbing from each
            // toward the root until src/<relative> exists.
            foreach (string start in new[] { Environment.CurrentDirectory, Path.GetDirectoryName(new Uri(typeof(PledgeTabTests).Assembly.CodeBase).LocalPath) })
            {
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    string path = Path.Combine(dir.FullName, "src", relative);
                    if (File.Exists(path)) return path;
                }
            }
            throw new FileNotFoundException(relative);
        }
    }
}
