<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Contents.CommentModify" %>
<%@ Register TagPrefix="uc" TagName="ScoreControl" Src="~/Controls/ScoreControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Label ID="LblCommentTitle" runat="server" Text="修改评论" /></h3>
        <table class="border" width="100%">
            <asp:Label ID="LblUserInfo" runat="server" Visible="false" />
            <tr id="trUser" runat="server" class="tdbg">
                <td class="tdbgleft"><asp:Localize ID="Localize1" runat="server" Text="发表者：" /></td>
                <td><asp:Label ID="LblUserName" runat="server" /></td>
            </tr>
            <tr id="trEmail" runat="server" class="tdbg">
                <td class="tdbgleft"><asp:Localize ID="Localize2" runat="server" Text="电子邮件：" /></td>
                <td><asp:TextBox ID="TxtEmail" runat="server" /></td>
            </tr>
            <tr class="tdbg">
                <td class="tdbgleft"><asp:Localize ID="Localize3" runat="server" Text="评论标题：" /></td>
                <td><asp:TextBox ID="TxtCommentTitle" runat="server" /></td>
            </tr>
            <tr class="tdbg">
                <td class="tdbgleft"><asp:Localize ID="Localize4" runat="server" Text="评论内容：" /></td>
                <td><asp:TextBox ID="TxtCommentContent" runat="server" TextMode="MultiLine" Rows="6" Columns="60" />
                    <pe:RequiredFieldValidator ID="ValrCommentContent" runat="server" ControlToValidate="TxtCommentContent" ErrorMessage="评论内容不能为空" /></td>
            </tr>
            <tr class="tdbg">
                <td class="tdbgleft"><asp:Localize ID="Localize5" runat="server" Text="评分：" /></td>
                <td><uc:ScoreControl ID="ScoreControl" runat="server" /></td>
            </tr>
            <tr class="tdbg">
                <td class="tdbgleft"><asp:Localize ID="Localize6" runat="server" Text="悄悄话：" /></td>
                <td><asp:CheckBox ID="ChkReplyIsPrivate" runat="server" /><asp:Localize ID="Localize7" runat="server" Text="只有管理员可以看到" /></td>
            </tr>
        </table>
        <asp:Localize ID="Localize9" runat="server" />
        <asp:Button ID="BtnSubmit" runat="server" Text="保存" OnClick="BtnSubmit_Click" />
        <asp:Button ID="BtnReset" runat="server" Text="取消" CausesValidation="false" OnClick="BtnReset_Click" />
    </form>
</body>
</html>
