<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.SourceListControl" %>
<script type="text/javascript">
    function selectSource(source) {
        window.returnValue = source;
        window.close();
    }
</script>
<ul>
    <asp:Repeater ID="RptSource" runat="server">
        <ItemTemplate>
            <li><a href="javascript:void(0)" onclick="selectSource('<%# HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode((string)Container.DataItem)) %>')"><%# HttpUtility.HtmlEncode(Container.DataItem) %></a></li>
        </ItemTemplate>
    </asp:Repeater>
</ul>
