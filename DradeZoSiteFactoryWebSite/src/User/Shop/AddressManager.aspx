<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Shop.AddressManager" %>
<%@ Register TagPrefix="uc" TagName="UserAccordionNavigation" Src="~/Controls/UserAccordionNavigation.ascx" %>
<%@ Register TagPrefix="uc" TagName="AddressPicker" Src="~/Controls/Shop/AddressPicker.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <uc:UserAccordionNavigation ID="UserCenterNavigation" runat="server" />
        <pe:ExtendedSiteMapPath ID="YourPosition" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <pe:ExtendedGridView ID="EgvAddress" runat="server" DataSourceID="OdsAddress" AutoGenerateColumns="false" DataKeyNames="AddressId"
                    EmptyDataText="没有收货地址！" OnRowDataBound="EgvAddress_RowDataBound" OnRowCommand="EgvAddress_RowCommand">
                    <Columns>
                        <asp:BoundField HeaderText="收货人" DataField="ConsigneeName" />
                        <asp:TemplateField HeaderText="地区"><ItemTemplate><asp:Label ID="LblArea" runat="server" Text='<%# Eval("Province") + "" + Eval("City") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="地址"><ItemTemplate><asp:Label ID="LblAddress" runat="server" /></ItemTemplate></asp:TemplateField>
                        <asp:BoundField HeaderText="邮编" DataField="ZipCode" />
                        <asp:BoundField HeaderText="电话" DataField="HomePhone" />
                        <asp:BoundField HeaderText="手机" DataField="Mobile" />
                        <asp:CheckBoxField HeaderText="默认" DataField="IsDefault" />
                        <asp:TemplateField HeaderText="操作"><ItemTemplate>
                            <asp:LinkButton ID="LbtnDefault" runat="server" CommandName="Default" CommandArgument='<%# Eval("AddressId") %>' CausesValidation="false" Text="设为默认" />
                            <asp:LinkButton ID="LbtnModify" runat="server" CommandName="Modify" CommandArgument='<%# Eval("AddressId") %>' CausesValidation="false" Text="修改" />
                            <asp:LinkButton ID="LbtnDel" runat="server" CommandName="Del" CommandArgument='<%# Eval("AddressId") %>' CausesValidation="false" Text="删除" OnClientClick="return confirm('确定要删除此地址吗？');" />
                        </ItemTemplate></asp:TemplateField>
                    </Columns>
                </pe:ExtendedGridView>
            </ContentTemplate>
        </asp:UpdatePanel>
        <table>
            <tr><td><asp:Localize ID="Localize1" runat="server" Text="添加/修改收货地址" /></td><td></td></tr>
            <tr><td><asp:Localize ID="Localize2" runat="server" Text="收货人：" /></td><td><asp:TextBox ID="TxtConsigneeName" runat="server" />
                <pe:RequiredFieldValidator ID="ValrContacterName" runat="server" ControlToValidate="TxtConsigneeName" Display="Dynamic" ErrorMessage="收货人不能为空！" /></td></tr>
            <tr><td><asp:Localize ID="Localize3" runat="server" Text="收货地址：" /></td><td><uc:AddressPicker ID="AddressPick" runat="server" /></td></tr>
            <tr><td><asp:Localize ID="Localize4" runat="server" Text="邮政编码：" /></td><td><asp:TextBox ID="TxtZipCode" runat="server" />
                <pe:RequiredFieldValidator ID="ValrZipCode" runat="server" ControlToValidate="TxtZipCode" Display="Dynamic" ErrorMessage="邮政编码不能为空！" />
                <pe:RegexValidator ID="VzipZipCode" runat="server" ControlToValidate="TxtZipCode" ValidateType="ZipCode" Display="Dynamic" ErrorMessage="邮政编码格式不正确！" /></td></tr>
            <tr><td><asp:Localize ID="Localize5" runat="server" Text="联系电话：" /></td><td><asp:TextBox ID="TxtPhone" runat="server" />
                <pe:RegexValidator ID="VtelPhone" runat="server" ControlToValidate="TxtPhone" ValidateType="Telephone" Display="Dynamic" ErrorMessage="电话号码格式不正确！" />
                <asp:CustomValidator ID="ValxPhone" runat="server" Display="Dynamic" ErrorMessage="电话与手机至少填一个！" OnServerValidate="ValxPhone_ServerValidate" /></td></tr>
            <tr><td><asp:Localize ID="Localize7" runat="server" Text="手机：" /></td><td><asp:TextBox ID="TxtMobile" runat="server" />
                <pe:RegexValidator ID="VmblMobile" runat="server" ControlToValidate="TxtMobile" ValidateType="Mobile" Display="Dynamic" ErrorMessage="手机号码格式不正确！" /></td></tr>
        </table>
        <p><asp:Button ID="BtnSave" runat="server" Text="添 加" OnClick="BtnSave_Click" />
            <asp:Button ID="BtnCancel" runat="server" Visible="false" CausesValidation="false" Text="取 消" OnClick="BtnCancel_Click" />
            <asp:Label ID="LblMsg" runat="server" /></p>
        <asp:HiddenField ID="HdnAction" runat="server" />
        <asp:HiddenField ID="HdnAddressID" runat="server" />
        <asp:HiddenField ID="HdnUserName" runat="server" />
        <asp:ObjectDataSource ID="OdsAddress" runat="server" TypeName="DradeZo.SiteFactory.Bll.Crm.Address" SelectMethod="GetAddressListByUserName">
            <SelectParameters>
                <asp:ControlParameter Name="userName" ControlID="HdnUserName" PropertyName="Value" Type="String" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
