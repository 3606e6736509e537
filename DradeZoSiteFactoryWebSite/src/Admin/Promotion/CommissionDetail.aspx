<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Promotion.CommissionDetail" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>订单佣金明细</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <ul>
            <pec:ExtendedLiteral ID="LtrAll" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkAll" runat="server" CommandArgument="0" OnClick="ShowBookmarks">所有佣金</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrUnGather" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkUnGather" runat="server" CommandArgument="1" OnClick="ShowBookmarks">未结算</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrGathered" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkGathered" runat="server" CommandArgument="2" OnClick="ShowBookmarks">已结算</asp:LinkButton></li>
        </ul>
        <pe:ExtendedGridView ID="GdvCommissionDetail" runat="server" DataSourceID="OdsCommission" AutoGenerateColumns="false" AllowPaging="true"
            PageSize="20" ShowFooter="true" EmptyDataText="没有订单佣金" OnRowDataBound="GdvCommissionDetail_RowDataBound" OnDataBound="GdvCommissionDetail_DataBound">
            <Columns>
                <asp:BoundField HeaderText="推广人" DataField="UserName" />
                <asp:TemplateField HeaderText="商品名称">
                    <ItemTemplate><asp:HyperLink ID="LnkProductName" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="单价">
                    <ItemTemplate><pec:ExtendedLabel ID="LblPrice" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="数量">
                    <ItemTemplate><pec:ExtendedLabel ID="LblAmount" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="佣金类型">
                    <ItemTemplate><pec:ExtendedLabel ID="LblCommissionType" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="佣金设置">
                    <ItemTemplate><pec:ExtendedLabel ID="LblRate" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="佣金">
                    <ItemTemplate><pec:ExtendedLabel ID="LblCommission" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="状态">
                    <ItemTemplate><pec:ExtendedLabel ID="LblStatus" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField HeaderText="交易时间" DataField="CreateTime" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:HiddenField ID="HdnCommissionStatus" runat="server" Value="0" />
        <asp:ObjectDataSource ID="OdsCommission" runat="server" TypeName="DradeZo.SiteFactory.Bll.Promotion.CommissionDetailManage"
            SelectMethod="GetCommissionInfoList" SelectCountMethod="GetTotalOfCommission" EnablePaging="true"
            StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:ControlParameter Name="commissionStatus" ControlID="HdnCommissionStatus" PropertyName="Value" Type="Int32" DefaultValue="0" />
                <asp:QueryStringParameter Name="listType" QueryStringField="ListType" Type="Int32" DefaultValue="0" />
                <asp:QueryStringParameter Name="keyWord" QueryStringField="KeyWord" DefaultValue="" ConvertEmptyStringToNull="false" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
