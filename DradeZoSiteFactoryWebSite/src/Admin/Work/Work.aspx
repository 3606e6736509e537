<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Work.Work" %>
<%@ Register TagPrefix="uc" TagName="WorkStatus" Src="~/Controls/FieldControl/WorkStatus.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>工作</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="SmContent" runat="server" />
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <h3><pe:AlternateLiteral ID="LblTitle" runat="server" Text="添加工作" AlternateText="修改工作" /> <pec:ExtendedLabel ID="LblNodeName" runat="server" /></h3>
        <table>
            <tr><td>工作名称：</td><td><asp:TextBox ID="TxtWorkName" runat="server" Columns="50" />
                <pe:RequiredFieldValidator ID="ValrWorkName" runat="server" ControlToValidate="TxtWorkName" Display="Dynamic" ErrorMessage="工作名称不能为空！" /></td></tr>
            <pec:ExtendedRepeater ID="RepModel" runat="server" OnItemDataBound="RepModel_OnItemDataBound">
                <ItemTemplate>
                    <tr><td><%# Eval("FieldAlias") %>：</td><td><pec:FieldControl ID="Field" runat="server" /> <%# Eval("Tips") %></td></tr>
                </ItemTemplate>
            </pec:ExtendedRepeater>
            <tr><td>状态：</td><td><uc:WorkStatus ID="WorkStatus" runat="server" IsAdminManage="true" /></td></tr>
        </table>
        <p><pe:AlternateButton ID="BtnSubmit" runat="server" Text="添加" AlternateText="修改" OnClick="BtnSubmit_Click" /></p>
    </form>
</body>
</html>
