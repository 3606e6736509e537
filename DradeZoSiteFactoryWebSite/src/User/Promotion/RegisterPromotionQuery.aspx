<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Promotion.RegisterPromotionQuery" %>
<%@ Register TagPrefix="uc" TagName="UserAccordionNavigation" Src="~/Controls/UserAccordionNavigation.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <uc:UserAccordionNavigation ID="UserAccordionNavigation" runat="server" />
        <pe:ExtendedSiteMapPath ID="YourPosition" runat="server" />
        <h3><asp:Literal ID="Literal4" runat="server" Text="注册推广查询" /></h3>
        <p><asp:Literal ID="LitStart" runat="server" Text="注册时间从 " /><pe:DatePicker ID="DpkStartDate" runat="server" />
            <pe:RequiredFieldValidator ID="ValrDpkStartDate" runat="server" ControlToValidate="DpkStartDate" Display="Dynamic" ErrorMessage="请输入开始日期！" />
            <pe:RegexValidator ID="VdateStartDate" runat="server" ControlToValidate="DpkStartDate" ValidateType="Date" Display="Dynamic" ErrorMessage="请输入正确的日期！" />
            <asp:Literal ID="Literal1" runat="server" Text=" 到 " /><pe:DatePicker ID="DpkEndDate" runat="server" />
            <pe:RequiredFieldValidator ID="ValrDpkEndDate" runat="server" ControlToValidate="DpkEndDate" Display="Dynamic" ErrorMessage="请输入结束日期！" />
            <pe:RegexValidator ID="VdateEndDate" runat="server" ControlToValidate="DpkEndDate" ValidateType="Date" Display="Dynamic" ErrorMessage="请输入正确的日期！" />
            <asp:Button ID="BtnSearch" runat="server" Text="查询" OnClick="BtnSearch_Click" /></p>
        <asp:HiddenField ID="HdnUserName" runat="server" />
        <pe:ExtendedGridView ID="EgvPromotionQuery" runat="server" DataSourceID="OdsSearch" DataKeyNames="ID" AutoGenerateColumns="false" AllowPaging="true"
            PageSize="20" EmptyDataText="没有您推荐注册的会员" OnRowDataBound="EgvPromotionQuery_RowDataBound">
            <Columns>
                <asp:BoundField HeaderText="注册会员" DataField="RegisterUserName" />
                <asp:BoundField HeaderText="注册时间" DataField="RegisterTime" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                <asp:BoundField HeaderText="佣金" DataField="Commission" DataFormatString="{0:N2}" />
                <asp:TemplateField HeaderText="状态"><ItemTemplate><pec:ExtendedLabel ID="ELblState" runat="server" Text='<%# Eval("State") %>' /></ItemTemplate></asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsSearch" runat="server" TypeName="DradeZo.SiteFactory.Bll.Promotion.RegisterPromotionManage" SelectMethod="GetList">
            <SelectParameters>
                <asp:Parameter Name="startRowIndexId" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="maxNumberRows" Type="Int32" DefaultValue="2147483647" />
                <asp:ControlParameter Name="userName" ControlID="HdnUserName" PropertyName="Value" DefaultValue="" ConvertEmptyStringToNull="false" />
                <asp:ControlParameter Name="startTime" ControlID="DpkStartDate" PropertyName="Text" Type="DateTime" DefaultValue="0001-01-01" />
                <asp:ControlParameter Name="endTime" ControlID="DpkEndDate" PropertyName="Text" Type="DateTime" DefaultValue="0001-01-01" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
