<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.Grade" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>年级信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <h3><pe:AlternateLiteral ID="AltrTitle" runat="server" Text="添加年级" AlternateText="修改年级" /></h3>
        <p>所属学校：<asp:Label ID="lblSchoolName" runat="server" /></p>
        <p>年级名称：<asp:TextBox ID="TxtGradeName" runat="server" MaxLength="100" />
            <pe:RequiredFieldValidator ID="ValrgradeName" runat="server" ControlToValidate="TxtGradeName" Display="Dynamic" ErrorMessage="年级名称不能为空！" /></p>
        <p>年级编号：<asp:TextBox ID="TxtGradeCode" runat="server" MaxLength="50" />
            <pe:RequiredFieldValidator ID="ValrGradeCode" runat="server" ControlToValidate="TxtGradeCode" Display="Dynamic" ErrorMessage="年级编号不能为空！" /></p>
        <p>入学年份：<select id="selectEnfollYear" runat="server">
            <option>2000</option><option>2001</option><option>2002</option><option>2003</option><option>2004</option>
            <option>2005</option><option>2006</option><option>2007</option><option>2008</option><option>2009</option>
            <option>2010</option><option>2011</option><option>2012</option><option>2013</option><option>2014</option>
            <option>2015</option><option>2016</option><option>2017</option><option>2018</option><option>2019</option>
            <option>2020</option><option>2021</option><option>2022</option><option>2023</option><option>2024</option>
            <option>2025</option><option>2026</option><option>2027</option><option>2028</option><option>2029</option>
            <option>2030</option>
        </select></p>
        <p>年级状态：<asp:RadioButtonList ID="RadlStatus" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"
            AutoPostBack="true" OnSelectedIndexChanged="RadlStatus_OnSelectedIndexChanged">
            <asp:ListItem Value="1" Selected="True">在读</asp:ListItem>
            <asp:ListItem Value="2">毕业</asp:ListItem>
            <asp:ListItem Value="3">其它</asp:ListItem>
        </asp:RadioButtonList> <asp:Label ID="lblMsg" runat="server" ForeColor="Red" /></p>
        <p><pe:AlternateButton ID="BtnSubmit" runat="server" Text="添加" AlternateText="保存修改" OnClick="BtnSubmit_Click" />
            <asp:Button ID="btnreturn" runat="server" Text="返回" CausesValidation="false" OnClick="btnreturn_Click" /></p>
    </form>
</body>
</html>
