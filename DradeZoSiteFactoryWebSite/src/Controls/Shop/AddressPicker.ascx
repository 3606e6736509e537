<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.Shop.AddressPicker" %>
<asp:UpdatePanel ID="UpnlRegion" runat="server" UpdateMode="Conditional" RenderMode="Inline">
    <ContentTemplate>
        <asp:DropDownList ID="DropCountry" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropCountry_SelectedIndexChanged" />
        <asp:DropDownList ID="DropProvince" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropProvince_SelectedIndexChanged" />
        <asp:DropDownList ID="DropCity" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropCity_SelectedIndexChanged" />
        <asp:DropDownList ID="DropArea" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropArea_SelectedIndexChanged" />
    </ContentTemplate>
</asp:UpdatePanel>
<br />
<asp:TextBox ID="TxtAddress" runat="server" Columns="50" MaxLength="255" />
