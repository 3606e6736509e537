<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.EditQuestion" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改客户问题</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <p>产品版本：<asp:DropDownList ID="DropProductVersion" runat="server" />
            <pe:RequiredFieldValidator ID="ValrProductVersion" runat="server" ControlToValidate="DropProductVersion" InitialValue="0" Display="Dynamic" ErrorMessage="请选择产品版本！" /></p>
        <p>数据库类型：<asp:DropDownList ID="DropDBType" runat="server" />
            <pe:RequiredFieldValidator ID="ValrDb" runat="server" ControlToValidate="DropDBType" InitialValue="0" Display="Dynamic" ErrorMessage="请选择数据库类型！" /></p>
        <p>操作系统：<asp:DropDownList ID="DropSystemType" runat="server" />
            <pe:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="DropSystemType" InitialValue="0" Display="Dynamic" ErrorMessage="请选择操作系统！" /></p>
        <p>杀毒软件：<asp:TextBox ID="TxtAntiVirus" runat="server" /></p>
        <p>防火墙：<asp:TextBox ID="TxtFireWall" runat="server" /></p>
        <p>错误代码：<asp:TextBox ID="TxtErrorCode" runat="server" /></p>
        <p>问题类型：<asp:DropDownList ID="DropQuestionType" runat="server" DataTextField="TypeName" DataValueField="TypeId" OnDataBound="DropDownList_DataBound" />
            <pe:RequiredFieldValidator ID="ValrQuestionType" runat="server" ControlToValidate="DropQuestionType" InitialValue="0" Display="Dynamic" ErrorMessage="请选择问题类型！" /></p>
        <p>错误提示：<asp:TextBox ID="TxtErrorText" runat="server" TextMode="MultiLine" Rows="3" Columns="50" /></p>
        <p>出错网址：<asp:TextBox ID="TxtUrl" runat="server" Columns="50" />
            <pe:RequiredFieldValidator ID="ValrUrl" runat="server" ControlToValidate="TxtUrl" Display="Dynamic" ErrorMessage="出错网址不能为空！" />
            <asp:RegularExpressionValidator ID="ValeUrl" runat="server" ControlToValidate="TxtUrl" Display="Dynamic" ValidationExpression="^https?://.+$" ErrorMessage="请输入以 http:// 开头的网址！" /></p>
        <p>问题标题：<asp:TextBox ID="TxtQuestionTitle" runat="server" Columns="50" />
            <pe:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TxtQuestionTitle" Display="Dynamic" ErrorMessage="问题标题不能为空！" /></p>
        <p>问题内容：<pe:PEeditor ID="TxtQuestionContent" runat="server" />
            <pe:FckEditorValidator ID="FckEditorValidator1" runat="server" ControlToValidate="TxtQuestionContent" Display="Dynamic" ErrorMessage="问题内容不能为空！" /></p>
        <p><asp:CheckBox ID="ChkIsPublic" runat="server" Text="不公开此问题" /></p>
        <p><asp:Button ID="ButSubmit" runat="server" Text="保存修改" OnClick="ButSubmit_Click" />
            <asp:Button ID="BtnCancel" runat="server" Text="返回" CausesValidation="false" OnClientClick="history.back();return false;" /></p>
    </form>
</body>
</html>
