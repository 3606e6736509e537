<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Analytics.ShowOnline" %>
<%@ Import Namespace="DradeZo.SiteFactory.Bll.Analytics" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title><%= Resources.DynamicPageResources.Analytics_ShowOnline_Page %></title>
</head>
<body>
    <form id="form1" runat="server">
        <p>
            <asp:Localize ID="Localize1" runat="server" Text="<%$ Resources:DynamicPageResources, Analytics_ShowOnline_Localize1 %>" /><%= Counter.GetTotalOfOnline() %>
            <asp:Localize ID="Localize2" runat="server" Text="<%$ Resources:DynamicPageResources, Analytics_ShowOnline_Localize2 %>" /><%= Counter.GetTodayView() %>
            <asp:Localize ID="Localize3" runat="server" Text="<%$ Resources:DynamicPageResources, Analytics_ShowOnline_Localize3 %>" /><%= Counter.GetTotalView() %>
        </p>
        <pe:ExtendedGridView ID="EgvOnLine" runat="server" DataSourceID="ObjOnline" AutoGenerateColumns="false" AllowPaging="true"
            PageSize="20" EmptyDataText="没有在线的访问者" OnRowDataBound="EgvOnLine_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="<%$ Resources:DynamicPageResources, Analytics_ShowOnline_TemplateField1 %>" />
                <asp:BoundField HeaderText="<%$ Resources:DynamicPageResources, Analytics_ShowOnline_BoundField1 %>" DataField="UserIP" />
                <asp:BoundField HeaderText="<%$ Resources:DynamicPageResources, Analytics_ShowOnline_BoundField2 %>" DataField="OnTime" />
                <asp:BoundField HeaderText="<%$ Resources:DynamicPageResources, Analytics_ShowOnline_BoundField3 %>" DataField="LastTime" />
                <asp:TemplateField HeaderText="<%$ Resources:DynamicPageResources, Analytics_ShowOnline_TemplateField2 %>" />
                <asp:TemplateField HeaderText="<%$ Resources:DynamicPageResources, Analytics_ShowOnline_TemplateField3 %>">
                    <ItemTemplate><asp:HyperLink ID="HlnkUrl" runat="server" NavigateUrl='<%# Eval("UserPage") %>' Target="_blank" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="ObjOnline" runat="server" TypeName="DradeZo.SiteFactory.Bll.Analytics.Counter"
            SelectMethod="GetOnlineList" SelectCountMethod="GetTotalOfOnline" EnablePaging="true"
            StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows" />
    </form>
</body>
</html>
