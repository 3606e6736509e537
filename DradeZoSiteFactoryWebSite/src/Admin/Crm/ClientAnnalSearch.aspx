<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ClientAnnalSearch" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>联系记录高级搜索</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <h3><asp:Label ID="labTitle" runat="server" Text="联系记录高级搜索" /></h3>
        <p>客户名称：<asp:TextBox ID="txtClientName" runat="server" /> 联系人：<asp:TextBox ID="txtContacter" runat="server" /> 录入者：<asp:TextBox ID="txtInputer" runat="server" /></p>
        <p>联系方式：<asp:RadioButtonList ID="RadlRelationType" runat="server" RepeatDirection="Horizontal" /></p>
        <p>联系日期：<pe:DatePicker ID="DpkRelationTime" runat="server" />
            <asp:CompareValidator ID="ValRelationTime" runat="server" ControlToValidate="DpkRelationTime" Operator="DataTypeCheck" Type="Date" Display="Dynamic" ErrorMessage="请输入日期！" /></p>
        <p>记录日期：<pe:DatePicker ID="DpkAnnalTime" runat="server" />
            <asp:CompareValidator ID="ValAnnalTime" runat="server" ControlToValidate="DpkAnnalTime" Operator="DataTypeCheck" Type="Date" Display="Dynamic" ErrorMessage="请输入日期！" /></p>
        <p><asp:Button ID="BtnSearch" runat="server" Text="搜索" OnClick="BtnSearch_Click" PostBackUrl="ClientAnnalManage.aspx" /></p>
    </form>
</body>
</html>
