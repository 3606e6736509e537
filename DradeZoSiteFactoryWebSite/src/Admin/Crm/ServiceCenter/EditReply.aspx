<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ServiceCenter.EditReply" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改回复</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <p>回复内容：<pe:PEeditor ID="EditQuestionContent" runat="server" />
            <pe:FckEditorValidator ID="FckEditorValidator1" runat="server" ControlToValidate="EditQuestionContent" Display="Dynamic" ErrorMessage="回复内容不能为空！" /></p>
        <p><asp:CheckBox ID="ChkIsReplace" runat="server" Text="把回复人改为我" /></p>
        <asp:HiddenField ID="HdnQuestionId" runat="server" />
        <asp:HiddenField ID="HdnReplyId" runat="server" />
        <p><asp:Button ID="BtnSave" runat="server" Text="保存修改" OnClick="BtnSave_Click" />
            <asp:Button ID="btnReturn" runat="server" Text="返回" CausesValidation="false" OnClientClick="history.back();return false;" /></p>
    </form>
</body>
</html>
