<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.Widgets.AjaxCalendar_widget" %>
<asp:UpdatePanel ID="UpCalendar" runat="server">
    <ContentTemplate>
        <asp:Calendar ID="CalAjax" runat="server" />
    </ContentTemplate>
</asp:UpdatePanel>
