<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Editor.Editor.plugins.ShortCutContent.ShortCutContent" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>快捷录入</title>
    <style type="text/css">.tdbgmouseover { background-color: #eef; cursor: pointer; }</style>
    <script type="text/javascript">
        function MouseOver(cell, css) { cell.className = css; }
        function MouseOut(cell) { cell.className = ''; }
        // Inserts the snippet at the caret of the text box that had the focus in the window that opened this one.
        function InsertToEditor(text) {
            var box = window.opener ? window.opener.document.activeElement : null;
            if (box && box.tagName == 'TEXTAREA') {
                var at = box.selectionStart;
                box.value = box.value.substring(0, at) + text + box.value.substring(at);
            }
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <p><asp:DropDownList ID="DropShortCutContent" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropShortCutContent_SelectedIndexChanged">
            <asp:ListItem Value="hide" Text="快捷录入" />
            <asp:ListItem Value="add" Text="添加快捷录入内容" />
            <asp:ListItem Value="modify" Text="修改快捷录入内容" />
        </asp:DropDownList></p>
        <p><asp:Label ID="LblShortCutTip" runat="server" Visible="false" /><pec:ExtendedLiteral ID="ELblShortCutTip" runat="server" Visible="false" /><br />
            <asp:TextBox ID="TxtShortCutContent" runat="server" TextMode="MultiLine" Rows="6" Columns="50" Visible="false" /><br />
            <asp:Button ID="BtnSubmit" runat="server" Text="保存" OnClick="BtnSubmit_Click" Visible="false" /></p>
        <pec:ExtendedLiteral ID="LblShortCutContent" runat="server" />
    </form>
</body>
</html>
