<%-- Stand-in for the broker's sign-in, which is not part of this project: it puts a client's ClientID and ClientCode
     into the session (the keys PledgeRequestReport.aspx reads) and goes on to the report. --%>
<%@ Page Language="C#" AutoEventWireup="true" %>

<script runat="server">
    protected override NameValueCollection DeterminePostBackMode()
    {
        return null;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.HttpMethod == "POST")
        {
            Session["ClientID"] = Convert.ToString(Request.Form["ClientID"]).Trim();
            Session["ClientCode"] = Convert.ToString(Request.Form["ClientCode"]).Trim();
            Response.Redirect("PledgeRequestReport.aspx");
        }
    }
</script>

<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>Sign in</title>
</head>
<body>
    <h1>Sign in</h1>
    <p id="message"><%= HttpUtility.HtmlEncode(Convert.ToString(HttpUtility.ParseQueryString(Request.Url.Query)["Message"])) %></p>
    <form method="post" action="Login.aspx">
        <label for="ClientID">Client ID</label>
        <input type="text" id="ClientID" name="ClientID" />
        <label for="ClientCode">Client Code</label>
        <input type="text" id="ClientCode" name="ClientCode" />
        <input type="submit" value="Sign in" />
    </form>
</body>
</html>
