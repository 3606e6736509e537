<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.UserAccordionNavigation" %>
<asp:Repeater ID="RptMenu" runat="server">
    <ItemTemplate>
        <h3><asp:Label ID="lblUserMenuTitle" runat="server" /></h3>
        <ul>
            <asp:Repeater ID="RptSubMenu" runat="server">
                <ItemTemplate><asp:Literal ID="LitMenu" runat="server" /></ItemTemplate>
            </asp:Repeater>
        </ul>
    </ItemTemplate>
</asp:Repeater>
