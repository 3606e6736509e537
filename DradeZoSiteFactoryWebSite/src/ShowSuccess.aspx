<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.Web.UI.DynamicPage" %>
<script runat="server">
    // The success message that WriteSuccessMsg hands over in HttpContext.Items: a tip (links) takes the
    // place of the return link; with neither, the page has no link.
    protected void Page_Load(object sender, EventArgs e)
    {
        Title = GetGlobalDynamicPage("Prompt_ShowSuccess_Page");
        LtrSuccessMessage.Text = Context.Items["SuccessMessage"] as string;
        string returnUrl = Context.Items["ReturnUrl"] as string;
        string messageTips = Context.Items["MessageTips"] as string;
        LtrMessageTips.Text = messageTips;
        LnkReturnUrl.Visible = string.IsNullOrEmpty(messageTips) && !string.IsNullOrEmpty(returnUrl);
        if (LnkReturnUrl.Visible)
        {
            LnkReturnUrl.NavigateUrl = returnUrl.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || returnUrl.StartsWith("https://", StringComparison.OrdinalIgnoreCase) || returnUrl.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase) ? returnUrl : CombineRawurl(returnUrl);
        }
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Localize ID="llSuccess" runat="server" Text="<%$ Resources:SuccessMessage, llSuccessText %>" /></h3>
        <ul><asp:Literal ID="LtrSuccessMessage" runat="server" /></ul>
        <p>
            <asp:HyperLink ID="LnkReturnUrl" runat="server" Text="<%$ Resources:SuccessMessage, LnkReturnUrlText %>" />
            <asp:Literal ID="LtrMessageTips" runat="server" />
        </p>
    </form>
</body>
</html>
