<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Info.Recharge" %>
<%@ Register TagPrefix="uc" TagName="UserAccordionNavigation" Src="~/Controls/UserAccordionNavigation.ascx" %>
<%@ Register TagPrefix="uc" TagName="ShowUserInfo" Src="~/Controls/ShowUserInfo.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <uc:UserAccordionNavigation ID="UserCenterNavigation" runat="server" />
        <pe:ExtendedSiteMapPath ID="YourPosition" runat="server" />
        <h3><asp:Localize ID="Localize1" runat="server" Text="<%$ Resources:DynamicPageResources, User_Info_Recharge_Localize1 %>" /></h3>
        <uc:ShowUserInfo ID="showUserInfo" runat="server" />
        <p><asp:Localize ID="Localize2" runat="server" Text="<%$ Resources:DynamicPageResources, User_Info_Recharge_Localize2 %>" /></p>
        <p><asp:Localize ID="Localize3" runat="server" Text="<%$ Resources:DynamicPageResources, User_Info_Recharge_Localize3 %>" /><asp:TextBox ID="TxtCardNum" runat="server" />
            <pe:RequiredFieldValidator ID="ValrCardNum" runat="server" ControlToValidate="TxtCardNum" Display="Dynamic" ErrorMessage="请输入充值卡号！" /></p>
        <p>充值卡密码：<asp:TextBox ID="TxtPassword" runat="server" TextMode="Password" />
            <pe:RequiredFieldValidator ID="ValrPwd" runat="server" ControlToValidate="TxtPassword" Display="Dynamic" ErrorMessage="请输入充值卡密码！" /></p>
        <p><asp:Button ID="BtnSave" runat="server" Text="充值" OnClick="BtnSave_Click" /></p>
    </form>
</body>
</html>
