<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Work.WorkCategoryGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>工作分类</title>
    <script type="text/javascript">
        // 右键菜单的操作：a 添加顶级分类，m 修改，ap 添加子分类，d 删除
        function going(action, modelId, nodeId) {
            var url = { a: 'WorkCategory.aspx?action=add&pid=0', m: 'WorkCategory.aspx?action=Modify&id=' + nodeId,
                ap: 'WorkCategory.aspx?action=add&pid=' + nodeId, d: 'WorkCategoryManage.aspx?action=d&id=' + nodeId }[action];
            if (action == 'd' && !confirm('确定要删除此类别吗？')) { return; }
            window.open(url, 'main_right');
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <pe:XLoadTree ID="XLoadNodeTree" runat="server" />
        <div id="menudata"></div>
    </form>
</body>
</html>
