<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.User.ShowPayPassword" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>管理员的权限</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <h3><pec:ExtendedLiteral ID="LitMy" runat="server" Text="您" />的权限</h3>
        <asp:Panel ID="PanelShow" runat="server"><p>超级管理员拥有所有权限。</p></asp:Panel>
        <asp:Panel ID="PanelShowDetails" runat="server">
            <asp:Repeater ID="RptQuickLinks" runat="server" OnItemDataBound="RptQuickLinks_ItemDataBound">
                <ItemTemplate>
                    <h4><asp:Literal ID="LitModuleDescription" runat="server" /></h4>
                    <asp:Repeater ID="RptQuickMainLink" runat="server">
                        <ItemTemplate>
                            <asp:PlaceHolder ID="PlhQuickLink" runat="server" Visible="false"><ul><asp:Literal ID="LitQuickLink" runat="server" /></ul></asp:PlaceHolder>
                            <asp:Repeater ID="RptQuickLink" runat="server">
                                <HeaderTemplate><asp:Literal ID="LitMainLink" runat="server" /><ul></HeaderTemplate>
                                <ItemTemplate><asp:Literal ID="LitLink" runat="server" /></ItemTemplate>
                                <FooterTemplate></ul></FooterTemplate>
                            </asp:Repeater>
                        </ItemTemplate>
                    </asp:Repeater>
                </ItemTemplate>
            </asp:Repeater>
            <table>
                <tr id="NodeTr" runat="server" visible="false"><td><pec:ExtendedLiteral ID="LblNode" runat="server" /></td></tr>
                <tr id="SpecialTr" runat="server" visible="false"><td><pec:ExtendedLiteral ID="LblSpecial" runat="server" /></td></tr>
            </table>
        </asp:Panel>
    </form>
</body>
</html>
