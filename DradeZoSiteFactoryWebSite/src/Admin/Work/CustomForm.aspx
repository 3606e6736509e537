<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Work.CustomForm" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>自定义表单</title>
    <script type="text/javascript">
        function ChangeImgItemIcon(icon) { document.getElementById('<%= ImgItemIcon.ClientID %>').src = '<%= ResolveUrl("~/Images/ModelIcon/") %>' + icon; }
        function ChangeTxtItemIcon(icon) { document.getElementById('<%= TxtItemIcon.ClientID %>').value = icon; }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <h3><pe:AlternateLiteral ID="AltrTitle" runat="server" Text="添加自定义表单" AlternateText="修改自定义表单" /></h3>
        <table>
            <tr><td>表单名称：</td><td><asp:TextBox ID="TxtModelName" runat="server" />
                <pe:RequiredFieldValidator ID="ValrModelName" runat="server" ControlToValidate="TxtModelName" Display="Dynamic" ErrorMessage="表单名称不能为空！" /></td></tr>
            <tr><td><pe:AlternateLiteral ID="TableNameText" runat="server" Text="数据表名：" AlternateText="数据表名：" /></td>
                <td><asp:Label ID="LblTablePrefix" runat="server" Text="PE_U_" /><asp:TextBox ID="TxtTableName" runat="server" />
                <pe:RequiredFieldValidator ID="ValrTableName" runat="server" ControlToValidate="TxtTableName" Display="Dynamic" ErrorMessage="数据表名不能为空！" />
                <asp:RegularExpressionValidator ID="ValeTableName" runat="server" ControlToValidate="TxtTableName" ValidationExpression="^[A-Za-z0-9_]+$" Display="Dynamic" ErrorMessage="数据表名只能由字母、数字和下划线组成！" /></td></tr>
            <tr><td>项目名称：</td><td><asp:TextBox ID="TxtItemName" runat="server" />
                <pe:RequiredFieldValidator ID="ValrItemName" runat="server" ControlToValidate="TxtItemName" Display="Dynamic" ErrorMessage="项目名称不能为空！" /></td></tr>
            <tr><td>项目单位：</td><td><asp:TextBox ID="TxtItemUnit" runat="server" />
                <pe:RequiredFieldValidator ID="ValrItemUnit" runat="server" ControlToValidate="TxtItemUnit" Display="Dynamic" ErrorMessage="项目单位不能为空！" /></td></tr>
            <tr><td>项目图标：</td><td><asp:TextBox ID="TxtItemIcon" runat="server" /> <asp:Image ID="ImgItemIcon" runat="server" ImageUrl="~/Images/ModelIcon/Default.gif" />
                <asp:DropDownList ID="DrpItemIcon" runat="server" /></td></tr>
            <tr><td>说明：</td><td><asp:TextBox ID="TxtDescription" runat="server" TextMode="MultiLine" Rows="3" Columns="50" />
                <asp:RegularExpressionValidator ID="RegTxtDescription" runat="server" ControlToValidate="TxtDescription" ValidationExpression="^[\s\S]{0,255}$" Display="Dynamic" ErrorMessage="说明不能超过255个字符！" /></td></tr>
            <tr><td>默认模板：</td><td><pec:TemplateSelectControl ID="FileCTemplate" runat="server" /></td></tr>
        </table>
        <asp:HiddenField ID="HdnModelId" runat="server" />
        <asp:HiddenField ID="HdnModelName" runat="server" />
        <asp:HiddenField ID="HdnTableName" runat="server" />
        <p><asp:Button ID="EBtnSubmit" runat="server" Text="保存" OnClick="EBtnSubmit_Click" /></p>
    </form>
</body>
</html>
