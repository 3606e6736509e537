<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Promotion.RegisterPromotion" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>推广注册管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <p><asp:DropDownList ID="DrpSearchType" runat="server">
                <asp:ListItem Value="1">推广人</asp:ListItem>
                <asp:ListItem Value="2">注册会员</asp:ListItem>
                <asp:ListItem Value="3">新注册会员登录次数大于</asp:ListItem>
            </asp:DropDownList>
            <asp:TextBox ID="TxtFiled" runat="server" />
            注册时间从 <pe:DatePicker ID="DpkStart" runat="server" />
            <pe:RegexValidator ID="VregDateStart" runat="server" ControlToValidate="DpkStart" ValidateType="Date" Display="Dynamic" ErrorMessage="请输入正确的日期！" />
            到 <pe:DatePicker ID="DpkEnd" runat="server" />
            <pe:RegexValidator ID="VregDateEnd" runat="server" ControlToValidate="DpkEnd" ValidateType="Date" Display="Dynamic" ErrorMessage="请输入正确的日期！" />
            <asp:Button ID="BtnSearch" runat="server" Text="搜索" OnClick="BtnSearch_Click" /></p>
        <pe:ExtendedGridView ID="EgvRegister" runat="server" DataSourceID="OdsSearch" DataKeyNames="ID" AutoGenerateColumns="false"
            AutoGenerateCheckBoxColumn="true" AllowPaging="true" PageSize="20" EmptyDataText="没有推广注册记录"
            OnRowCommand="EgvRegister_RowCommand" OnRowDataBound="EgvRegister_RowDataBound">
            <Columns>
                <asp:BoundField HeaderText="推广人" DataField="UserName" />
                <asp:BoundField HeaderText="注册会员" DataField="RegisterUserName" />
                <asp:BoundField HeaderText="注册IP" DataField="RegisterIP" />
                <asp:BoundField HeaderText="注册时间" DataField="RegisterTime" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                <asp:BoundField HeaderText="佣金" DataField="Commission" DataFormatString="{0:N2}" />
                <asp:TemplateField HeaderText="状态">
                    <ItemTemplate><pec:ExtendedLabel ID="ELblState" runat="server" Text='<%# Eval("State") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <pec:ExtendedLinkButton ID="LbtnApply" runat="server" Text="审核" CommandName="Approval" CommandArgument='<%# Eval("ID") %>' />
                        <pec:ExtendedLinkButton ID="LbtnCancel" runat="server" Text="取消审核" CommandName="Cancel" CommandArgument='<%# Eval("ID") %>' />
                        <pec:ExtendedLinkButton ID="LbtnDelete" runat="server" Text="删除" CommandName="Del" CommandArgument='<%# Eval("ID") %>'
                            OnClientClick="return confirm('确定要删除此记录吗？');" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsSearch" runat="server" TypeName="DradeZo.SiteFactory.Bll.Promotion.RegisterPromotionManage"
            SelectMethod="GetList" SelectCountMethod="GetTotalOfRegisterPromotion" EnablePaging="true"
            StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:ControlParameter Name="filed" ControlID="TxtFiled" PropertyName="Text" DefaultValue="" ConvertEmptyStringToNull="false" />
                <asp:QueryStringParameter Name="listType" QueryStringField="ListType" Type="Int32" DefaultValue="0" />
                <asp:ControlParameter Name="searchType" ControlID="DrpSearchType" PropertyName="SelectedValue" Type="Int32" DefaultValue="1" />
                <asp:ControlParameter Name="startTime" ControlID="DpkStart" PropertyName="Text" Type="DateTime" DefaultValue="0001-01-01" />
                <asp:ControlParameter Name="endTime" ControlID="DpkEnd" PropertyName="Text" Type="DateTime" DefaultValue="0001-01-01" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <asp:Button ID="BtnApply" runat="server" Text="批量审核" OnClick="BtnApply_Click" />
        <asp:Button ID="BtnCancel" runat="server" Text="批量取消审核" OnClick="BtnCancel_Click" />
        <asp:Button ID="EBtnBatchDelete" runat="server" Text="批量删除" OnClick="EBtnBatchDelete_Click" OnClientClick="return confirm('确定要删除选中的记录吗？');" />
    </form>
</body>
</html>
