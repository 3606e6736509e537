<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.Shop.ProductUnitPicker" %>
<asp:TextBox ID="TxtUnit" runat="server" MaxLength="50" Columns="6" Text="件" />
<asp:DropDownList ID="DropUnit" runat="server" onchange="if(this.value!='')this.previousSibling.previousSibling.value=this.value;">
    <asp:ListItem Value="">常用单位</asp:ListItem><asp:ListItem>件</asp:ListItem><asp:ListItem>个</asp:ListItem><asp:ListItem>台</asp:ListItem>
    <asp:ListItem>套</asp:ListItem><asp:ListItem>本</asp:ListItem><asp:ListItem>盒</asp:ListItem><asp:ListItem>千克</asp:ListItem>
</asp:DropDownList>
