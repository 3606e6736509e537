<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.CompanyControl" %>
<p>企业名称：<asp:TextBox ID="TxtCompanyName" runat="server" Columns="50" />
    <pe:RequiredFieldValidator ID="ValrCompanyName" runat="server" ControlToValidate="TxtCompanyName" Display="Dynamic" ErrorMessage="企业名称不能为空！" /></p>
<p>国家/地区：<asp:TextBox ID="TxtCountry" runat="server" /> 省市/州：<asp:TextBox ID="TxtProvince" runat="server" /> 城市：<asp:TextBox ID="TxtCity" runat="server" /></p>
<p>联系地址：<asp:TextBox ID="TxtAddress" runat="server" Columns="50" /> 邮政编码：<asp:TextBox ID="TxtZipCode" runat="server" /></p>
<p>联系电话：<asp:TextBox ID="TxtPhone" runat="server" /> 传真号码：<asp:TextBox ID="TxtFax" runat="server" /> 公司主页：<asp:TextBox ID="TxtHomepage" runat="server" /></p>
<p>开户银行：<asp:TextBox ID="TxtBankOfDeposit" runat="server" /> 银行帐号：<asp:TextBox ID="TxtBankAccount" runat="server" /> 税号：<asp:TextBox ID="TxtTaxNum" runat="server" /></p>
<p>行业地位：<asp:DropDownList ID="DropStatusInField" runat="server" /> 公司规模：<asp:DropDownList ID="DropCompanySize" runat="server" /> 经营状态：<asp:DropDownList ID="DropManagementForms" runat="server" /></p>
<p>业务范围：<asp:TextBox ID="TxtBusinessScope" runat="server" Columns="50" /></p>
<p>年销售额：<asp:TextBox ID="TxtAnnualSales" runat="server" /> 注册资本：<asp:TextBox ID="TxtRegisteredCapital" runat="server" /></p>
<p>公司简介：<br /><asp:TextBox ID="TxtCompanyIntro" runat="server" TextMode="MultiLine" Rows="4" Columns="60" /></p>
