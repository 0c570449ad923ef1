using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web;
using MySqlConnector;

namespace PledgeSite.Tests
{
    /// <summary>A browser's part in the tests: one session (cookies), GET, and posting a page's own form back.</summary>
    public class SiteClient
    {
        public static readonly string BaseUrl = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/";
        public const string Db = "Server=127.0.0.1;Port=3306;Database=pledge;User ID=pledge;Password=pledge;";

        private readonly HttpClient http;
        private KeyValuePair<string, List<KeyValuePair<string, string>>> lastPost;
        public string Html { get; private set; } = string.Empty;
        public Uri Url { get; private set; }
        public HttpStatusCode Status { get; private set; }
        public Uri Location { get; private set; }

        public SiteClient(bool followRedirects = true)
        {
            http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = followRedirects });
        }

        public static string PledgeUrl(string userId, string userCode, string product = "AERO", string theme = "L") =>
            $"PledgeRequest.aspx?type=1&Product={product}&UserId={userId}&GroupId=G1&ManagerIP=127.0.0.1&DealerCode={userCode}&GroupCode=G1&SessionId=S1&theme={theme}";

        public string Get(string path) => Send(new HttpRequestMessage(HttpMethod.Get, new Uri(new Uri(BaseUrl), path)));

        public string Post(string path, IEnumerable<KeyValuePair<string, string>> fields)
        {
            lastPost = new KeyValuePair<string, List<KeyValuePair<string, string>>>(path, fields.ToList());
            return Send(new HttpRequestMessage(HttpMethod.Post, new Uri(new Uri(BaseUrl), path)) { Content = new FormUrlEncodedContent(lastPost.Value) });
        }

        /// <summary>Sends the last POST again with the same data, as a browser's refresh of its result does.</summary>
        public string Repost() => Post(lastPost.Key, lastPost.Value);

        /// <summary>Posts the current page's server form back as a browser would: its inputs, ticked boxes, changes, and the clicked control.</summary>
        public string PostBack(IDictionary<string, string> changes = null, string click = null, string eventTarget = null)
        {
            var form = Regex.Match(Html, "<form[^>]*id=\"form1\"[^>]*>(.*?)</form>", RegexOptions.Singleline);
            string body = form.Success ? form.Groups[1].Value : Html;
            string action = HttpUtility.HtmlDecode(Regex.Match(form.Success ? form.Value : Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
            var fields = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(body, "<input[^>]*>"))
            {
                string type = Attr(input.Value, "type") ?? "text";
                string name = Attr(input.Value, "name");
                if (name == null || type == "submit" || type == "button" || ((type == "checkbox" || type == "radio") && !input.Value.Contains("checked")))
                    continue;
                fields[name] = Attr(input.Value, "value") ?? (type == "checkbox" ? "on" : string.Empty);
            }
            foreach (Match select in Regex.Matches(body, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
                fields[select.Groups[1].Value] = Regex.Match(select.Groups[2].Value, "<option[^>]*selected[^>]*value=\"([^\"]*)\"").Groups[1].Value;
            foreach (var change in changes ?? new Dictionary<string, string>())
            {
                if (change.Value == null) fields.Remove(change.Key); else fields[change.Key] = change.Value;
            }
            if (click != null) fields[click] = Attr(Regex.Match(body, "<input[^>]*name=\"" + Regex.Escape(click) + "\"[^>]*>").Value, "value") ?? click;
            if (eventTarget != null) fields["__EVENTTARGET"] = eventTarget;
            return Post(action.Length > 0 ? new Uri(Url, action).ToString() : Url.ToString(), fields);
        }

        /// <summary>The value of an attribute in a tag, HTML-decoded; null when absent.</summary>
        public static string Attr(string tag, string name)
        {
            var m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
            return m.Success ? HttpUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        /// <summary>The rendered text of the element whose id ends with this ID (Mono adds _N to the IDs in repeater rows), tags stripped.</summary>
        public string Text(string idEnd) => Texts(idEnd).FirstOrDefault();

        public List<string> Texts(string idEnd) =>
            Regex.Matches(Html, "<(span|div|label|a)[^>]*id=\"[^\"]*" + Regex.Escape(idEnd) + "(_\\d+)?\"[^>]*>(.*?)</\\1>", RegexOptions.Singleline)
                .Cast<Match>().Select(m => HttpUtility.HtmlDecode(Regex.Replace(m.Groups[3].Value, "<[^>]+>", string.Empty)).Trim()).ToList();

        /// <summary>The name of each input of one kind in the rows of a repeater, in row order (e.g. rptPledge, DPStock2).</summary>
        public List<string> RowInputs(string repeater, string id) =>
            Regex.Matches(Html, "name=\"(" + Regex.Escape(repeater) + "\\$ctl\\d+\\$" + Regex.Escape(id) + ")\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();

        public string InputValue(string name) => Attr(Regex.Match(Html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>").Value, "value");

        /// <summary>The opening tags of the elements whose id ends with this ID (Mono adds _N in repeater rows).</summary>
        public List<string> Tags(string idEnd) =>
            Regex.Matches(Html, "<[a-z]+[^>]*\\sid=\"[^\"]*" + Regex.Escape(idEnd) + "(_\\d+)?\"[^>]*>").Cast<Match>().Select(m => m.Value).ToList();

        /// <summary>Stores a request of one scrip (name = ISIN) for a user, created the given hours after today's midnight.</summary>
        public static void AddRequest(string userId, string userCode, string status, int hours, string isin, int quantity) =>
            Scalar("INSERT INTO WAPledgeRequest (sUserId, sGroupId, sDepository, sStatus, sProduct, sUserCode, dCreatedOn) VALUES (@p0, 'G1', 'CDSL', @p2, 'AERO', @p1, CURDATE() + INTERVAL @p3 HOUR); " +
                "INSERT INTO WAPledgeRequestScrip (nRequestId, sISIN, sScripName, nQuantity) VALUES (LAST_INSERT_ID(), @p4, @p4, @p5)", userId, userCode, status, hours, isin, quantity);

        public static void RemoveRequests(string userId) =>
            Scalar("DELETE s FROM WAPledgeRequestScrip s JOIN WAPledgeRequest r ON r.nRequestId = s.nRequestId WHERE r.sUserId = @p0; DELETE FROM WAPledgeRequest WHERE sUserId = @p0", userId);

        public static object Scalar(string sql, params object[] values)
        {
            using (var conn = new MySqlConnection(Db))
            {
                conn.Open();
                var cmd = new MySqlCommand(sql, conn);
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                return cmd.ExecuteScalar();
            }
        }

        private string Send(HttpRequestMessage request)
        {
            var response = http.SendAsync(request).Result;
            Status = response.StatusCode;
            Location = response.Headers.Location;
            Url = response.RequestMessage.RequestUri;
            Html = response.Content.ReadAsStringAsync().Result;
            return Html;
        }
    }
}
