<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.SalesSaleroomRanking" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>销售员业绩排行</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <p>从 <asp:Label ID="LblStarTime" runat="server" /> 到 <asp:Label ID="LblEndTime" runat="server" /></p>
        <pe:ExtendedGridView ID="EgvSalesRanking" runat="server" DataSourceID="OdsSalesRanking" AutoGenerateColumns="false" ShowFooter="true"
            EmptyDataText="所选销售员尚无销售业绩！" OnRowDataBound="EgvSalesRanking_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="销售员"><ItemTemplate><asp:Label ID="lblAdminName" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="销售额"><ItemTemplate><asp:Label ID="lblMoney" runat="server" /></ItemTemplate></asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsSalesRanking" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.SaleStatistics" SelectMethod="GetSalesRanking">
            <SelectParameters>
                <asp:QueryStringParameter Name="idList" QueryStringField="IDList" DefaultValue="" Type="String" />
                <asp:QueryStringParameter Name="starTime" QueryStringField="StarTime" DefaultValue="" Type="String" />
                <asp:QueryStringParameter Name="endTime" QueryStringField="EndTime" DefaultValue="" Type="String" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <p><asp:Label ID="LblNoSalesAdmin" runat="server" Visible="false" /></p>
        <p><asp:Button ID="BtnBack" runat="server" Text="返回" OnClick="BtnBack_Click" /></p>
    </form>
</body>
</html>
