<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ContacterShow" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>联系人信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <table>
            <tr><td>所属客户：</td><td><asp:Label ID="LblClientId" runat="server" /></td><td>上级联系人：</td><td><asp:Label ID="LblParenterId" runat="server" /></td></tr>
            <tr><td>真实姓名：</td><td><asp:Label ID="LblTrueName" runat="server" /></td><td>称谓：</td><td><asp:Label ID="LblTitle" runat="server" /></td></tr>
            <tr><td>所属部门：</td><td><asp:Label ID="LblDepartment" runat="server" /></td><td>职务：</td><td><asp:Label ID="LblPosition" runat="server" /></td></tr>
            <tr><td>负责业务：</td><td><asp:Label ID="LblOperation" runat="server" /></td><td>联系人类型：</td><td><asp:Label ID="LblUserType" runat="server" /></td></tr>
            <tr><td>国家/地区：</td><td><asp:Label ID="LblCountry" runat="server" /></td><td>省市/州：</td><td><asp:Label ID="LblProvince" runat="server" /></td></tr>
            <tr><td>城市：</td><td><asp:Label ID="LblCity" runat="server" /></td><td>联系地址：</td><td><asp:Label ID="LblAddress" runat="server" /></td></tr>
            <tr><td>邮政编码：</td><td><asp:Label ID="LblZipCode" runat="server" /></td><td>办公电话：</td><td><asp:Label ID="LblOfficePhone" runat="server" /></td></tr>
            <tr><td>住宅电话：</td><td><asp:Label ID="LblHomePhone" runat="server" /></td><td>移动电话：</td><td><asp:Label ID="LblMobile" runat="server" /></td></tr>
            <tr><td>传真号码：</td><td><asp:Label ID="LblFax" runat="server" /></td><td>小灵通：</td><td><asp:Label ID="LblPHS" runat="server" /></td></tr>
            <tr><td>相关网址：</td><td><asp:Label ID="LblHomepage" runat="server" /></td><td>电子邮箱：</td><td><asp:Label ID="LblEmail" runat="server" /></td></tr>
            <tr><td>QQ号码：</td><td><asp:Label ID="LblQQ" runat="server" /></td><td>MSN帐号：</td><td><asp:Label ID="LblMSN" runat="server" /></td></tr>
            <tr><td>ICQ号码：</td><td><asp:Label ID="LblICQ" runat="server" /></td><td>雅虎通帐号：</td><td><asp:Label ID="LblYahoo" runat="server" /></td></tr>
            <tr><td>UC帐号：</td><td><asp:Label ID="LblUC" runat="server" /></td><td>Aim帐号：</td><td><asp:Label ID="LblAim" runat="server" /></td></tr>
            <tr><td>出生日期：</td><td><asp:Label ID="LblBirthday" runat="server" /></td><td>证件号码：</td><td><asp:Label ID="LblIDCard" runat="server" /></td></tr>
            <tr><td>籍贯：</td><td><asp:Label ID="LblNativePlace" runat="server" /></td><td>民族：</td><td><asp:Label ID="LblNation" runat="server" /></td></tr>
            <tr><td>性别：</td><td><asp:Label ID="LblSex" runat="server" /></td><td>婚姻状况：</td><td><asp:Label ID="LblMarriage" runat="server" /></td></tr>
            <tr><td>学历：</td><td><asp:Label ID="LblEducation" runat="server" /></td><td>毕业学校：</td><td><asp:Label ID="LblGraduateFrom" runat="server" /></td></tr>
            <tr><td>生活爱好：</td><td><asp:Label ID="LblInterestsOfLife" runat="server" /></td><td>文化爱好：</td><td><asp:Label ID="LblInterestsOfCulture" runat="server" /></td></tr>
            <tr><td>娱乐休闲爱好：</td><td><asp:Label ID="LblInterestsOfAmusement" runat="server" /></td><td>体育爱好：</td><td><asp:Label ID="LblInterestsOfSport" runat="server" /></td></tr>
            <tr><td>其他爱好：</td><td><asp:Label ID="LblInterestsOfOther" runat="server" /></td><td>收入情况：</td><td><asp:Label ID="LblIncome" runat="server" /></td></tr>
            <tr><td>家庭情况：</td><td><asp:Label ID="LblFamily" runat="server" /></td></tr>
        </table>
        <asp:Repeater ID="RptUser" runat="server" OnItemDataBound="RptUser_ItemDataBound">
            <ItemTemplate><p><%# Eval("FieldAlias") %>：<asp:Literal ID="litUserText" runat="server" /></p></ItemTemplate>
        </asp:Repeater>
        <p><pec:ExtendedButton ID="BtnModify" runat="server" Text="修改联系人" Enabled="false" OnClick="BtnSave_Click" /></p>
    </form>
</body>
</html>
