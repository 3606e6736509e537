<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Info.UserExpLog" %>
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
        <asp:HiddenField ID="HdnUserName" runat="server" />
        <pe:ExtendedGridView ID="EgvUserExpLog" runat="server" DataSourceID="OdsUserExpLog" AutoGenerateColumns="false"
            AllowPaging="true" PageSize="20" ShowFooter="true" DataKeyNames="LogId" EmptyDataText="没有积分记录"
            OnRowDataBound="EgvUserExpLog_RowDataBound" OnDataBound="EgvUserExpLog_DataBound">
            <Columns>
                <asp:BoundField HeaderText="时间" DataField="LogTime" />
                <asp:BoundField HeaderText="摘要" DataField="Remark" />
                <asp:TemplateField HeaderText="收入/支出">
                    <ItemTemplate><asp:Label ID="LblIncomePayOut" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField HeaderText="IP" DataField="IP" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsUserExpLog" runat="server" TypeName="DradeZo.SiteFactory.Bll.UserManage.UserExpLog"
            SelectMethod="GetList" SelectCountMethod="GetTotal" EnablePaging="true"
            StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:ControlParameter Name="userName" ControlID="HdnUserName" PropertyName="Value" />
                <asp:Parameter Name="searchType" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="keyword" DefaultValue="" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
