<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.RegCompany" %>
<%@ Register TagPrefix="uc" TagName="UserAccordionNavigation" Src="~/Controls/UserAccordionNavigation.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>注册企业</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc:UserAccordionNavigation ID="UserCenterNavigation" runat="server" />
        <pe:ExtendedSiteMapPath ID="YourPosition" runat="server" />
        <h3><asp:Label ID="LblTitle" runat="server" Text="注册企业" /></h3>
        <p><asp:Localize ID="Localize1" runat="server" Text="企业名称：" /><asp:TextBox ID="TxtCompanyName" runat="server" MaxLength="100" />
            <pe:RequiredFieldValidator ID="ValrCompanyName" runat="server" ControlToValidate="TxtCompanyName" ErrorMessage="请输入企业名称" />
            <asp:RegularExpressionValidator ID="ValeCompanyName" runat="server" ControlToValidate="TxtCompanyName" ValidationExpression="^[^<>'&quot;]{1,100}$"
                ErrorMessage="企业名称不能含 &lt; &gt; ' &quot; 等字符" /></p>
        <asp:Button ID="BtnSubmit" runat="server" Text="下一步" />
    </form>
</body>
</html>
