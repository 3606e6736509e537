<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.SalesSelect" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>销售员业绩</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <p>销售员：<pe:ExtendedCheckBoxList ID="EChklSales" runat="server" RepeatDirection="Horizontal" DataTextField="AdminName" DataValueField="AdminId" /></p>
        <asp:ObjectDataSource ID="OdsSelectSales" runat="server" TypeName="DradeZo.SiteFactory.Bll.UserManage.Administrators" SelectMethod="GetAdminListByOperateCode">
            <SelectParameters>
                <asp:Parameter Name="maxNumberRows" Type="Int32" />
                <asp:Parameter Name="operateCode" Type="String" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <p>从 <pe:DatePicker ID="DpkStarTime" runat="server" />
            <pe:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="DpkStarTime" Display="Dynamic" ErrorMessage="请输入起始时间！" />
            <pe:RegexValidator ID="VregStarTime" runat="server" ControlToValidate="DpkStarTime" ValidateType="Date" Display="Dynamic" ErrorMessage="请输入正确的日期！" />
            到 <pe:DatePicker ID="DpkEndTime" runat="server" />
            <pe:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="DpkEndTime" Display="Dynamic" ErrorMessage="请输入结束时间！" />
            <pe:RegexValidator ID="VregEndTime" runat="server" ControlToValidate="DpkEndTime" ValidateType="Date" Display="Dynamic" ErrorMessage="请输入正确的日期！" /></p>
        <p><pec:ExtendedButton ID="EBtnSearch" runat="server" Text="查看业绩" OnClick="BtnSearch_Click" /></p>
    </form>
</body>
</html>
