<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ClientList" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>选择客户</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>客户名称：<asp:TextBox ID="TxtKeyWord" runat="server" /> <asp:Button ID="BtnSearch" runat="server" Text="搜索" OnClientClick="document.getElementById('hdnType').value='1';" /></p>
        <asp:HiddenField ID="hdnType" runat="server" Value="0" />
        <pe:ExtendedGridView ID="EgvClientList" runat="server" DataSourceID="OdsClientList" DataKeyNames="ClientId" AutoGenerateColumns="false"
            AllowPaging="true" PageSize="15" EmptyDataText="没有客户！" OnRowDataBound="EgvClientList_RowDataBound">
            <Columns>
                <asp:BoundField DataField="ClientId" HeaderText="ID" />
                <asp:BoundField DataField="ShortedForm" HeaderText="助记名称" />
                <asp:BoundField DataField="ClientName" HeaderText="客户名称" />
                <asp:BoundField DataField="Owner" HeaderText="所有者" />
                <asp:BoundField DataField="ClientType" HeaderText="客户类别" />
                <asp:BoundField DataField="GroupId" HeaderText="客户组别" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsClientList" runat="server" TypeName="DradeZo.SiteFactory.Bll.Crm.Client" SelectMethod="GetList"
            SelectCountMethod="GetTotalOfClient" EnablePaging="true" StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:ControlParameter Name="searchType" ControlID="hdnType" PropertyName="Value" Type="Int32" />
                <asp:ControlParameter Name="keyword" ControlID="TxtKeyWord" PropertyName="Text" />
                <asp:Parameter Name="type" Type="Int32" DefaultValue="0" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
