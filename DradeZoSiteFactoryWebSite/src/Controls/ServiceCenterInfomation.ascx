<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.ServiceCenterInfomation" %>
<div>
    <h4><asp:Localize ID="Localize1" runat="server" Text="<%$ Resources:DynamicPageResources, Controls_ServiceCenterInfomation_Localize1 %>" /></h4>
    <p><asp:Localize ID="Localize2" runat="server" Text="<%$ Resources:DynamicPageResources, Controls_ServiceCenterInfomation_Localize2 %>" /><asp:Label ID="LblMessage" runat="server" /></p>
    <ul>
        <li><a href="Knowledge.aspx"><asp:Localize ID="Localize3" runat="server" Text="<%$ Resources:DynamicPageResources, Controls_ServiceCenterInfomation_Localize3 %>" /></a></li>
        <li><a href="Question.aspx"><asp:Localize ID="Localize4" runat="server" Text="<%$ Resources:DynamicPageResources, Controls_ServiceCenterInfomation_Localize4 %>" /></a></li>
        <li><a href="MyQuestions.aspx"><asp:Localize ID="Localize5" runat="server" Text="<%$ Resources:DynamicPageResources, Controls_ServiceCenterInfomation_Localize5 %>" /></a></li>
    </ul>
    <p><asp:Localize ID="Localize6" runat="server" Text="<%$ Resources:DynamicPageResources, Controls_ServiceCenterInfomation_Localize6 %>" />
        <asp:Localize ID="Localize7" runat="server" Text="<%$ Resources:DynamicPageResources, Controls_ServiceCenterInfomation_Localize7 %>" />
        <asp:Localize ID="Localize8" runat="server" Text="<%$ Resources:DynamicPageResources, Controls_ServiceCenterInfomation_Localize8 %>" />
        <asp:Localize ID="Localize9" runat="server" Text="<%$ Resources:DynamicPageResources, Controls_ServiceCenterInfomation_Localize9 %>" /></p>
</div>
