<%@ Page Language="C#" Inherits="System.Web.UI.Page" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        Fdd.LoadUrl = "Inner.aspx?a=1";
        Off.Enabled = false;
    }
</script>
<html><body><form id="form1" runat="server">
<pem:FloatDivDialog ID="Fdd" runat="server" Name="Pay" Title="Pay" ShowType="1" Width="400" Height="300" BackControlId="Box" />
<pem:FloatDivDialog ID="Off" runat="server" Name="Off" Title="Off" ShowType="1" Width="300" Height="200" LoadUrl="Inner.aspx" />
</form></body></html>
