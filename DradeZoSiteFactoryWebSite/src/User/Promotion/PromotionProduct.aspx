<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Promotion.PromotionProduct" %>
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
        <script type="text/javascript">
            function OpenMainRight() {
                location.href = 'PromotionProduct.aspx?ListType=1&KeyWord=' + encodeURIComponent(document.getElementById('TxtKeyWord').value);
                return false;
            }
        </script>
        <h3><asp:Literal ID="Literal1" runat="server" Text="推广商品" /></h3>
        <p><asp:Literal ID="Literal3" runat="server" Text="商品名称：" /><input type="text" id="TxtKeyWord" runat="server" onfocus="this.select()" />
            <pec:ExtendedLiteral ID="LitBtnSearch" runat="server" /></p>
        <pe:ExtendedGridView ID="EgvPromotion" runat="server" DataSourceID="OdsPromotion" DataKeyNames="ID" AutoGenerateColumns="false" AllowPaging="true"
            PageSize="20" EmptyDataText="没有推广商品" OnRowDataBound="EgvPromotion_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="商品">
                    <ItemTemplate><pec:ExtendedImage ID="extendedImage" runat="server" /><pec:LinkImage ID="LinkImageModel" runat="server" /><pec:ExtendedLabel ID="LblNodeName" runat="server" /><asp:HyperLink ID="LnkProductName" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="价格"><ItemTemplate><asp:Label ID="LblProductPrice" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="佣金类型"><ItemTemplate><asp:Label ID="LblCommissionType" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="佣金"><ItemTemplate><asp:Label ID="LblRate" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="推广代码"><ItemTemplate><pec:ExtendedLiteral ID="LblPromotionCode" runat="server" /></ItemTemplate></asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsPromotion" runat="server" TypeName="DradeZo.SiteFactory.Bll.Promotion.Promotion"
            SelectMethod="GetUserPromotionInfoList" SelectCountMethod="GetTotalOfPromotion" EnablePaging="true"
            StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:QueryStringParameter Name="listType" QueryStringField="ListType" Type="Int32" DefaultValue="0" />
                <asp:QueryStringParameter Name="keyWord" QueryStringField="KeyWord" DefaultValue="" ConvertEmptyStringToNull="false" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
