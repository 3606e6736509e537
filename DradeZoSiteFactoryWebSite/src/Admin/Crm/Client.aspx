<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ClientUI" %>
<%@ Register TagPrefix="uc" TagName="RegionControl" Src="~/Controls/RegionControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="LiaisonInformation" Src="~/Controls/Crm/LiaisonInformation.ascx" %>
<%@ Register TagPrefix="uc" TagName="PersonalInformation" Src="~/Controls/Crm/PersonalInformation.ascx" %>
<%@ Register TagPrefix="uc" TagName="MainContacter" Src="~/Controls/Crm/MainContacter.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>客户资料</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="SmgeRegion" runat="server" />
        <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate><pec:ExtendedLabel ID="LblError" runat="server" Visible="false" /></ContentTemplate></asp:UpdatePanel>
        <h4>基本信息</h4>
        <table>
            <tr><td>客户名称：</td><td><asp:TextBox ID="TxtClientName" runat="server" Columns="40" />
                <pe:RequiredFieldValidator ID="ValrClientName" runat="server" ControlToValidate="TxtClientName" Display="Dynamic" ErrorMessage="客户名称不能为空！" /></td></tr>
            <tr><td>客户编号：</td><td><asp:TextBox ID="TxtClientNum" runat="server" /></td></tr>
            <tr><td>助记名称：</td><td><asp:TextBox ID="TxtShortedForm" runat="server" />
                <pe:RequiredFieldValidator ID="ValrShortedForm" runat="server" ControlToValidate="TxtShortedForm" Display="Dynamic" ErrorMessage="助记名称不能为空！" /></td></tr>
            <tr><td>上级客户：</td><td><pec:CrmSelectControl ID="ClientSelect" runat="server" FileUrl="~/Admin/Crm/ClientList.aspx" /></td></tr>
            <tr><td>客户类别：</td><td><asp:RadioButtonList ID="RadlClientType" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="RadlClientType_SelectedIndexChanged">
                <asp:ListItem Value="0">企业客户</asp:ListItem><asp:ListItem Value="1">个人客户</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr id="Owner" runat="server" visible="false"><td>所有者：</td><td><pec:CrmSelectControl ID="SelectOwner" runat="server" /></td></tr>
            <tr><td>市场区域：</td><td><asp:DropDownList ID="DropArea" runat="server" /> 客户行业：<asp:DropDownList ID="DropClientField" runat="server" /></td></tr>
            <tr><td>价值评估：</td><td><asp:DropDownList ID="DropValueLevel" runat="server" /> 信用等级：<asp:DropDownList ID="DropCreditLevel" runat="server" /></td></tr>
            <tr><td>重要程度：</td><td><asp:DropDownList ID="DropImportance" runat="server" /> 关系等级：<asp:DropDownList ID="DropConnectionLevel" runat="server" /></td></tr>
            <tr><td>客户来源：</td><td><asp:DropDownList ID="DropSourceType" runat="server" /><asp:CustomValidator ID="ValxSourceType" runat="server" ControlToValidate="DropSourceType" Display="Dynamic" />
                客户阶段：<asp:DropDownList ID="DropPhaseType" runat="server" /><asp:CustomValidator ID="ValxPhaseType" runat="server" ControlToValidate="DropPhaseType" Display="Dynamic" />
                客户组别：<asp:DropDownList ID="DropGroupID" runat="server" /><asp:CustomValidator ID="ValxGroupID" runat="server" ControlToValidate="DropGroupID" Display="Dynamic" /></td></tr>
        </table>
        <div style="<%= IsShow(0) %>">
            <h4>企业资料</h4>
            <table>
                <tr><td>地区：</td><td><uc:RegionControl ID="Region" runat="server" /></td></tr>
                <tr><td>联系地址：</td><td><asp:TextBox ID="TxtAddress" runat="server" Columns="50" /> 邮政编码：<asp:TextBox ID="TxtZipCode" runat="server" />
                    <pe:RegexValidator ID="VzipZipCode" runat="server" ControlToValidate="TxtZipCode" ValidateType="ZipCode" Display="Dynamic" /></td></tr>
                <tr><td>电话：</td><td><asp:TextBox ID="TxtPhone" runat="server" /><pe:RegexValidator ID="VtelPhone" runat="server" ControlToValidate="TxtPhone" ValidateType="Telephone" Display="Dynamic" />
                    传真：<asp:TextBox ID="TxtFax1" runat="server" /><pe:RegexValidator ID="VtelFax" runat="server" ControlToValidate="TxtFax1" ValidateType="Telephone" Display="Dynamic" /></td></tr>
                <tr><td>开户银行：</td><td><asp:TextBox ID="TxtBankOfDeposit" runat="server" /> 银行账户：<asp:TextBox ID="TxtBankAccount" runat="server" /> 税号：<asp:TextBox ID="TxtTaxNum" runat="server" /></td></tr>
                <tr><td>相关网址：</td><td><asp:TextBox ID="TxtHomepage1" runat="server" Columns="50" />
                    <asp:RegularExpressionValidator ID="regHomePage" runat="server" ControlToValidate="TxtHomepage1" ValidationExpression="^https?://.+$" Display="Dynamic" ErrorMessage="请输入以 http:// 开头的网址！" /></td></tr>
                <tr><td>行业地位：</td><td><asp:DropDownList ID="DropStatusInField" runat="server" /> 公司规模：<asp:DropDownList ID="DropCompanySize" runat="server" />
                    经营状态：<asp:DropDownList ID="DropManagementForms" runat="server" /></td></tr>
                <tr><td>业务范围：</td><td><asp:TextBox ID="TxtBusinessScope" runat="server" Columns="50" /></td></tr>
                <tr><td>年销售额：</td><td><asp:TextBox ID="TxtAnnualSales" runat="server" />万元
                    <asp:RangeValidator ID="rangAnnualSales" runat="server" ControlToValidate="TxtAnnualSales" Type="Double" MinimumValue="0" MaximumValue="100000000" Display="Dynamic" ErrorMessage="请输入数字！" />
                    注册资本：<asp:TextBox ID="TxtRegisteredCapital" runat="server" />万元
                    <asp:RangeValidator ID="rangRegisteredCapital" runat="server" ControlToValidate="TxtRegisteredCapital" Type="Double" MinimumValue="0" MaximumValue="100000000" Display="Dynamic" ErrorMessage="请输入数字！" /></td></tr>
            </table>
            <asp:UpdatePanel ID="UpnlCompany" runat="server"><ContentTemplate>
                <asp:Repeater ID="RepCompanyModel" runat="server" OnItemDataBound="RepCompanyModel_OnItemDataBound">
                    <ItemTemplate><div id="Tab" runat="server"><%# Eval("FieldAlias") %>：<pec:FieldControl ID="Field" runat="server" /></div></ItemTemplate>
                </asp:Repeater>
            </ContentTemplate></asp:UpdatePanel>
            <h4>主联系人</h4>
            <uc:MainContacter ID="MainContacter1" runat="server" />
        </div>
        <div style="<%= IsShow(1) %>">
            <h4>个人资料</h4>
            <table>
                <tr><td>单位名称：</td><td><asp:TextBox ID="TxtCompany" runat="server" /> 所属部门：<asp:TextBox ID="TxtDepartment" runat="server" /></td></tr>
                <tr><td>职务：</td><td><asp:TextBox ID="TxtPosition" runat="server" /> 负责业务：<asp:TextBox ID="TxtOperation" runat="server" /> 称谓：<asp:TextBox ID="TxtTitle" runat="server" /></td></tr>
                <tr><td>单位地址：</td><td><asp:TextBox ID="TxtCompanyAddress" runat="server" Columns="50" /></td></tr>
            </table>
            <uc:LiaisonInformation ID="LiaisonInformation1" runat="server" />
            <uc:PersonalInformation ID="PersonalInformation1" runat="server" />
            <asp:UpdatePanel ID="UpnlChildProducts" runat="server"><ContentTemplate>
                <asp:Repeater ID="RepModel" runat="server" OnItemDataBound="RepModel_OnItemDataBound">
                    <ItemTemplate><div id="Tab" runat="server"><%# Eval("FieldAlias") %>：<pec:FieldControl ID="Field" runat="server" /></div></ItemTemplate>
                </asp:Repeater>
            </ContentTemplate></asp:UpdatePanel>
        </div>
        <p>备注：<br /><asp:TextBox ID="TxtRemark" runat="server" TextMode="MultiLine" Rows="3" Columns="60" /></p>
        <asp:HiddenField ID="HdnClientId" runat="server" />
        <asp:HiddenField ID="HdnContacterId" runat="server" />
        <asp:HiddenField ID="HdnCompanyId" runat="server" />
        <asp:HiddenField ID="HdnAction" runat="server" />
        <asp:HiddenField ID="HdnAdminName" runat="server" />
        <asp:HiddenField ID="HdnClientType" runat="server" />
        <p><pec:ExtendedButton ID="BtnSave" runat="server" Text="保存客户资料" OnClick="BtnSave_Click" /></p>
    </form>
</body>
</html>
