<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ServiceManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>服务记录管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <ul>
            <pec:ExtendedLiteral ID="LitAll" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkAll" runat="server" CommandArgument="0" OnClick="ShowBookmarks">所有服务</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LitUnFinish" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkUnFinish" runat="server" CommandArgument="1" OnClick="ShowBookmarks">未回访</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LitFinish" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkFinish" runat="server" CommandArgument="2" OnClick="ShowBookmarks">已回访</asp:LinkButton></li>
        </ul>
        <pe:ExtendedGridView ID="EgvService" runat="server" DataSourceID="OdsService" DataKeyNames="ItemId" AutoGenerateColumns="false"
            AutoGenerateCheckBoxColumn="true" AllowPaging="true" PageSize="20" EmptyDataText="没有服务记录！" OnRowDataBound="EgvService_RowDataBound">
            <Columns>
                <asp:BoundField DataField="ShortedForm" HeaderText="客户" />
                <asp:HyperLinkField DataTextField="ServiceTitle" HeaderText="服务主题" DataNavigateUrlFields="ItemId" DataNavigateUrlFormatString="ServiceShow.aspx?ItemId={0}" />
                <asp:BoundField DataField="ServiceTime" HeaderText="服务时间" />
                <asp:BoundField DataField="ServiceType" HeaderText="服务类型" />
                <asp:BoundField DataField="ServiceMode" HeaderText="服务方式" />
                <asp:BoundField DataField="Processor" HeaderText="服务人员" />
                <asp:BoundField DataField="ServiceResult" HeaderText="服务结果" />
                <asp:BoundField DataField="ServicePoint" HeaderText="服务积分" />
                <asp:BoundField DataField="ConfirmTime" HeaderText="回访时间" />
                <asp:BoundField DataField="ConfirmScore" HeaderText="客户评价" />
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <asp:HyperLink ID="LnkServiceCall" runat="server" Text="回访" Enabled="false" NavigateUrl='<%# "ServiceConfirm.aspx?ItemId=" + Eval("ItemId") %>' />
                        <pec:ExtendedAnchor ID="ModifyOwn" runat="server" HRef='<%# "Service.aspx?Action=Modify&ItemId=" + Eval("ItemId") %>' Disabled="true">修改</pec:ExtendedAnchor>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsService" runat="server" TypeName="DradeZo.SiteFactory.Bll.Crm.Service" SelectMethod="GetList"
            SelectCountMethod="GetTotalOfService" EnablePaging="true" StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:QueryStringParameter Name="searchType" QueryStringField="SearchType" DefaultValue="0" />
                <asp:QueryStringParameter Name="field" QueryStringField="Field" DefaultValue="" />
                <asp:QueryStringParameter Name="keyword" QueryStringField="Keyword" DefaultValue="" />
                <asp:ControlParameter Name="type" ControlID="HdnType" PropertyName="Value" Type="Int32" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <asp:HiddenField ID="HdnType" runat="server" Value="0" />
        <asp:HiddenField ID="HdnComplexSearch" runat="server" />
        <p><pec:ExtendedButton ID="BtnDelete" runat="server" Text="删除选中的记录" OnClick="BtnDelete_Click" OnClientClick="return confirm('确定要删除选中的服务记录吗？');" />
            <asp:Button ID="BtnExport" runat="server" Text="导出到 Excel" OnClick="BtnExport_Click" /></p>
    </form>
</body>
</html>
