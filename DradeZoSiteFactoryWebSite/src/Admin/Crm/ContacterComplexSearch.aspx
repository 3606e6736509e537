<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ContacterComplexSearch" %>
<%@ Register TagPrefix="uc" TagName="RegionControl" Src="~/Controls/RegionControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>联系人高级搜索</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <table>
            <tr><td>所属客户：</td><td><pec:CrmSelectControl ID="ClientSelect" runat="server" FileUrl="~/Admin/Crm/ClientList.aspx" /></td></tr>
            <tr><td>上级联系人：</td><td><pec:CrmSelectControl ID="SelectContacter" runat="server" FileUrl="~/Admin/Crm/ContacterList.aspx" /></td></tr>
            <tr><td>联系人类型：</td><td><asp:RadioButtonList ID="RadlUserType" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="-1" Selected="True">不限</asp:ListItem><asp:ListItem Value="0">主联系人</asp:ListItem><asp:ListItem Value="1">个人客户</asp:ListItem><asp:ListItem Value="2">其他联系人</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>地区：</td><td><uc:RegionControl ID="Region1" runat="server" /></td></tr>
            <tbody id="TBodyPerson" runat="server">
                <tr><td>真实姓名：</td><td><asp:TextBox ID="TxtTrueName" runat="server" /></td></tr>
                <tr><td>所属部门：</td><td><asp:TextBox ID="TxtDepartment" runat="server" /></td></tr>
                <tr><td>称谓：</td><td><asp:TextBox ID="TxtTitle" runat="server" /></td></tr>
                <tr><td>负责业务：</td><td><asp:TextBox ID="TxtOperation" runat="server" /></td></tr>
                <tr><td>职务：</td><td><asp:TextBox ID="TxtPosition" runat="server" /></td></tr>
                <tr><td>联系地址：</td><td><asp:TextBox ID="TxtAddress" runat="server" /></td></tr>
                <tr><td>邮政编码：</td><td><asp:TextBox ID="TxtZipCode" runat="server" /><pe:RegexValidator ID="VzipZipCode" runat="server" ControlToValidate="TxtZipCode" ValidateType="ZipCode" Display="Dynamic" /></td></tr>
                <tr><td>办公电话：</td><td><asp:TextBox ID="TxtOfficePhone" runat="server" /></td></tr>
                <tr><td>住宅电话：</td><td><asp:TextBox ID="TxtHomePhone" runat="server" /></td></tr>
                <tr><td>移动电话：</td><td><asp:TextBox ID="TxtMobile" runat="server" /></td></tr>
                <tr><td>传真号码：</td><td><asp:TextBox ID="TxtFax" runat="server" /></td></tr>
                <tr><td>小灵通：</td><td><asp:TextBox ID="TxtPHS" runat="server" /></td></tr>
                <tr><td>相关网址：</td><td><asp:TextBox ID="TxtHomepage" runat="server" /></td></tr>
                <tr><td>电子邮箱：</td><td><asp:TextBox ID="TxtEmail" runat="server" /></td></tr>
                <tr><td>QQ号码：</td><td><asp:TextBox ID="TxtQQ" runat="server" /></td></tr>
                <tr><td>MSN帐号：</td><td><asp:TextBox ID="TxtMSN" runat="server" /></td></tr>
                <tr><td>ICQ号码：</td><td><asp:TextBox ID="TxtICQ" runat="server" /></td></tr>
                <tr><td>雅虎通帐号：</td><td><asp:TextBox ID="TxtYahoo" runat="server" /></td></tr>
                <tr><td>UC帐号：</td><td><asp:TextBox ID="TxtUC" runat="server" /></td></tr>
                <tr><td>Aim帐号：</td><td><asp:TextBox ID="TxtAim" runat="server" /></td></tr>
                <tr><td>证件号码：</td><td><asp:TextBox ID="TxtIDCard" runat="server" /></td></tr>
                <tr><td>籍贯：</td><td><asp:TextBox ID="TxtNativePlace" runat="server" /></td></tr>
                <tr><td>民族：</td><td><asp:TextBox ID="TxtNation" runat="server" /></td></tr>
                <tr><td>毕业学校：</td><td><asp:TextBox ID="TxtGraduateFrom" runat="server" /></td></tr>
                <tr><td>生活爱好：</td><td><asp:TextBox ID="TxtInterestsOfLife" runat="server" /></td></tr>
                <tr><td>文化爱好：</td><td><asp:TextBox ID="TxtInterestsOfCulture" runat="server" /></td></tr>
                <tr><td>娱乐休闲爱好：</td><td><asp:TextBox ID="TxtInterestsOfAmusement" runat="server" /></td></tr>
                <tr><td>体育爱好：</td><td><asp:TextBox ID="TxtInterestsOfSport" runat="server" /></td></tr>
                <tr><td>其他爱好：</td><td><asp:TextBox ID="TxtInterestsOfOther" runat="server" /></td></tr>
                <tr><td>家庭情况：</td><td><asp:TextBox ID="TxtFamily" runat="server" /></td></tr>
                <tr><td>出生日期：</td><td><pe:DatePicker ID="DpkBirthday" runat="server" /><pe:RegexValidator ID="Vdate" runat="server" ControlToValidate="DpkBirthday" ValidateType="Date" Display="Dynamic" /></td></tr>
                <tr><td>性别：</td><td><asp:RadioButtonList ID="RadlSex" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="-1" Selected="True">不限</asp:ListItem><asp:ListItem Value="0">保密</asp:ListItem><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="2">女</asp:ListItem></asp:RadioButtonList></td></tr>
                <tr><td>婚姻状况：</td><td><asp:RadioButtonList ID="RadlMarriage" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="-1" Selected="True">不限</asp:ListItem><asp:ListItem Value="0">保密</asp:ListItem><asp:ListItem Value="1">未婚</asp:ListItem><asp:ListItem Value="2">已婚</asp:ListItem><asp:ListItem Value="3">离异</asp:ListItem></asp:RadioButtonList></td></tr>
                <tr><td>学历：</td><td><asp:DropDownList ID="DropEducation" runat="server" /></td></tr>
                <tr><td>收入情况：</td><td><asp:DropDownList ID="DropIncome" runat="server" /></td></tr>
            </tbody>
        </table>
        <p><asp:Button ID="BtnSearch" runat="server" Text="搜索" OnClick="BtnSearch_Click" /></p>
    </form>
</body>
</html>
