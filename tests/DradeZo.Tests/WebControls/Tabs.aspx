<%@ Page Language="C#" Inherits="System.Web.UI.Page" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack)
        {
            Result.Text = "[" + Client.Text + "|" + Client.DataKey + "]";
        }
    }
</script>
<html><body><form id="form1" runat="server">
<pec:CrmSelectControl ID="Client" runat="server" FileUrl="ClientList.aspx?a=1" UrlArgs="DefaultValue=x" />
<asp:Label ID="Result" runat="server" />
</form></body></html>
