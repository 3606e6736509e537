<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.WebForm" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>提交表单</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="SmContent" runat="server" />
        <table>
            <pec:ExtendedRepeater ID="RepModel" runat="server" OnItemDataBound="RepModel_OnItemDataBound">
                <ItemTemplate>
                    <tr><td><%# Eval("FieldAlias") %>：</td><td><pec:FieldControl ID="Field" runat="server" /> <%# Eval("Tips") %></td></tr>
                </ItemTemplate>
            </pec:ExtendedRepeater>
            <tr><td>验证码：</td><td><asp:TextBox ID="TxtValCode" runat="server" Columns="6" /> <pe:ValidateCode ID="ValidateCode" runat="server" /></td></tr>
        </table>
        <p><pe:AlternateButton ID="BtnSubmit" runat="server" Text="提交" AlternateText="修改" OnClick="BtnSubmit_Click" /></p>
    </form>
</body>
</html>
