<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PledgeRequestReport.aspx.cs" Inherits="PledgeRequestReport" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>Pledge Request Report</title>
    <link href="CSS/styles_pledge.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
        <div class="report-filters">
            <label for="TxtFromDate">From Date</label>
            <asp:TextBox ID="TxtFromDate" runat="server" AutoPostBack="true" OnTextChanged="TxtFromDate_TextChanged" placeholder="MM/dd/yyyy"></asp:TextBox>
            <label for="TxtToDate">To Date</label>
            <asp:TextBox ID="TxtToDate" runat="server" AutoPostBack="true" OnTextChanged="TxtToDate_TextChanged" placeholder="MM/dd/yyyy"></asp:TextBox>
            <asp:RadioButtonList ID="ReportSelection" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ReportSelection_SelectedIndexChanged" RepeatDirection="Horizontal" RepeatLayout="Flow">
                <asp:ListItem Text="List" Value="1" Selected="True"></asp:ListItem>
                <asp:ListItem Text="Cards" Value="2"></asp:ListItem>
            </asp:RadioButtonList>
        </div>
        <asp:Repeater ID="rptPledgeReport" runat="server" OnItemDataBound="rptPledgeReport_ItemDataBound">
            <HeaderTemplate>
                <table id="tblPledgeReport" class="report-table">
                    <thead>
                        <tr>
                            <th>Request Date</th>
                            <th>Scrip Name</th>
                            <th>ISIN</th>
                            <th>Quantity</th>
                            <th>Depository</th>
                            <th>Status</th>
                        </tr>
                    </thead>
                    <tbody>
            </HeaderTemplate>
            <ItemTemplate>
                        <tr>
                            <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("RequestDate"))) %></td>
                            <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("ScripName"))) %></td>
                            <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("ISIN"))) %></td>
                            <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("Quantity"))) %></td>
                            <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("Depository"))) %></td>
                            <td><asp:Label ID="lbl_Statuss" runat="server" Text='<%# Eval("Status") %>'></asp:Label></td>
                        </tr>
            </ItemTemplate>
            <FooterTemplate>
                    </tbody>
                </table>
            </FooterTemplate>
        </asp:Repeater>
        <asp:Repeater ID="rptPledgeReportWave" runat="server" OnItemCreated="rptPledgeReportWave_ItemCreated">
            <HeaderTemplate>
                <div id="divPledgeReportCards" class="report-cards">
            </HeaderTemplate>
            <ItemTemplate>
                    <div class="report-card">
                        <div class="report-card-title"><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("ScripName"))) %></div>
                        <div><span>ISIN</span> <%# HttpUtility.HtmlEncode(Convert.ToString(Eval("ISIN"))) %></div>
                        <div><span>Request Date</span> <%# HttpUtility.HtmlEncode(Convert.ToString(Eval("RequestDate"))) %></div>
                        <div><span>Quantity</span> <%# HttpUtility.HtmlEncode(Convert.ToString(Eval("Quantity"))) %></div>
                        <div><span>Depository</span> <%# HttpUtility.HtmlEncode(Convert.ToString(Eval("Depository"))) %></div>
                        <div><span>Status</span> <asp:Label ID="lbl_Statuss" runat="server" Text='<%# Eval("Status") %>'></asp:Label></div>
                    </div>
            </ItemTemplate>
            <FooterTemplate>
                </div>
            </FooterTemplate>
        </asp:Repeater>
        <div id="div_nodata" runat="server">No records found</div>
    </form>
</body>
</html>
