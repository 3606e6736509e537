<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Contents.NodeInfoManageGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>栏目信息管理</title>
    <script type="text/javascript">
        function going(action, modelId, nodeId, specialId, file, path) {
            var url = action == "preview" ? path : action == "addcontent" || action == "manageinfo"
                ? file + "?Action=Add&ModelID=" + modelId + "&NodeID=" + nodeId : "ContentManage.aspx?NodeID=" + nodeId + "&Type=" + action;
            window.location.href = url;
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Label ID="LblNodeName" runat="server" /></h3>
        <ul>
            <li><a id="EahInfoManage" runat="server">所有内容</a></li>
            <asp:Repeater ID="RptModelManage" runat="server" OnItemDataBound="RptModelManage_ItemDataBound">
                <ItemTemplate>
                    <li><a id="Addcontent" runat="server"></a> | <a id="ManageInfoByModelId" runat="server"></a></li>
                </ItemTemplate>
            </asp:Repeater>
            <li><a id="EahHtmlManage" runat="server">生成管理</a></li>
            <li><a id="EahRecycle" runat="server">回收站</a></li>
            <li><a id="EahSignIn" runat="server">签收</a></li>
            <li><a id="EahPreview" runat="server">前台预览</a></li>
            <li><a id="EahReturn" runat="server" href="javascript:history.back();">返回</a></li>
        </ul>
    </form>
</body>
</html>
