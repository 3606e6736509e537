<%@ Page Language="C#" Inherits="System.Web.UI.Page" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        MsgEmail.IsValidEmpty = true;
    }
</script>
<html><body><form id="form1" runat="server">
<asp:TextBox ID="TxtEmail" runat="server" onfocus="onControlFocus(TxtEmail, MsgEmail);" onblur="onControlBlur(TxtEmail, MsgEmail);" />
<pe:InteractiveMessager ID="MsgEmail" runat="server" ControlToMessage="TxtEmail" Text="Hint" ValidatorOkMessage="OK" />
</form></body></html>
