<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Accessories.MailSubscribes" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>邮件订阅管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <p>按订阅项目筛选：<asp:CheckBoxList ID="cblSubscriptionItems" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"
            DataTextField="Name" DataValueField="Id" AutoPostBack="true" OnSelectedIndexChanged="cblSubscriptionItems_SelectedIndexChanged" /></p>
        <pe:ExtendedGridView ID="EgvMailSubscribes" runat="server" AutoGenerateColumns="false" AutoGenerateCheckBoxColumn="true"
            DataKeyNames="ID" EmptyDataText="没有邮件订阅信息！">
            <Columns>
                <asp:BoundField DataField="Id" HeaderText="ID" />
                <asp:TemplateField HeaderText="邮件地址">
                    <ItemTemplate><asp:Label ID="LblEmail" runat="server" Text='<%# Eval("MailList") %>' /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <pe:AspNetPager ID="anpMailList" runat="server" PageSize="20" OnPageChanged="anpMailList_PageChanged" />
        <pec:ExtendedButton ID="btnDelete" runat="server" Text="删除选中的订阅" OnClick="btnDelete_Click" OnClientClick="return confirm('确定要删除选中的邮件订阅吗？');" />
        <pec:ExtendedButton ID="btnSendMail" runat="server" Text="给选中的订阅者发邮件" OnClick="btnSendMail_Click" />
    </form>
</body>
</html>
