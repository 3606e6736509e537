<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.FloatingDialog" %>
<pec:ExtendedLiteral ID="LitText" runat="server" /><asp:HiddenField ID="HdnLoadUrl" runat="server" />
<div id="floatingDialog<%= m_JSPrefix %>" class="floatingDialog" style="position:absolute;display:none;width:<%= m_Width %><%= m_Units %>;height:<%= m_Height %><%= m_Units %>">
    <div class="fdtop floatingDialog_handle"><dl><dd><ul><li class="close"><a href="javascript:" class="floatingDialogClose"></a></li><li class="title"><%= m_Title %></li></ul></dd></dl></div>
    <div id="floatingDialog_content<%= m_JSPrefix %>" class="floatingDialog_content"></div>
</div>
<script type="text/javascript">
    jQuery(function () {
        jQuery('#floatingDialog<%= m_JSPrefix %>').floatForm({ controlTag: '#<%= LitText.ClientID %>' });
        jQuery('#<%= LitText.ClientID %>').bind('click', function () {
            jQuery('#floatingDialog_content<%= m_JSPrefix %>').html('<iframe frameborder="0" width="100%" height="<%= m_Height - 30 %><%= m_Units %>" src="' + jQuery('#<%= HdnLoadUrl.ClientID %>').val() + '"></iframe>');
        });
    });
</script>
