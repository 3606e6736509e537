<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.User.UserFrontPermissions" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>前台栏目权限设置</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pe:ExtendedGridView ID="EgvNodes" runat="server" DataSourceID="OdsEgvNodes" AutoGenerateColumns="false" DataKeyNames="NodeId" OnRowDataBound="EgvNodes_RowDataBound">
            <Columns>
                <asp:BoundField DataField="NodeId" HeaderText="ID" />
                <asp:TemplateField HeaderText="栏目"><ItemTemplate><pec:ExtendedLabel ID="LabNodeShowTree" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="浏览"><ItemTemplate><asp:CheckBox ID="ChkNodeSkim" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="预览"><ItemTemplate><asp:CheckBox ID="ChkNodePreview" runat="server" /></ItemTemplate></asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsEgvNodes" runat="server" TypeName="DradeZo.SiteFactory.Bll.Contents.Nodes" SelectMethod="GetNodesListWithAll" />
        <p><asp:Button ID="BtnSubmit" runat="server" Text="保存设置" OnClick="BtnSubmit_Click" />
            <asp:Button ID="BtnCancel" runat="server" Text="取消" CausesValidation="false" OnClick="BtnCancel_Click" /></p>
    </form>
</body>
</html>
