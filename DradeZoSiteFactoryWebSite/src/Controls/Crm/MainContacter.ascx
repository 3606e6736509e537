<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.Crm.MainContacter" %>
<asp:ScriptManagerProxy ID="ScriptManagerProxy1" runat="server" />
<asp:UpdatePanel ID="UpdatePanelContacter" runat="server">
    <ContentTemplate>
        <table>
            <tr><th>真实姓名</th><th>办公电话</th><th>移动电话</th><th>QQ号码</th><th>Email</th><th></th></tr>
            <asp:Repeater ID="RptContainer" runat="server" OnItemDataBound="RptContainer_OnItemDataBound">
                <ItemTemplate>
                    <tr><td><asp:HyperLink ID="LnkTrueName" runat="server" Text='<%# Eval("TrueName") %>' /></td><td><%# Eval("OfficePhone") %></td>
                        <td><%# Eval("Mobile") %></td><td><%# Eval("QQ") %></td><td><%# Eval("Email") %></td>
                        <td><asp:LinkButton ID="LBtnDelete" runat="server" Text="删除" CausesValidation="false" CommandArgument='<%# Container.ItemIndex %>' OnCommand="LBtnDelete_Click" /></td></tr>
                </ItemTemplate>
            </asp:Repeater>
            <tr><td><asp:TextBox ID="txtTrueName" runat="server" /></td>
                <td><asp:TextBox ID="txtOfficePhone" runat="server" /><pe:RegexValidator ID="VtelOfficePhone" runat="server" ControlToValidate="txtOfficePhone" ValidateType="Telephone" ValidationGroup="Contacter" Display="Dynamic" /></td>
                <td><asp:TextBox ID="txtMobile" runat="server" /><pe:RegexValidator ID="VmblMobile" runat="server" ControlToValidate="txtMobile" ValidateType="Mobile" ValidationGroup="Contacter" Display="Dynamic" /></td>
                <td><asp:TextBox ID="txtQQ" runat="server" /><pe:RegexValidator ID="VQQ" runat="server" ControlToValidate="txtQQ" ValidateType="QQ" ValidationGroup="Contacter" Display="Dynamic" /></td>
                <td><asp:TextBox ID="txtEmail" runat="server" /><pe:RegexValidator ID="Vmail" runat="server" ControlToValidate="txtEmail" ValidateType="Email" ValidationGroup="Contacter" Display="Dynamic" /></td>
                <td><pec:ExtendedButton ID="BtnAddContacter" runat="server" Text="新增" ValidationGroup="Contacter" OnClick="BtnAddContainer_Click" /></td></tr>
        </table>
        <pec:ExtendedLabel ID="LblMsg" runat="server" />
    </ContentTemplate>
</asp:UpdatePanel>
