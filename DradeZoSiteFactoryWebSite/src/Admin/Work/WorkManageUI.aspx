<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Work.WorkManageUI" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>工作管理</title>
    <script type="text/javascript">
        function batchconfirm(message) { return confirm(message); }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <ul>
            <pec:ExtendedLiteral ID="EliteContentList" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkContentList" runat="server" CommandArgument="100" OnClick="ShowBookmarks">所有工作</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="EliteDraft" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkDraft" runat="server" CommandArgument="-1" OnClick="ShowBookmarks">草稿</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="ElitePending" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkPending" runat="server" CommandArgument="101" OnClick="ShowBookmarks">待审核</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="EliteAudited" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkAudited" runat="server" CommandArgument="99" OnClick="ShowBookmarks">已审核</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="EliteTuigao" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkTuigao" runat="server" CommandArgument="-2" OnClick="ShowBookmarks">退稿</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="EliteRecycle" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkRecycle" runat="server" CommandArgument="-3" OnClick="ShowBookmarks">回收站</asp:LinkButton></li>
        </ul>
        <p>排序：<asp:DropDownList ID="DropRescentQuery" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropSelectedIndex_Changed">
            <asp:ListItem Value="-1">最新的在前</asp:ListItem>
            <asp:ListItem Value="-2">最早的在前</asp:ListItem>
        </asp:DropDownList></p>
        <pe:ExtendedGridView ID="EgvContent" runat="server" DataSourceID="OdsContents" DataKeyNames="WorkId" AutoGenerateColumns="false"
            AutoGenerateCheckBoxColumn="true" AllowPaging="true" PageSize="20" EmptyDataText="没有工作"
            OnRowCommand="EgvContent_RowCommand" OnRowDataBound="EgvContent_RowDataBound">
            <Columns>
                <asp:BoundField HeaderText="ID" DataField="WorkId" />
                <asp:TemplateField HeaderText="工作名称">
                    <ItemTemplate><pec:LinkImage ID="LinkImageModel" runat="server" /><asp:HyperLink ID="HypTitle" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField HeaderText="录入者" DataField="UserName" />
                <asp:BoundField HeaderText="录入时间" DataField="InputTime" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                <asp:TemplateField HeaderText="状态">
                    <ItemTemplate><asp:Label ID="LabStatusName" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <asp:HyperLink ID="ContentModify" runat="server" />
                        <asp:LinkButton ID="ContentDelete" runat="server" />
                        <asp:LinkButton ID="ContentRestore" runat="server" Visible="false" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:HiddenField ID="HdnListType" runat="server" Value="-1" />
        <asp:HiddenField ID="HdnStatus" runat="server" Value="100" />
        <asp:HiddenField ID="HdnSearchType" runat="server" />
        <asp:HiddenField ID="HdnSearchKeyword" runat="server" />
        <asp:ObjectDataSource ID="OdsContents" runat="server" TypeName="DradeZo.SiteFactory.Bll.Work.WorkManage"
            SelectMethod="GetWorkList" SelectCountMethod="GetTotalOfWorkInfo" EnablePaging="true"
            StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:QueryStringParameter Name="workCategoryId" QueryStringField="cid" Type="Int32" DefaultValue="0" />
                <asp:ControlParameter Name="sortType" ControlID="HdnListType" PropertyName="Value" Type="Int32" DefaultValue="-1" />
                <asp:ControlParameter Name="status" ControlID="HdnStatus" PropertyName="Value" Type="Int32" DefaultValue="100" />
                <asp:ControlParameter Name="searchField" ControlID="HdnSearchType" PropertyName="Value" DefaultValue="" ConvertEmptyStringToNull="false" />
                <asp:ControlParameter Name="keyword" ControlID="HdnSearchKeyword" PropertyName="Value" DefaultValue="" ConvertEmptyStringToNull="false" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <p><asp:Button ID="EBtnBatchDelete" runat="server" Text="批量删除" CommandName="D" OnClick="EBtnBatchDelete_Click" />
            <asp:Button ID="EBtnPass" runat="server" Text="审核通过" OnClick="EBtnPass_Click" />
            <asp:Button ID="EBtnCancelPass" runat="server" Text="取消审核" OnClick="EBtnCancelPass_Click" />
            <asp:Button ID="EBtnRestore" runat="server" Text="还原" Visible="false" OnClick="EBtnRestore_Click" /></p>
        <p><asp:DropDownList ID="DrpSearchType" runat="server">
                <asp:ListItem Value="WorkName">工作名称</asp:ListItem>
                <asp:ListItem Value="WorkID">工作ID</asp:ListItem>
            </asp:DropDownList>
            <asp:TextBox ID="TxtSearchKeyword" runat="server" />
            <asp:Button ID="BtnSearch" runat="server" Text="搜索" OnClick="BtnSearch_Click" /></p>
    </form>
</body>
</html>
