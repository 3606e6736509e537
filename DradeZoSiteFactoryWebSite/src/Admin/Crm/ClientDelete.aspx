<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ClientDelete" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>删除客户</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <p><asp:RadioButton ID="RadAll" runat="server" GroupName="Range" Text="所有客户" /></p>
        <p><asp:RadioButton ID="RadGroup" runat="server" GroupName="Range" Text="以下组别的客户：" />
            <asp:CheckBoxList ID="ChklGroup" runat="server" DataTextField="DataTextField" DataValueField="DataValueField" RepeatDirection="Horizontal" /></p>
        <p><asp:RadioButton ID="RadClientID" runat="server" GroupName="Range" Text="以下ID的客户（以逗号分隔）：" Checked="true" />
            <asp:TextBox ID="TxtClientIDList" runat="server" Columns="40" />
            <asp:CustomValidator ID="ValxClientIDList" runat="server" ControlToValidate="TxtClientIDList" Display="Dynamic" ErrorMessage="客户ID以逗号分隔！"
 /></p>
        <p>不删除：<asp:CheckBoxList ID="ChklExclusion" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="Balance" Selected="True">资金余额不为零的客户</asp:ListItem>
            <asp:ListItem Value="Owner">有所有者的客户</asp:ListItem></asp:CheckBoxList></p>
        <p>一并删除：<asp:CheckBoxList ID="ChklDelInfo" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="Contacter" Selected="True">联系人</asp:ListItem>
            <asp:ListItem Value="ClientAnnal" Selected="True">联系记录</asp:ListItem>
            <asp:ListItem Value="ServiceItem">服务记录</asp:ListItem>
            <asp:ListItem Value="ComplainItem">投诉记录</asp:ListItem>
            <asp:ListItem Value="RemindItem" Selected="True">预约提醒</asp:ListItem>
            <asp:ListItem Value="ClientHistory" Selected="True">交互历程</asp:ListItem></asp:CheckBoxList></p>
        <p><asp:Button ID="BtnDelete" runat="server" Text="删除" OnClick="BtnDelete_Click" OnClientClick="return confirm('确定要删除符合条件的客户吗？');" />
            <asp:Button ID="BtnCancel" runat="server" Text="取消" CausesValidation="false" OnClick="BtnCancel_Client" /></p>
    </form>
</body>
</html>
