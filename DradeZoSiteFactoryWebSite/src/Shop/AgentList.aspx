<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Shop.AgentList" %>
<%@ Register TagPrefix="uc" TagName="AgentList" Src="~/Controls/AgentList.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <uc:AgentList ID="AgentaList1" runat="server" />
    </form>
</body>
</html>
