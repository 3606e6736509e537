<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ClientComplexSearch" %>
<%@ Register TagPrefix="uc" TagName="RegionControl" Src="~/Controls/RegionControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>客户高级搜索</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <table>
            <tr><td>客户名称：</td><td><asp:TextBox ID="TxtClientName" runat="server" /></td></tr>
            <tr><td>客户编号：</td><td><asp:TextBox ID="TxtClientNum" runat="server" /></td></tr>
            <tr><td>助记名称：</td><td><asp:TextBox ID="TxtShortedForm" runat="server" /></td></tr>
            <tr><td>上级客户：</td><td><pec:CrmSelectControl ID="ClientSelect" runat="server" FileUrl="~/Admin/Crm/ClientList.aspx" /></td></tr>
            <tr><td>所有者：</td><td><pec:CrmSelectControl ID="TxtOwner" runat="server" /></td></tr>
            <tbody id="TBodyClient" runat="server">
                <tr><td>市场区域：</td><td><asp:DropDownList ID="DropArea" runat="server" /></td></tr>
                <tr><td>客户行业：</td><td><asp:DropDownList ID="DropClientField" runat="server" /></td></tr>
                <tr><td>客户阶段：</td><td><asp:DropDownList ID="DropPhaseType" runat="server" /></td></tr>
                <tr><td>客户组别：</td><td><asp:DropDownList ID="DropGroupID" runat="server" /></td></tr>
                <tr><td>价值评估：</td><td><asp:DropDownList ID="DropValueLevel" runat="server" /></td></tr>
                <tr><td>信用等级：</td><td><asp:DropDownList ID="DropCreditLevel" runat="server" /></td></tr>
                <tr><td>关系等级：</td><td><asp:DropDownList ID="DropConnectionLevel" runat="server" /></td></tr>
                <tr><td>重要程度：</td><td><asp:DropDownList ID="DropImportance" runat="server" /></td></tr>
                <tr><td>客户来源：</td><td><asp:DropDownList ID="DropSourceType" runat="server" /></td></tr>
            </tbody>
            <tr><td>客户类别：</td><td><asp:RadioButton ID="RadClientTypeAll" runat="server" GroupName="ClientType" Text="所有客户" Checked="true" />
                <asp:RadioButton ID="RadClientTypeCompany" runat="server" GroupName="ClientType" Text="企业客户" />
                <asp:RadioButton ID="RadClientTypePerson" runat="server" GroupName="ClientType" Text="个人客户" /></td></tr>
            <tr><td>地区：</td><td><uc:RegionControl ID="Region1" runat="server" /></td></tr>
            <tr><td>联系地址：</td><td><asp:TextBox ID="TxtAddress" runat="server" /></td></tr>
            <tr><td>邮政编码：</td><td><asp:TextBox ID="TxtZipCode" runat="server" /><pe:RegexValidator ID="VzipZipCode" runat="server" ControlToValidate="TxtZipCode" ValidateType="ZipCode" Display="Dynamic" /></td></tr>
            <tbody id="TBodyCompany" runat="server">
                <tr><td>电话：</td><td><asp:TextBox ID="TxtPhone" runat="server" /></td></tr>
                <tr><td>传真：</td><td><asp:TextBox ID="TxtFax" runat="server" /></td></tr>
                <tr><td>开户银行：</td><td><asp:TextBox ID="TxtBankOfDeposit" runat="server" /></td></tr>
                <tr><td>银行账户：</td><td><asp:TextBox ID="TxtBankAccount" runat="server" /></td></tr>
                <tr><td>税号：</td><td><asp:TextBox ID="TxtTaxNum" runat="server" /></td></tr>
                <tr><td>相关网址：</td><td><asp:TextBox ID="TxtHomepage" runat="server" /></td></tr>
                <tr><td>行业地位：</td><td><asp:DropDownList ID="DropStatusInField" runat="server" /></td></tr>
                <tr><td>公司规模：</td><td><asp:DropDownList ID="DropCompanySize" runat="server" /></td></tr>
                <tr><td>业务范围：</td><td><asp:TextBox ID="TxtBusinessScope" runat="server" /></td></tr>
                <tr><td>年销售额：</td><td><asp:DropDownList ID="DropAnnualSales" runat="server"><asp:ListItem Value="=">等于</asp:ListItem><asp:ListItem Value="&gt;">大于</asp:ListItem><asp:ListItem Value="&lt;">小于</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="TxtAnnualSales" runat="server" /><asp:RangeValidator ID="rangAnnualSales" runat="server" ControlToValidate="TxtAnnualSales" Type="Double" MinimumValue="0" MaximumValue="100000000" Display="Dynamic" ErrorMessage="请输入数字！" /></td></tr>
                <tr><td>经营状态：</td><td><asp:DropDownList ID="DropManagementForms" runat="server" /></td></tr>
                <tr><td>注册资本：</td><td><asp:DropDownList ID="DropRegisteredCapital" runat="server"><asp:ListItem Value="=">等于</asp:ListItem><asp:ListItem Value="&gt;">大于</asp:ListItem><asp:ListItem Value="&lt;">小于</asp:ListItem></asp:DropDownList>
                    <asp:TextBox ID="TxtRegisteredCapital" runat="server" /><asp:RangeValidator ID="rangRegisteredCapital" runat="server" ControlToValidate="TxtRegisteredCapital" Type="Double" MinimumValue="0" MaximumValue="100000000" Display="Dynamic" ErrorMessage="请输入数字！" /></td></tr>
            </tbody>
            <tbody id="TBodyPerson" runat="server">
                <tr><td>办公电话：</td><td><asp:TextBox ID="TxtOfficePhone" runat="server" /></td></tr>
                <tr><td>住宅电话：</td><td><asp:TextBox ID="TxtHomePhone" runat="server" /></td></tr>
                <tr><td>移动电话：</td><td><asp:TextBox ID="TxtMobile" runat="server" /></td></tr>
                <tr><td>传真号码：</td><td><asp:TextBox ID="TxtContacterFax" runat="server" /></td></tr>
                <tr><td>小灵通：</td><td><asp:TextBox ID="TxtPHS" runat="server" /></td></tr>
                <tr><td>相关网址：</td><td><asp:TextBox ID="TxtHomepage0" runat="server" /></td></tr>
                <tr><td>电子邮箱：</td><td><asp:TextBox ID="TxtEmail" runat="server" /></td></tr>
                <tr><td>QQ号码：</td><td><asp:TextBox ID="TxtQQ" runat="server" /></td></tr>
                <tr><td>MSN帐号：</td><td><asp:TextBox ID="TxtMSN" runat="server" /></td></tr>
                <tr><td>ICQ号码：</td><td><asp:TextBox ID="TxtICQ" runat="server" /></td></tr>
                <tr><td>雅虎通帐号：</td><td><asp:TextBox ID="TxtYahoo" runat="server" /></td></tr>
                <tr><td>UC帐号：</td><td><asp:TextBox ID="TxtUC" runat="server" /></td></tr>
                <tr><td>Aim帐号：</td><td><asp:TextBox ID="TxtAim" runat="server" /></td></tr>
                <tr><td>单位名称：</td><td><asp:TextBox ID="TxtCompany" runat="server" /></td></tr>
                <tr><td>所属部门：</td><td><asp:TextBox ID="TxtDepartment" runat="server" /></td></tr>
                <tr><td>职务：</td><td><asp:TextBox ID="TxtPosition" runat="server" /></td></tr>
                <tr><td>负责业务：</td><td><asp:TextBox ID="TxtOperation" runat="server" /></td></tr>
                <tr><td>称谓：</td><td><asp:TextBox ID="TxtTitle" runat="server" /></td></tr>
                <tr><td>单位地址：</td><td><asp:TextBox ID="TxtCompanyAddress" runat="server" /></td></tr>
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
