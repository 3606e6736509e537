<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.Crm.LiaisonInformation" %>
<table>
    <tr><td>国家/地区：</td><td><asp:TextBox ID="TxtCountry" runat="server" /></td><td>省市/州：</td><td><asp:TextBox ID="TxtProvince" runat="server" /></td></tr>
    <tr><td>城市：</td><td><asp:TextBox ID="TxtCity" runat="server" /></td><td>邮政编码：</td><td><asp:TextBox ID="TxtZipCode" runat="server" /></td></tr>
    <tr><td>联系地址：</td><td colspan="3"><asp:TextBox ID="TxtAddress" runat="server" Columns="60" /></td></tr>
    <tr><td>办公电话：</td><td><asp:TextBox ID="TxtOfficePhone" runat="server" /></td><td>住宅电话：</td><td><asp:TextBox ID="TxtHomePhone" runat="server" /></td></tr>
    <tr><td>移动电话：</td><td><asp:TextBox ID="TxtMobile" runat="server" /></td><td>传真号码：</td><td><asp:TextBox ID="TxtFax" runat="server" /></td></tr>
    <tr><td>小灵通：</td><td><asp:TextBox ID="TxtPhs" runat="server" /></td><td>电子邮箱：</td><td><asp:TextBox ID="TxtEmail" runat="server" />
        <asp:RegularExpressionValidator ID="VmailEmail" runat="server" ControlToValidate="TxtEmail" Display="Dynamic"
            ValidationExpression="^[\w.+-]+@[\w-]+(\.[\w-]+)+$" ErrorMessage="电子邮箱的格式不正确！" /></td></tr>
    <tr><td>相关网址：</td><td colspan="3"><asp:TextBox ID="TxtHomepage" runat="server" Columns="60" /></td></tr>
    <tr><td>QQ号码：</td><td><asp:TextBox ID="TxtQQ" runat="server" /></td><td>MSN帐号：</td><td><asp:TextBox ID="TxtMsn" runat="server" /></td></tr>
    <tr><td>ICQ号码：</td><td><asp:TextBox ID="TxtIcq" runat="server" /></td><td>雅虎通帐号：</td><td><asp:TextBox ID="TxtYahoo" runat="server" /></td></tr>
    <tr><td>UC帐号：</td><td><asp:TextBox ID="TxtUC" runat="server" /></td><td>Aim帐号：</td><td><asp:TextBox ID="TxtAim" runat="server" /></td></tr>
</table>
