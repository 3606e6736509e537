<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Promotion.Account" %>
<%@ Register TagPrefix="uc" TagName="UserAccordionNavigation" Src="~/Controls/UserAccordionNavigation.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <uc:UserAccordionNavigation ID="UserAccordionNavigation" runat="server" />
        <pe:ExtendedSiteMapPath ID="YourPosition" runat="server" />
        <h3><asp:Localize ID="Localize7" runat="server" Text="收款帐户" /></h3>
        <p><asp:Localize ID="Localize1" runat="server" Text="银行名称：" /><asp:TextBox ID="TxtBankName" runat="server" />
            <pe:RequiredFieldValidator ID="ValrBankShortName" runat="server" ControlToValidate="TxtBankName" Display="Dynamic" ErrorMessage="银行名称不能为空！" /></p>
        <p><asp:Localize ID="Localize2" runat="server" Text="开户行：" /><asp:TextBox ID="TxtOpeningBank" runat="server" />
            <pe:RequiredFieldValidator ID="ValrBankName" runat="server" ControlToValidate="TxtOpeningBank" Display="Dynamic" ErrorMessage="开户行不能为空！" /></p>
        <p><asp:Localize ID="Localize3" runat="server" Text="户名：" /><asp:TextBox ID="TxtHolderName" runat="server" />
            <pe:RequiredFieldValidator ID="ValrHolderName" runat="server" ControlToValidate="TxtHolderName" Display="Dynamic" ErrorMessage="户名不能为空！" /></p>
        <p><asp:Localize ID="Localize4" runat="server" Text="银行帐号：" /><asp:TextBox ID="TxtAccount" runat="server" />
            <asp:CustomValidator ID="ValxAccounts" runat="server" Display="Dynamic" ErrorMessage="银行帐号与卡号至少要填一项！" OnServerValidate="ValxAccounts_ServerValidate" /></p>
        <p><asp:Localize ID="Localize5" runat="server" Text="卡号：" /><asp:TextBox ID="TxtCardNum" runat="server" /></p>
        <asp:HiddenField ID="HdnId" runat="server" />
        <p><asp:Button ID="BtnUpdate" runat="server" Text="保存" OnClick="BtnUpdate_Click" /></p>
    </form>
</body>
</html>
