<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Accessories.MailSubscriptionConfig" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>邮件订阅项目</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <p>
            订阅项目名称：<asp:TextBox ID="txtSubscriptionName" runat="server" MaxLength="29" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtSubscriptionName" ErrorMessage="请输入订阅项目名称" />
            <asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
        </p>
        <pe:ExtendedGridView ID="EgvSubscriptionItems" runat="server" AutoGenerateColumns="false" AutoGenerateCheckBoxColumn="true"
            DataKeyNames="Id" AllowPaging="true" PageSize="20" EmptyDataText="还没有订阅项目！"
            OnRowEditing="EgvSubscriptionItems_RowEditing" OnRowCancelingEdit="EgvSubscriptionItems_RowCancelingEdit"
            OnRowUpdating="EgvSubscriptionItems_RowUpdating" OnRowDeleting="EgvSubscriptionItems_RowDeleting"
            OnPageIndexChanging="EgvSubscriptionItems_PageIndexChanging">
            <Columns>
                <asp:BoundField DataField="Id" HeaderText="ID" ReadOnly="true" />
                <asp:TemplateField HeaderText="订阅项目">
                    <ItemTemplate><%# Eval("Name") %></ItemTemplate>
                    <EditItemTemplate><asp:TextBox ID="txtEditSubscriptionName" runat="server" Text='<%# Bind("Name") %>' /></EditItemTemplate>
                </asp:TemplateField>
                <asp:CommandField ShowEditButton="true" ShowDeleteButton="true" EditText="修改" DeleteText="删除" UpdateText="保存" CancelText="取消" CausesValidation="false" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:Button ID="BtnDelAll" runat="server" Text="删除选中的项目" CausesValidation="false" OnClick="BtnDelAll_Click" />
    </form>
</body>
</html>
