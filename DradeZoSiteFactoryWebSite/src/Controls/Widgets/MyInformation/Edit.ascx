<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.Widgets.Content_Edit" %>
标题：<asp:TextBox ID="TXTTitle" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TXTTitle" ErrorMessage="标题不能为空" Display="Dynamic" /><br />
显示标题：<asp:RadioButtonList ID="RadioButtonList1" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
    <asp:ListItem Value="1" Selected="True">是</asp:ListItem>
    <asp:ListItem Value="0">否</asp:ListItem>
</asp:RadioButtonList><br />
栏目：<asp:DropDownList ID="m_DrpNodeId" runat="server" /><br />
排序：<asp:DropDownList ID="m_DrpListType" runat="server" /><br />
状态：<asp:DropDownList ID="m_DrpStatus" runat="server" /><br />
显示项目数：<asp:TextBox ID="TxTPageSize" runat="server" Columns="5" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TxTPageSize" ErrorMessage="显示项目数不能为空" Display="Dynamic" /><br />
<asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
<asp:Button ID="Button2" runat="server" Text="返回" CausesValidation="false" OnClick="Button2_Click" />
