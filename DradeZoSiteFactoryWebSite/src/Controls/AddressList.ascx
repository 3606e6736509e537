<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.AddressList" %>
<asp:Repeater ID="RptAddress" runat="server" OnItemDataBound="RptAddress_OnItemDataBound">
    <HeaderTemplate><table></HeaderTemplate>
    <ItemTemplate>
        <tr><td><%# Eval("ConsigneeName") %></td><td><asp:Literal ID="LitAddress" runat="server" /></td><td><%# Eval("ZipCode") %></td>
            <td><asp:Literal ID="LitPhone" runat="server" /></td><td><asp:Literal ID="LitMail" runat="server" /></td>
            <td><a href="#" onclick='<asp:Literal ID="LitOnClick" runat="server" />return false;'>使用此地址</a></td></tr>
    </ItemTemplate>
    <FooterTemplate></table></FooterTemplate>
</asp:Repeater>
