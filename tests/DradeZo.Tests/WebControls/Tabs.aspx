<%@ Page Language="C#" Inherits="System.Web.UI.Page" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack)
        {
            Result.Text = "[" + Client.Text + "|" + Client.DataKey + "]";
        }
    }
    protected void BtnShow_Click(object sender, EventArgs e)
    {
        Mpe.Show();
    }
</script>
<html><body><form id="form1" runat="server">
<ajaxToolkit:TabContainer ID="Tabs" runat="server">
  <ajaxToolkit:TabPanel ID="TabA" runat="server" HeaderText="A"><ContentTemplate>
    <pec:CrmSelectControl ID="Client" runat="server" FileUrl="ClientList.aspx?a=1" UrlArgs="DefaultValue=x" />
  </ContentTemplate></ajaxToolkit:TabPanel>
  <ajaxToolkit:TabPanel ID="TabB" runat="server" HeaderText="B"><ContentTemplate>B</ContentTemplate></ajaxToolkit:TabPanel>
</ajaxToolkit:TabContainer>
<asp:Label ID="Result" runat="server" />
<asp:Button ID="BtnPop" runat="server" Text="Pop" />
<asp:Button ID="BtnShow" runat="server" Text="Show" OnClick="BtnShow_Click" />
<asp:Panel ID="PnlPopup" runat="server">Popup <asp:Button ID="BtnCancel" runat="server" Text="Close" /></asp:Panel>
<ajaxToolkit:ModalPopupExtender ID="Mpe" runat="server" TargetControlID="BtnPop" PopupControlID="PnlPopup" CancelControlID="BtnCancel" BackgroundCssClass="bg" />
</form></body></html>
