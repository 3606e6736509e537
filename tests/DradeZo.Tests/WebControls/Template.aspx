<%@ Page Language="C#" Inherits="System.Web.UI.Page" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Home.Text = "Default/Index.html";
            Home.IsCheckRolePermissions = false;
            ReadOnly.Text = "Default/List.html";
            ReadOnly.IsCheckRolePermissions = false;
            ReadOnly.IsShowEdit = false;
        }
        else
        {
            Result.Text = "[" + Home.Text + "|" + ReadOnly.Text + "]";
        }
    }
</script>
<html><body><form id="form1" runat="server">
<pec:TemplateSelectControl ID="Home" runat="server" />
<pec:TemplateSelectControl ID="ReadOnly" runat="server" />
<pec:TemplateSelectControl ID="Checked" runat="server" />
<pec:ExtendedButton ID="Disabled" runat="server" Text="D" OperateCode="ClientView" IsChecked="true" />
<pec:ExtendedHyperLink ID="Hidden" runat="server" Text="H" NavigateUrl="H.aspx" OperateCode="ClientView" IsVisible="true" />
<pec:ExtendedButton ID="Plain" runat="server" Text="P" OperateCode="ClientView" />
<asp:Label ID="Result" runat="server" />
</form></body></html>
