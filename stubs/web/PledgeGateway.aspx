<%-- Stand-in for the depository's (CDSL / NSDL) pledge gateway, which is not part of this project: it shows every
     form field the pledge page posted to it, name and value. --%>
<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" %>

<script runat="server">
    protected override NameValueCollection DeterminePostBackMode()
    {
        return null;
    }

    protected string ReceivedRows()
    {
        string body = new System.IO.StreamReader(Request.InputStream, Request.ContentEncoding).ReadToEnd();
        NameValueCollection form = HttpUtility.ParseQueryString(body, Request.ContentEncoding);
        StringBuilder rows = new StringBuilder();
        foreach (string key in form.AllKeys)
        {
            rows.Append("<tr><td>" + HttpUtility.HtmlEncode(key) + "</td><td>" + HttpUtility.HtmlEncode(form[key]) + "</td></tr>");
        }
        return rows.ToString();
    }
</script>

<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>Depository pledge gateway</title>
</head>
<body>
    <h1>Depository pledge request received</h1>
    <table id="received">
        <tr><th>Field</th><th>Value</th></tr>
        <%= ReceivedRows() %>
    </table>
</body>
</html>
