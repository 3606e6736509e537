<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.ComplainList" %>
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
        <pe:ExtendedGridView ID="EgvComplain" runat="server" DataSourceID="OdsComplain" DataKeyNames="ItemId" AutoGenerateColumns="false"
            AllowPaging="true" PageSize="20" OnRowDataBound="EgvComplain_RowDataBound">
            <Columns>
                <asp:BoundField DataField="Title" HeaderText="<%$ Resources:DynamicPageResources, User_Crm_ComplainList_BoundField1 %>" />
                <asp:BoundField DataField="DateAndTime" HeaderText="<%$ Resources:DynamicPageResources, User_Crm_ComplainList_BoundField2 %>" />
                <asp:BoundField DataField="ComplainType" HeaderText="<%$ Resources:DynamicPageResources, User_Crm_ComplainList_TemplateField1 %>" />
                <asp:BoundField DataField="CurrentOwner" HeaderText="<%$ Resources:DynamicPageResources, User_Crm_ComplainList_BoundField3 %>" />
                <asp:BoundField DataField="MagnitudeOfExigence" HeaderText="<%$ Resources:DynamicPageResources, User_Crm_ComplainList_TemplateField2 %>" />
                <asp:BoundField DataField="Status" HeaderText="<%$ Resources:DynamicPageResources, User_Crm_ComplainList_BoundField4 %>" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsComplain" runat="server" TypeName="DradeZo.SiteFactory.Bll.Crm.Complain" SelectMethod="GetList"
            SelectCountMethod="GetTotal" EnablePaging="true" StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows" />
    </form>
</body>
</html>
