<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Contents.Content" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>发表内容</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="SmContent" runat="server" />
        <h3><pe:AlternateLiteral ID="LblTitle" runat="server" Text="添加内容" AlternateText="修改内容" /></h3>
        <table class="border" width="100%">
            <pec:ExtendedRepeater ID="ContentForm" runat="server" OnItemDataBound="ContentForm_OnItemDataBound">
                <ItemTemplate>
                    <tr id="tab" runat="server" class="tdbg">
                        <td class="tdbgleft"><%# Eval("FieldAlias") %>：</td>
                        <td><pec:FieldControl ID="Field" runat="server" /> <%# Eval("Tips") %></td>
                    </tr>
                </ItemTemplate>
            </pec:ExtendedRepeater>
        </table>
        <asp:Button ID="BtnSave" runat="server" Text="保存" OnClick="BtnSave_Click" />
    </form>
</body>
</html>
