<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.Widgets.WidgetZone" %>
<div id="widget_left" class="widget_column" style="float:left;width:49%;min-height:50px"><asp:PlaceHolder ID="leftco" runat="server" /></div>
<div id="widget_right" class="widget_column" style="float:right;width:49%;min-height:50px"><asp:PlaceHolder ID="rightco" runat="server" /></div>
<div style="clear:both"></div>
