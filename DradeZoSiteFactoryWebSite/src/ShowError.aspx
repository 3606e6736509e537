<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.ShowError" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Image ID="ImgWrong" runat="server" Visible="false" />
        <h3><asp:Localize ID="llError" runat="server" Text="<%$ Resources:ErrorMessage, llErrorText %>" /></h3>
        <p><asp:Localize ID="llErrorReason" runat="server" Text="<%$ Resources:ErrorMessage, llErrorReasonText %>" /></p>
        <ul><pec:ExtendedLiteral ID="LtrErrorMessage" runat="server" /></ul>
        <p>
            <asp:HyperLink ID="LnkReturnUrl" runat="server" Text="<%$ Resources:ErrorMessage, LnkReturnUrlText %>" />
            <pec:ExtendedLiteral ID="MessageTipsLiteral" runat="server" />
        </p>
    </form>
</body>
</html>
