<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.RegionControl" %>
<asp:DropDownList ID="DropCountry" runat="server" AutoPostBack="true" CausesValidation="false" OnSelectedIndexChanged="DropCountry_SelectedIndexChanged" />
<asp:DropDownList ID="DropProvince" runat="server" AutoPostBack="true" CausesValidation="false" OnSelectedIndexChanged="DropProvince_SelectedIndexChanged" />
<asp:DropDownList ID="DropCity" runat="server" />
