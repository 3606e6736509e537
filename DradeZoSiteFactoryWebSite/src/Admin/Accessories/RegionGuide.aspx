<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Accessories.RegionGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>地区</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <asp:Repeater ID="RptCountry" runat="server" DataSourceID="Ods2">
                <ItemTemplate>
                    <li><a href="RegionManage.aspx?Country=<%# HttpUtility.UrlEncode((string)Container.DataItem) %>" target="main_right"><%# HttpUtility.HtmlEncode(Container.DataItem) %></a></li>
                </ItemTemplate>
            </asp:Repeater>
        </ul>
        <asp:ObjectDataSource ID="Ods2" runat="server" TypeName="DradeZo.SiteFactory.Bll.Accessories.Region" SelectMethod="GetCountryList" />
    </form>
</body>
</html>
