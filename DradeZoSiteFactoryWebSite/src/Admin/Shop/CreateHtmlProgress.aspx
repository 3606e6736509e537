<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.CreateHtmlProgress" %>
<%@ Register TagPrefix="uc" TagName="CreateHtmlProgress" Src="~/Controls/CreateHtmlProgress.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>生成静态页</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc:CreateHtmlProgress ID="CreateHtmlProgress1" runat="server" />
    </form>
</body>
</html>
