<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Shop.DownList" %>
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
        <asp:HiddenField ID="HdnUserName" runat="server" />
        <pe:ExtendedGridView ID="EgvDownList" runat="server" DataSourceID="OdsDownList" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
            EmptyDataText="没有可下载的商品！" OnRowDataBound="EgvDownList_RowDataBound">
            <Columns>
                <asp:BoundField HeaderText="订单编号" DataField="OrderNum" />
                <asp:BoundField HeaderText="商品名称" DataField="ProductName" />
                <asp:TemplateField HeaderText="开始服务日期"><ItemTemplate><asp:Label ID="LblBeginDate" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="服务期限"><ItemTemplate><asp:Label ID="LblServiceTerm" runat="server" /> <asp:Label ID="LblTimeOut" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="说明"><ItemTemplate><asp:Label ID="LblRemark" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="下载"><ItemTemplate><asp:HyperLink ID="HlnkDownUrl" runat="server" /></ItemTemplate></asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsDownList" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.Order" SelectMethod="GetDownloadList">
            <SelectParameters>
                <asp:ControlParameter Name="userName" ControlID="HdnUserName" PropertyName="Value" Type="String" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
