<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.PresentView" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>查看礼品</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="SmgeProperties" runat="server" />
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <table>
            <tr><td><%= m_TypeName %>名称：</td><td><asp:Label ID="LblPresentName" runat="server" /></td><td rowspan="6"><asp:Image ID="ImgProductThumb" runat="server" /></td></tr>
            <tr><td>市场价：</td><td><asp:Label ID="LblMarkPrice" runat="server" /></td></tr>
            <tr><td>价格：</td><td><asp:Label ID="LblPrice" runat="server" /></td></tr>
            <tr><td>换购积分：</td><td><asp:Label ID="LblNeedCredits" runat="server" /></td></tr>
            <tr><td>重量：</td><td><asp:Label ID="LblWeight" runat="server" /></td></tr>
            <tr><td>性质：</td><td><asp:Label ID="LblPresentType" runat="server" /></td></tr>
            <tr><td>下载地址：</td><td colspan="2"><asp:Label ID="LblDownUrl" runat="server" /></td></tr>
            <tr><td>下载说明：</td><td colspan="2"><asp:Label ID="LblDownRemark" runat="server" /></td></tr>
            <tr><td>服务期限：</td><td colspan="2"><asp:Label ID="LblServiceNum" runat="server" /></td></tr>
            <tr><td>库存：</td><td colspan="2"><asp:Label ID="LblStocks" runat="server" /> <asp:Label ID="LblUnit" runat="server" /></td></tr>
            <tr><td>库存报警下限：</td><td colspan="2"><asp:Label ID="LblAlarmNum" runat="server" /></td></tr>
            <tr><td>简介：</td><td colspan="2"><asp:Label ID="LblPresentIntro" runat="server" /></td></tr>
            <tr><td>说明：</td><td colspan="2"><pec:ExtendedLabel ID="LblPresentExplain" runat="server" /></td></tr>
        </table>
        <p><a href="PresentManager.aspx?Type=<%= m_PresentType %>">返回列表</a></p>
    </form>
</body>
</html>
