<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Editor.Editor.dialog.fck_ShowUploadFiles" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>已上传的文件</title>
</head>
<body>
    <form id="form1" runat="server">
        <p><pec:ExtendedLiteral ID="ElShowType" runat="server" />
            <asp:Literal ID="Literal10" runat="server" Text="<%$ Resources:DynamicPageResources, Editor_Editor_dialog_fck_ShowUploadFiles_Literal10 %>" />
            <asp:TextBox ID="TxtSearchKeyword" runat="server" />
            <asp:Button ID="BtnSearch" runat="server" Text="<%$ Resources:DynamicPageResources, Editor_Editor_dialog_fck_ShowUploadFiles_BtnSearch %>" /></p>
        <table>
            <asp:Repeater ID="RptFiles" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# GetShowExtension(System.IO.Path.GetExtension((string)Eval("Name")).TrimStart('.')) %></td>
                        <td><%# GetFileContent((string)Eval("Name"), System.IO.Path.GetExtension((string)Eval("Name")).TrimStart('.'), (string)Eval("Path"), showType) %></td>
                        <td><%# Server.HtmlEncode((string)Eval("Name")) %></td>
                        <td><%# Eval("Size") %></td>
                        <td><%# Eval("UploadTime") %></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <pe:AspNetPager ID="Pager" runat="server" PageSize="20" OnPageChanged="Pager_PageChanged" />
    </form>
</body>
</html>
