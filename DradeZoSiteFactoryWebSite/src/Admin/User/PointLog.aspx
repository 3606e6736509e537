<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.Web.UI.AdminPage" %>
<%@ Register TagPrefix="uc" TagName="PointLog" Src="~/Controls/PointLog.ascx" %>
<script runat="server">
    // 点券记录：SearchType、Field、KeyWord 为记录列表的搜索条件（见 Controls/PointLog）
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            SystemPointLog.SearchType = RequestInt32("SearchType");
            SystemPointLog.Field = RequestInt32("Field");
            SystemPointLog.Keyword = RequestString("KeyWord");
        }
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>点券记录</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <uc:PointLog ID="SystemPointLog" runat="server" />
    </form>
</body>
</html>
