<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Work.WorkCategoryManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>工作分类管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <p>在左边的分类树上点击鼠标右键，可以修改、删除分类或添加子分类。</p>
        <p><asp:HyperLink ID="HypCategory" runat="server" NavigateUrl="WorkCategory.aspx?action=add&amp;pid=0" Text="添加顶级分类" /></p>
    </form>
</body>
</html>
