<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.TransferLogManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>订单过户记录</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pe:ExtendedGridView ID="EgvTransferLog" runat="server" DataSourceID="OdsTransferLog" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="没有订单过户记录！">
            <Columns>
                <asp:BoundField DataField="TransferTime" HeaderText="过户时间" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                <asp:BoundField DataField="OrderNum" HeaderText="订单编号" />
                <asp:BoundField DataField="OwnerUserName" HeaderText="原会员" />
                <asp:BoundField DataField="TargetUserName" HeaderText="接收会员" />
                <asp:BoundField DataField="Poundage" HeaderText="手续费" DataFormatString="{0:0.00}" />
                <asp:BoundField DataField="Inputer" HeaderText="操作员" />
                <asp:HyperLinkField Text="查看" DataNavigateUrlFields="Id" DataNavigateUrlFormatString="TransferLogDetail.aspx?TransferLogID={0}" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsTransferLog" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.TransferLog" SelectMethod="GetList" SelectCountMethod="GetTotalOfTransferLog"
            EnablePaging="true" StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:QueryStringParameter Name="keyword" QueryStringField="KeyWord" DefaultValue="" Type="String" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
