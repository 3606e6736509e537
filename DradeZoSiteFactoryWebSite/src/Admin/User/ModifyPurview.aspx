<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="DradeZo.SiteFactory.WebSite.Admin.User.ModifyPurview" %>
<%-- Mono validates a radio group that posts no choice as a forged post; the charge and point radios of UserIndividuation post none when a stored setting chose none. --%>
<%@ Register TagPrefix="uc" TagName="UserPermissionModify" Src="~/Controls/UserPermissionModify.ascx" %>
<%@ Register TagPrefix="uc" TagName="UserIndividuation" Src="~/Controls/UserIndividuation.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>会员权限设置</title>
    <script type="text/javascript">
        function Hidd(index) {
            var tables = [<%= m_ArrTable %>];
            for (var i = 0; i < tables.length; i++) {
                document.getElementById(tables[i]).style.display = i == index ? '' : 'none';
            }
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <h3><asp:Label ID="LblTitle" runat="server" Text="会员权限设置" /></h3>
        <p>会员名：<asp:Label ID="LblUserName" runat="server" /> 所属会员组：<asp:Label ID="LblGroupName" runat="server" /></p>
        <asp:RadioButtonList ID="RadlIsInheritGroupRole" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="RadlIsInheritGroupRole_SelectedIndexChanged">
            <asp:ListItem Value="True">继承会员组的权限</asp:ListItem>
            <asp:ListItem Value="False">单独设置权限</asp:ListItem>
        </asp:RadioButtonList>
        <asp:Panel ID="PnlPermission" runat="server">
        <h3>会员中心的权限</h3>
        <uc:UserPermissionModify ID="UserPermissionModify" runat="server" />
        <h3>模型字段的权限</h3>
        <table>
            <asp:Repeater ID="RptModelList" runat="server" DataSourceID="OdsModelList" OnItemDataBound="RptModelList1_ItemDataBound">
                <ItemTemplate><tr id="ModelTr" runat="server"><td><pec:ExtendedLabel ID="modellist" runat="server" /></td></tr></ItemTemplate>
            </asp:Repeater>
        </table>
        <asp:ObjectDataSource ID="OdsModelList" runat="server" TypeName="DradeZo.SiteFactory.Bll.CommonModel.ModelManager" SelectMethod="GetCacheModelByIsContent">
            <SelectParameters><asp:Parameter Name="isContent" Type="Boolean" DefaultValue="true" /></SelectParameters>
        </asp:ObjectDataSource>
        <asp:Repeater ID="RptModelList2" runat="server" DataSourceID="OdsModelList" OnItemDataBound="RptModelList2_ItemDataBound">
            <ItemTemplate>
                <asp:HiddenField ID="HdnModelId" runat="server" Value='<%# Eval("ModelId") %>' />
                <table id="model" runat="server"><tr><td>
                    <asp:Repeater ID="RptFieldList" runat="server">
                        <ItemTemplate>
                            <asp:HiddenField ID="HdnFieldName" runat="server" Value='<%# Eval("FieldName") %>' />
                            <asp:CheckBox ID="ChkFieldPurview" runat="server" Text='<%# Eval("FieldAlias") %>' />
                        </ItemTemplate>
                    </asp:Repeater>
                </td></tr></table>
            </ItemTemplate>
        </asp:Repeater>
        <h3>其他权限</h3>
        <uc:UserIndividuation ID="UserIndividuation" runat="server" />
        </asp:Panel>
        <asp:HiddenField ID="HdnUsersId" runat="server" />
        <p><asp:Button ID="BtnSubmit" runat="server" Text="保存设置" OnClick="BtnSubmit_Click" /></p>
    </form>
</body>
</html>
