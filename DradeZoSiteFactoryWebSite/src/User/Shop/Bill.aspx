<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Shop.Bill" %>
<%@ Register TagPrefix="uc" TagName="UserAccordionNavigation" Src="~/Controls/UserAccordionNavigation.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <uc:UserAccordionNavigation ID="UserCenterNavigation" runat="server" />
        <pe:ExtendedSiteMapPath ID="YourPosition" runat="server" />
        <pe:ExtendedGridView ID="EgvBill" runat="server" DataSourceID="OdsBill" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
            ShowFooter="true" EmptyDataText="没有资金明细！" OnRowDataBound="EgvBill_OnRowDataBound" OnDataBound="EgvBill_OnDataBound">
            <Columns>
                <asp:BoundField HeaderText="<%$ Resources:DynamicPageResources, User_Shop_Bill_BoundField1 %>" DataField="DateAndTime" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                <asp:BoundField HeaderText="<%$ Resources:DynamicPageResources, User_Shop_Bill_BoundField2 %>" DataField="Bank" />
                <asp:TemplateField HeaderText="<%$ Resources:DynamicPageResources, User_Shop_Bill_TemplateField1 %>"><ItemTemplate><asp:Label ID="LblRecieveMoney" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Resources:DynamicPageResources, User_Shop_Bill_TemplateField2 %>"><ItemTemplate><asp:Label ID="LblPayoutMoney" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="<%$ Resources:DynamicPageResources, User_Shop_Bill_BoundField3 %>"><ItemTemplate><asp:Label ID="LblRemark" runat="server" /></ItemTemplate></asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsBill" runat="server" TypeName="DradeZo.SiteFactory.Bll.Accessories.BankrollItem" SelectMethod="GetListOfCurrentUser" />
    </form>
</body>
</html>
