<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.FieldControl.RegionType" %>
<asp:UpdatePanel ID="UpnlRegion" runat="server">
    <ContentTemplate>
        <div class="<%= setDirection() %>">
            <ul>
                <asp:PlaceHolder ID="PlhCountry" runat="server">
                    <li style="<%= IsShow("country") %>"><asp:Localize ID="Localize1" runat="server" Text="<%$ Resources:DynamicPageResources, Controls_Region_Localize1 %>" />
                        <asp:DropDownList ID="DropCountry" runat="server" AutoPostBack="true" CausesValidation="false" OnSelectedIndexChanged="DropCountry_SelectedIndexChanged" />
                        <pe:RequiredFieldValidator ID="ValrCountry" runat="server" ControlToValidate="DropCountry" ErrorMessage="请选择国家" Display="Dynamic" /></li>
                </asp:PlaceHolder>
                <li style="<%= IsShow("province") %>"><asp:Localize ID="Localize2" runat="server" Text="<%$ Resources:DynamicPageResources, Controls_Region_Localize2 %>" />
                    <asp:DropDownList ID="DropProvince" runat="server" AutoPostBack="true" CausesValidation="false" OnSelectedIndexChanged="DropProvince_SelectedIndexChanged" />
                    <pe:RequiredFieldValidator ID="ValrProvince" runat="server" ControlToValidate="DropProvince" ErrorMessage="请选择省份" Display="Dynamic" /></li>
                <li style="<%= IsShow("city") %>"><asp:Localize ID="Localize3" runat="server" Text="<%$ Resources:DynamicPageResources, Controls_Region_Localize3 %>" />
                    <asp:DropDownList ID="DropCity" runat="server" AutoPostBack="true" CausesValidation="false" OnSelectedIndexChanged="DropCity_SelectedIndexChanged" />
                    <pe:RequiredFieldValidator ID="ValrCity" runat="server" ControlToValidate="DropCity" ErrorMessage="请选择城市" Display="Dynamic" /></li>
                <li style="<%= IsShow("area") %>"><asp:Localize ID="Localize4" runat="server" Text="<%$ Resources:DynamicPageResources, Controls_Region_Localize4 %>" />
                    <asp:DropDownList ID="DropArea" runat="server" />
                    <pe:RequiredFieldValidator ID="ValrArea" runat="server" ControlToValidate="DropArea" ErrorMessage="请选择地区" Display="Dynamic" /></li>
            </ul>
        </div>
    </ContentTemplate>
</asp:UpdatePanel>
