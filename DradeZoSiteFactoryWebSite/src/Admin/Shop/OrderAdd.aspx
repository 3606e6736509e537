<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.OrderAdd" %>
<%@ Register TagPrefix="uc" TagName="FloatingDialog" Src="~/Controls/FloatingDialog.ascx" %>
<%@ Register TagPrefix="uc" TagName="AddressPicker" Src="~/Controls/Shop/AddressPicker.ascx" %>
<%@ Register TagPrefix="uc" TagName="SelectAgent" Src="~/Controls/SelectAgent.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>添加订单</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="SmgeRegion" runat="server" />
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <h3><asp:Label ID="LblTitle" runat="server" Text="添加订单" /></h3>
        <table>
            <tr><td>会员名：</td><td><asp:TextBox ID="TxtUserName" runat="server" MaxLength="50" />
                <uc:FloatingDialog ID="FdSelectUser" runat="server" Name="选择会员" Title="选择会员" ShowType="1" Width="500" Height="400" />
                <pe:RequiredFieldValidator ID="ValrUserName" runat="server" ControlToValidate="TxtUserName" Display="Dynamic" ErrorMessage="请填写订单的会员！" /></td></tr>
            <tr><td>收货人：</td><td><asp:TextBox ID="TxtContacterName" runat="server" MaxLength="50" />
                <uc:FloatingDialog ID="FdAddress" runat="server" Name="选择收货地址" Title="收货地址" ShowType="1" Width="500" Height="300" Visible="false" />
                <pe:RequiredFieldValidator ID="ValrContacterName" runat="server" ControlToValidate="TxtContacterName" Display="Dynamic" ErrorMessage="请填写收货人！" /></td></tr>
            <tr><td>收货地址：</td><td><uc:AddressPicker ID="AddressPick" runat="server" /></td></tr>
            <tr><td>邮政编码：</td><td><asp:UpdatePanel ID="UpnlZipCode" runat="server" RenderMode="Inline"><ContentTemplate><asp:TextBox ID="TxtZipCode" runat="server" MaxLength="10" /></ContentTemplate></asp:UpdatePanel>
                <pe:RegexValidator ID="VzipZipCode" runat="server" ControlToValidate="TxtZipCode" ValidateType="ZipCode" Display="Dynamic" ErrorMessage="邮政编码不正确！" />
                <pe:RequiredFieldValidator ID="ValrZipCode" runat="server" ControlToValidate="TxtZipCode" Display="Dynamic" ErrorMessage="请填写邮政编码！" /></td></tr>
            <tr><td>电话：</td><td><asp:TextBox ID="TxtPhone" runat="server" MaxLength="50" />
                <pe:RegexValidator ID="VtelPhone" runat="server" ControlToValidate="TxtPhone" ValidateType="Telephone" Display="Dynamic" ErrorMessage="电话号码不正确！" />
                <asp:CustomValidator ID="ValxPhone" runat="server" Display="Dynamic" ErrorMessage="电话与手机至少填写一个！" OnServerValidate="ValxPhone_ServerValidate" ValidateEmptyText="true" /></td></tr>
            <tr><td>电子邮件：</td><td><asp:TextBox ID="TxtEmail" runat="server" MaxLength="255" />
                <pe:RequiredFieldValidator ID="ValfEmail" runat="server" ControlToValidate="TxtEmail" Display="Dynamic" ErrorMessage="请填写电子邮件！" />
                <pe:RegexValidator ID="VmailEmail" runat="server" ControlToValidate="TxtEmail" ValidateType="Email" Display="Dynamic" ErrorMessage="电子邮件不正确！" /></td></tr>
            <tr><td>手机：</td><td><asp:TextBox ID="TxtMobile" runat="server" MaxLength="50" />
                <pe:RegexValidator ID="VmblMobile" runat="server" ControlToValidate="TxtMobile" ValidateType="Mobile" Display="Dynamic" ErrorMessage="手机号码不正确！" /></td></tr>
            <tr id="TdAgent" runat="server"><td>代理商：</td><td><uc:SelectAgent ID="SelectAgent1" runat="server" /></td></tr>
            <tr><td>送货方式：</td><td><asp:UpdatePanel ID="UpnlDeliverType" runat="server" RenderMode="Inline"><ContentTemplate>
                <asp:DropDownList ID="DropDeliverType" runat="server" DataTextField="TypeName" DataValueField="TypeId" AutoPostBack="true" OnSelectedIndexChanged="DropDeliverType_SelectedIndexChanged" />
                <asp:Label ID="LblDeliverTypeIntro" runat="server" /></ContentTemplate></asp:UpdatePanel></td></tr>
            <tr id="TdPaymentType" runat="server"><td>付款方式：</td><td><asp:UpdatePanel ID="UpnlPaymentType" runat="server" RenderMode="Inline"><ContentTemplate>
                <asp:DropDownList ID="DropPaymentType" runat="server" DataTextField="TypeName" DataValueField="TypeId" AutoPostBack="true" OnSelectedIndexChanged="DropPaymentType_SelectedIndexChanged" />
                <asp:Label ID="LblPaymentTypeIntro" runat="server" /></ContentTemplate></asp:UpdatePanel></td></tr>
            <tr id="TdInvoice" runat="server"><td>发票信息：</td><td><asp:TextBox ID="TxtInvoiceContent" runat="server" TextMode="MultiLine" Rows="3" Columns="50" />
                <asp:CheckBox ID="ChkNeedInvoice" runat="server" Text="需要发票" /></td></tr>
            <tr><td>跟单员：</td><td><asp:TextBox ID="TxtFunctionary" runat="server" ReadOnly="true" />
                <uc:FloatingDialog ID="FdFunctionary" runat="server" Name="选择跟单员" Title="选择跟单员" ShowType="1" Width="500" Height="400" LoadUrl="../User/AdminExport.aspx?JsFunctionName=SetFunctionary" /></td></tr>
            <tr><td>备注：</td><td><asp:TextBox ID="TxtMemo" runat="server" TextMode="MultiLine" Rows="3" Columns="50" /></td></tr>
        </table>
        <asp:UpdatePanel ID="UpnlOrderOption" runat="server"><ContentTemplate>
            <asp:Repeater ID="RepModel" runat="server" OnItemDataBound="RepModel_OnItemDataBound"><ItemTemplate>
                <div id="Tab" runat="server"><%# Eval("FieldAlias") %>：<pec:FieldControl ID="Field" runat="server" ControlType='<%# Eval("FieldType") %>' FieldAlias='<%# Eval("FieldAlias") %>' FieldName='<%# Eval("FieldName") %>' IsAdminManage="true" /></div>
            </ItemTemplate></asp:Repeater>
        </ContentTemplate></asp:UpdatePanel>
        <asp:HiddenField ID="HdnAdminName" runat="server" />
        <asp:HiddenField ID="HdnFunctionary" runat="server" />
        <script type="text/javascript">
            function SetFunctionary(name) {
                document.getElementById('<%= TxtFunctionary.ClientID %>').value = name;
                document.getElementById('<%= HdnFunctionary.ClientID %>').value = name;
            }
        </script>
        <p><pec:ExtendedButton ID="BtnAdd" runat="server" Text="添加订单" OnClick="BtnAdd_Click" />
            <asp:Button ID="BtnCancel" runat="server" Text="返回" CausesValidation="false" OnClick="BtnCancel_Click" /></p>
    </form>
</body>
</html>
