<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Shop.AddressList" %>
<%@ Register TagPrefix="uc" TagName="AddressList" Src="~/Controls/AddressList.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <uc:AddressList ID="AddressList1" runat="server" />
    </form>
</body>
</html>
