<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.School" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>学校信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <h3><pe:AlternateLiteral ID="AltrTitle" runat="server" Text="添加学校" AlternateText="修改学校" /></h3>
        <p>学校名称：<asp:TextBox ID="TxtSchoolName" runat="server" />
            <pe:RequiredFieldValidator ID="ValrschoolName" runat="server" ControlToValidate="TxtSchoolName" Display="Dynamic" ErrorMessage="学校名称不能为空！" />
            <asp:RegularExpressionValidator ID="rglvshcool" runat="server" ControlToValidate="TxtSchoolName" Display="Dynamic"
                ValidationExpression="^.{1,100}$" ErrorMessage="学校名称不能超过100个字符！" /></p>
        <p>学校编号：<asp:TextBox ID="TxtSchoolCode" runat="server" MaxLength="20" />
            <pe:RequiredFieldValidator ID="ValrSchoolCode" runat="server" ControlToValidate="TxtSchoolCode" Display="Dynamic" ErrorMessage="学校编号不能为空！" /></p>
        <p>学校简介：<asp:TextBox ID="TxtDescription" runat="server" TextMode="MultiLine" Rows="4" Columns="50" /></p>
        <p><input id="ChkIsDisabled" type="checkbox" runat="server" /><label for="ChkIsDisabled">禁用此学校</label></p>
        <p><pe:AlternateButton ID="BtnSubmit" runat="server" Text="添加" AlternateText="保存修改" OnClick="BtnSubmit_Click" /></p>
    </form>
</body>
</html>
