<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ProductRecycle" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>商品回收站</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <p>排序：<asp:DropDownList ID="DropRescentQuery" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropRescentQuerySelectedIndex_Changed">
                <asp:ListItem Value="0">按更新时间排序</asp:ListItem><asp:ListItem Value="1">按ID排序</asp:ListItem>
            </asp:DropDownList></p>
        <pe:ExtendedGridView ID="EgvContentRecycle" runat="server" DataSourceID="OdsContents" DataKeyNames="GeneralId" AutoGenerateColumns="false"
            AutoGenerateCheckBoxColumn="true" AllowPaging="true" PageSize="20" EmptyDataText="回收站中没有商品！"
            OnRowDataBound="EgvContentRecycle_RowDataBound" OnRowCommand="EgvContentRecycle_RowCommand">
            <Columns>
                <asp:BoundField DataField="GeneralId" HeaderText="ID" />
                <asp:TemplateField HeaderText="商品名称">
                    <ItemTemplate><asp:Image ID="ImgItemIcon" runat="server" /><asp:PlaceHolder ID="PlhLink" runat="server">[链接]</asp:PlaceHolder><pec:ExtendedHyperLink ID="LnkNodeLink" runat="server" /><asp:HyperLink ID="LnkTitle" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Inputer" HeaderText="录入者" />
                <asp:TemplateField HeaderText="已生成"><ItemTemplate><asp:Label ID="LblIsCreateHtml" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="状态"><ItemTemplate><asp:Label ID="LabStatus" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <asp:LinkButton ID="LbtnRestore" runat="server" CommandName="RestoreContent" CommandArgument='<%# Eval("GeneralId") %>'>还原</asp:LinkButton>
                        <asp:LinkButton ID="LbtnDelete" runat="server" CommandName="DeleteContent" CommandArgument='<%# Eval("GeneralId") %>' OnClientClick="return confirm('确定要彻底删除此商品吗？');">彻底删除</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:HiddenField ID="HdnListType" runat="server" Value="0" />
        <asp:HiddenField ID="HdnStatus" runat="server" Value="-3" />
        <asp:HiddenField ID="HdnSearchType" runat="server" Value="Title" />
        <asp:HiddenField ID="HdnSearchKeyword" runat="server" />
        <asp:ObjectDataSource ID="OdsContents" runat="server" TypeName="DradeZo.SiteFactory.Bll.Contents.ContentManage" SelectMethod="GetSearchContentList"
            SelectCountMethod="GetTotalOfCommonModelInfo" EnablePaging="true" StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:QueryStringParameter Name="nodeId" QueryStringField="NodeID" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="modelId" Type="Int32" DefaultValue="0" />
                <asp:ControlParameter Name="sortType" ControlID="HdnListType" PropertyName="Value" Type="Int32" DefaultValue="0" />
                <asp:ControlParameter Name="status" ControlID="HdnStatus" PropertyName="Value" Type="Int32" DefaultValue="-3" />
                <asp:ControlParameter Name="searchType" ControlID="HdnSearchType" PropertyName="Value" Type="String" />
                <asp:ControlParameter Name="keyword" ControlID="HdnSearchKeyword" PropertyName="Value" Type="String" />
                <asp:Parameter Name="isIncludeChild" Type="Boolean" DefaultValue="true" />
                <asp:Parameter Name="specialId" Type="Int32" DefaultValue="0" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <p>
            <asp:Button ID="EBtnRestore" runat="server" Text="还原选定的商品" OnClick="EBtnRestore_Click" />
            <asp:Button ID="EBtnDelete" runat="server" Text="彻底删除选定的商品" OnClick="EBtnDelete_Click" OnClientClick="return confirm('确定要彻底删除选中的商品吗？');" />
        </p>
        <p><asp:DropDownList ID="DrpSearchType" runat="server">
                <asp:ListItem Value="Title">商品名称</asp:ListItem><asp:ListItem Value="Inputer">录入者</asp:ListItem>
            </asp:DropDownList>
            <asp:TextBox ID="TxtSearchKeyword" runat="server" />
            <asp:Button ID="BtnSearch" runat="server" Text="搜索" OnClick="BtnSearch_Click" /></p>
    </form>
</body>
</html>
