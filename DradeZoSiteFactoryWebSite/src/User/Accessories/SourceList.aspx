<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Accessories.SourceList" %>
<%@ Register TagPrefix="uc" TagName="SourceListControl" Src="~/Controls/SourceListControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>来源列表</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc:SourceListControl ID="SourceList1" runat="server" />
    </form>
</body>
</html>
