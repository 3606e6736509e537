<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Work.WorkCategoryUI" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>工作分类</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <h3><pe:AlternateLiteral ID="AltrTitle" runat="server" Text="添加工作分类" AlternateText="修改工作分类" /></h3>
        <table>
            <tr id="TrParentPath" runat="server" visible="false"><td>所属分类：</td><td><asp:Literal ID="LitParentPath" runat="server" /></td></tr>
            <tr><td>分类名称：</td><td><asp:TextBox ID="TxtName" runat="server" />
                <pe:RequiredFieldValidator ID="ValrBankShortName" runat="server" ControlToValidate="TxtName" Display="Dynamic" ErrorMessage="分类名称不能为空！" /></td></tr>
            <tr><td>说明：</td><td><asp:TextBox ID="TxtDescription" runat="server" TextMode="MultiLine" Rows="3" Columns="50" /></td></tr>
            <tr><td>审核流程：</td><td><asp:DropDownList ID="DropWorkFlow" runat="server" DataTextField="FlowName" DataValueField="FlowId" />
                <asp:PlaceHolder ID="WorkFlowTips" runat="server">工作按此流程审核</asp:PlaceHolder></td></tr>
            <tr><td>自定义表单：</td><td>
                <asp:Repeater ID="RepCustomFormTemplate" runat="server" OnItemDataBound="RepCustomFormTemplate_ItemDataBound">
                    <ItemTemplate>
                        <p><asp:CheckBox ID="ChkModel" runat="server" Text='<%# Eval("ModelName") %>' /><asp:HiddenField ID="HdnModelId" runat="server" Value='<%# Eval("ModelId") %>' />
                            前台模板：<asp:TextBox ID="FileCUserTemplate" runat="server" /> 后台模板：<asp:TextBox ID="FileCAdminTemplate" runat="server" /> 后台查看模板：<asp:TextBox ID="FileCAdminViewTemplate" runat="server" /></p>
                    </ItemTemplate>
                </asp:Repeater></td></tr>
        </table>
        <p><pe:AlternateButton ID="BtnSubmit" runat="server" Text="添加" AlternateText="修改" OnClick="BtnSubmit_Click" /></p>
    </form>
</body>
</html>
