<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ContacterList" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>选择联系人</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>联系人姓名：<asp:TextBox ID="TxtKeyWord" runat="server" /> <asp:Button ID="BtnSearch" runat="server" Text="搜索" OnClientClick="document.getElementById('hdnType').value='1';" /></p>
        <asp:HiddenField ID="hdnType" runat="server" Value="0" />
        <pe:ExtendedGridView ID="ExtendedGridView1" runat="server" DataSourceID="OdsContacter" DataKeyNames="ContacterId" AutoGenerateColumns="false"
            AllowPaging="true" PageSize="15" EmptyDataText="没有联系人！" OnRowDataBound="ExtendedGridView1_RowDataBound">
            <Columns>
                <asp:BoundField DataField="ContacterId" HeaderText="ID" />
                <asp:BoundField DataField="TrueName" HeaderText="真实姓名" />
                <asp:BoundField DataField="Title" HeaderText="称谓" />
                <asp:BoundField DataField="OfficePhone" HeaderText="办公电话" />
                <asp:BoundField DataField="Mobile" HeaderText="移动电话" />
                <asp:BoundField DataField="UserType" HeaderText="类型" />
                <asp:BoundField DataField="ShortedForm" HeaderText="所属客户" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsContacter" runat="server" TypeName="DradeZo.SiteFactory.Bll.Crm.Contacter" SelectMethod="GetList"
            SelectCountMethod="GetTotalOfContacter" EnablePaging="true" StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:ControlParameter Name="searchType" ControlID="hdnType" PropertyName="Value" Type="Int32" />
                <asp:ControlParameter Name="keyword" ControlID="TxtKeyWord" PropertyName="Text" />
                <asp:Parameter Name="type" Type="Int32" DefaultValue="0" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
