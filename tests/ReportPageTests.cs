/*
 * Drives the pledge request report page end to end through one signed-in SiteClient session, using
 * four requests that each test writes to the database for RPU1 and deletes again on disposal. Each
 * test signs in, which lands on the report, then posts the page's own form back with changed date
 * boxes or report layout. It reads statuses, CSS classes, the no-data block and alert scripts from
 * the returned HTML. Date boxes are posted back one at a time with that box as event target, so
 * each box's handler runs on its own, and the expected orders show rows listed newest first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xunit;

namespace PledgeSite.Tests
{
    /// <summary>PledgeRequestReport.aspx for an own client RPC1: today a pending, a confirmed and a rejected request, and a confirmed one five days ago.</summary>
    public class ReportPageTests : IDisposable
    {
        private const string User = "RPU1", Code = "RPC1";
        private const string Warning = "alert(\"From Date Cannot Be Greater Than To Date\")";

        public ReportPageTests()
        {
            // Clears rows left by an aborted earlier run first, so the counts below see only these
            // four requests.
            Dispose();
            // Hours count from today's midnight: 3, 2 and 1 put the first three today, newest
            // first, and -100 lands at 20:00 five days back, so only a range reaching day -5 shows
            // a fourth row.
            SiteClient.AddRequest(User, Code, "InProgress", 3, "INE002A01018", 10);
            SiteClient.AddRequest(User, Code, "Success", 2, "INE040A01034", -4);
            SiteClient.AddRequest(User, Code, "Failed", 1, "INE009A01021", 6);
            SiteClient.AddRequest(User, Code, "Success", -100, "INE101A01026", 8);
        }

        public void Dispose() => SiteClient.RemoveRequests(User);

        /// <summary>
        /// Invariant culture keeps the separator a slash on any machine, matching the month-first
        /// format the date boxes take and echo back.
        /// </summary>
        private static string Day(int days) => DateTime.Today.AddDays(days).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);

        private static SiteClient SignIn()
        {
            var site = new SiteClient();
            site.Post("Login.aspx", new Dictionary<string, string> { { "ClientID", User }, { "ClientCode", Code } });
            return site;
        }

        /// <summary>
        /// Mimics an auto-postback text box: the whole form is posted with one or two boxes changed
        /// and __EVENTTARGET naming the first, so only that box's change handler runs while the
        /// second value just rides along.
        /// </summary>
        private static string Change(SiteClient site, string box, string value, string other = null, string otherValue = null)
        {
            var changes = new Dictionary<string, string> { { box, value } };
            if (other != null) changes[other] = otherValue;
            return site.PostBack(changes, eventTarget: box);
        }

        /// <summary>
        /// Single throws unless exactly one element's id ends in div_nodata; the block counts as
        /// shown only when its style is exactly this visible string.
        /// </summary>
        private static bool NoDataShown(SiteClient site) => SiteClient.Attr(site.Tags("div_nodata").Single(), "style") == "visibility: visible;";

        [Fact]
        public void WithoutSessionTheReportSendsToSignIn()
        {
            // Redirects are not followed so the 302 and its Location header stay readable.
            var site = new SiteClient(followRedirects: false);
            site.Get("PledgeRequestReport.aspx");
            Assert.Equal(302, (int)site.Status);
            // The Location is unescaped and cut after its last slash, leaving just the page name
            // and query.
            Assert.Equal("Login.aspx?Message=Session Expired", System.Uri.UnescapeDataString(site.Location.OriginalString).Substring(site.Location.OriginalString.LastIndexOf('/') + 1));
        }

        [Fact]
        public void SignedInClientSeesTodaysRequestsListedWithStatusClasses()
        {
            var site = SignIn();
            Assert.EndsWith("/PledgeRequestReport.aspx", site.Url.AbsolutePath);
            // Pairs each status label's text with its class attribute in page order.
            var rows = site.Texts("lbl_Statuss").Zip(site.Tags("lbl_Statuss"), (text, tag) => text + " " + SiteClient.Attr(tag, "class"));
            Assert.Equal(new[]
            {
                "PENDING default-bubble-txt font-size-12 font-medium m-t-5",
                "CONFIRMED default-bubble-txt-hover font-size-12 font-medium m-t-5",
                "REJECTED default-bubble-txt-red font-size-12 font-medium m-t-5",
            }, rows);
            Assert.Contains("tblPledgeReport", site.Html);
            Assert.DoesNotContain("divPledgeReportCards", site.Html);
            Assert.False(NoDataShown(site));
        }

        [Fact]
        public void ReportSelectionSwitchesBetweenListAndCards()
        {
            var site = SignIn();
            // Event target $1 is the radio list's second item, the one whose value is 2.
            site.PostBack(new Dictionary<string, string> { { "ReportSelection", "2" } }, eventTarget: "ReportSelection$1");
            // Splitting on the card class gives one more piece than there are cards, hence the
            // minus one.
            Assert.Equal(3, site.Html.Split(new[] { "class=\"report-card\"" }, StringSplitOptions.None).Length - 1);
            Assert.DoesNotContain("tblPledgeReport", site.Html);

            site.PostBack(new Dictionary<string, string> { { "ReportSelection", "1" } }, eventTarget: "ReportSelection$0");
            Assert.Equal(3, site.Texts("lbl_Statuss").Count);
            Assert.DoesNotContain("divPledgeReportCards", site.Html);
        }

        [Fact]
        public void ChangingFromOrToReloadsTheReport()
        {
            var site = SignIn();
            // Six days back to today reaches the day -5 request, which is listed after today's
            // three.
            Change(site, "TxtFromDate", Day(-6), "TxtToDate", Day(0));
            Assert.Equal(new[] { "PENDING", "CONFIRMED", "REJECTED", "CONFIRMED" }, site.Texts("lbl_Statuss"));

            // From stays at day -6, so ending at yesterday keeps only the day -5 request.
            Change(site, "TxtToDate", Day(-1));
            Assert.Equal(new[] { "CONFIRMED" }, site.Texts("lbl_Statuss"));

            // Day -4 to day -1 holds no request, so the no-data block appears.
            Change(site, "TxtFromDate", Day(-4));
            Assert.Empty(site.Texts("lbl_Statuss"));
            Assert.True(NoDataShown(site));
        }

        [Fact]
        public void NoRowsHideTheCardsAndShowNoData()
        {
            var site = SignIn();
            site.PostBack(new Dictionary<string, string> { { "ReportSelection", "2" } }, eventTarget: "ReportSelection$1");
            Assert.Contains("divPledgeReportCards", site.Html);

            // Day -3 to day -2 holds no request, so neither the cards nor the table render.
            Change(site, "TxtFromDate", Day(-3), "TxtToDate", Day(-2));
            Assert.DoesNotContain("divPledgeReportCards", site.Html);
            Assert.DoesNotContain("tblPledgeReport", site.Html);
            Assert.True(NoDataShown(site));
        }

        [Fact]
        public void FromLaterThanToIsRefusedByBothDateHandlers()
        {
            var site = SignIn();
            Change(site, "TxtFromDate", Day(-2), "TxtToDate", Day(-1));
            Assert.DoesNotContain(Warning, site.Html);

            // From is now today, past To at yesterday: the From handler warns and moves To up to
            // match.
            Change(site, "TxtFromDate", Day(0));
            Assert.Contains(Warning, site.Html);
            Assert.Equal(Day(0), site.InputValue("TxtToDate"));

            // Both boxes now hold today; an earlier To makes the To handler warn and move From
            // down to it.
            Change(site, "TxtToDate", Day(-3));
            Assert.Contains(Warning, site.Html);
            Assert.Equal(Day(-3), site.InputValue("TxtFromDate"));
        }

        [Fact]
        public void MalformedDateShowsTheError()
        {
            var site = SignIn();
            // A day-first value the month-first format cannot read raises some other alert, and
            // the rows stay at the sign-in default of today's three.
            Change(site, "TxtFromDate", "31/12/2024", "TxtToDate", Day(0));
            Assert.Matches("alert\\(\"[^\"]+\"\\)", site.Html);
            Assert.DoesNotContain(Warning, site.Html);
            Assert.Equal(3, site.Texts("lbl_Statuss").Count);
        }
    }
}
