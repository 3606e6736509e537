<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Promotion.AccountManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>推广会员帐户管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pe:ExtendedGridView ID="EgvUserAccount" runat="server" DataSourceID="OdsUserAccount" DataKeyNames="ID" AutoGenerateColumns="false"
            AutoGenerateCheckBoxColumn="true" AllowPaging="true" PageSize="20" EmptyDataText="没有推广会员帐户" OnRowCommand="EgvKUserAccount_RowCommand">
            <Columns>
                <asp:BoundField HeaderText="用户名" DataField="UserName" />
                <asp:BoundField HeaderText="银行" DataField="Bank" />
                <asp:BoundField HeaderText="开户行" DataField="OpeningBank" />
                <asp:BoundField HeaderText="户名" DataField="HolderName" />
                <asp:BoundField HeaderText="银行帐号" DataField="Account" />
                <asp:BoundField HeaderText="卡号" DataField="CardNum" />
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <a href='Account.aspx?UserName=<%# HttpUtility.UrlEncode((string)Eval("UserName")) %>'>修改</a>
                        <asp:LinkButton ID="LbtnDel" runat="server" Text="删除" CommandName="Del" CommandArgument='<%# Eval("ID") %>'
                            OnClientClick="return confirm('确定要删除此帐户吗？');" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsUserAccount" runat="server" TypeName="DradeZo.SiteFactory.Bll.Promotion.UserAccount"
            SelectMethod="GetUserAccountInfoList" SelectCountMethod="GetTotalOfUserAccount" EnablePaging="true"
            StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:QueryStringParameter Name="keyType" QueryStringField="keyType" DefaultValue="0" />
                <asp:QueryStringParameter Name="keyWords" QueryStringField="keyWords" DefaultValue="" ConvertEmptyStringToNull="false" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <asp:Button ID="EBtnBatchDelete" runat="server" Text="批量删除" OnClick="EBtnBatchDelete_Click" OnClientClick="return confirm('确定要删除选中的帐户吗？');" />
    </form>
</body>
</html>
