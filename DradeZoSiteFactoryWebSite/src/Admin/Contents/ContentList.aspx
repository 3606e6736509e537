<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Contents.ContentList" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>选择内容</title>
</head>
<body>
    <form id="form1" runat="server">
        栏目：<asp:DropDownList ID="dropNode" runat="server" AutoPostBack="true" OnSelectedIndexChanged="dropNode_SelectedIndexChanged">
            <asp:ListItem Value="0">所有栏目</asp:ListItem>
        </asp:DropDownList>
        标题：<asp:TextBox ID="TxtKeyword" runat="server" />
        <asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="BtnSearch_Click" />
        <asp:HiddenField ID="HdnNodeId" runat="server" />
        <asp:HiddenField ID="HdnSearchKeyword" runat="server" />
        <pe:ExtendedGridView ID="gdvCommList" runat="server" DataSourceID="OdsCommonList" AutoGenerateColumns="false"
            AllowPaging="true" PageSize="20" DataKeyNames="GeneralId" EmptyDataText="没有内容">
            <Columns>
                <asp:BoundField DataField="GeneralId" HeaderText="ID" />
                <asp:BoundField DataField="Title" HeaderText="标题" />
                <asp:BoundField DataField="Inputer" HeaderText="录入者" />
                <asp:BoundField DataField="UpdateTime" HeaderText="更新时间" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsCommonList" runat="server" TypeName="DradeZo.SiteFactory.Bll.Contents.ContentManage"
            SelectMethod="GetSearchContentList">
            <SelectParameters>
                <asp:Parameter Name="startRowIndexId" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="maxNumberRows" Type="Int32" DefaultValue="1000" />
                <asp:ControlParameter Name="nodeId" ControlID="HdnNodeId" PropertyName="Value" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="modelId" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="sortType" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="status" Type="Int32" DefaultValue="100" />
                <asp:Parameter Name="searchType" Type="String" DefaultValue="Title" />
                <asp:ControlParameter Name="keyword" ControlID="HdnSearchKeyword" PropertyName="Value" Type="String" />
                <asp:Parameter Name="isIncludeChild" Type="Boolean" DefaultValue="false" />
                <asp:Parameter Name="specialId" Type="Int32" DefaultValue="0" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
