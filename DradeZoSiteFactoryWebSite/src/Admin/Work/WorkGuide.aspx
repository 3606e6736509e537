<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Work.WorkGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>工作管理</title>
    <script type="text/javascript">
        // 右键菜单的操作：addwork 在分类中按表单添加工作，managework 管理分类中的工作
        function going(action, modelId, nodeId) {
            if (action == 'addwork') {
                window.open('Work.aspx?action=add&workcategoryid=' + nodeId + '&customformid=' + modelId, 'main_right');
            } else {
                window.open('WorkManage.aspx?cid=' + nodeId, 'main_right');
            }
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
