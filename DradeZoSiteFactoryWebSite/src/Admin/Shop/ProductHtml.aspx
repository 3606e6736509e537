<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ProductHtml" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>商品静态页管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManageContent" runat="server" />
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <ul>
            <li <pec:ExtendedLiteral ID="EliteContentList" runat="server" />><asp:LinkButton ID="LinkContentList" runat="server" CommandArgument="0" OnClick="ShowBookmarks">所有商品</asp:LinkButton></li>
            <li <pec:ExtendedLiteral ID="EliteCreated" runat="server" />><asp:LinkButton ID="LinkDraft" runat="server" CommandArgument="1" OnClick="ShowBookmarks">已生成</asp:LinkButton></li>
            <li <pec:ExtendedLiteral ID="EliteUnCreated" runat="server" />><asp:LinkButton ID="LinkPending" runat="server" CommandArgument="2" OnClick="ShowBookmarks">未生成</asp:LinkButton></li>
        </ul>
        <p>
            <asp:DropDownList ID="DrpSearchType" runat="server"><asp:ListItem Value="Title">商品名称</asp:ListItem><asp:ListItem Value="Inputer">录入者</asp:ListItem><asp:ListItem Value="Editor">编辑</asp:ListItem></asp:DropDownList>
            <asp:TextBox ID="TxtSearchKeyword" runat="server" />
            <asp:Button ID="BtnSearch" runat="server" Text="搜索" OnClick="BtnSearch_Click" />
            <asp:DropDownList ID="DropRescentQuery" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropSelectedIndex_Changed">
                <asp:ListItem Value="">不限</asp:ListItem><asp:ListItem Value="1">今天</asp:ListItem><asp:ListItem Value="7">最近一周</asp:ListItem><asp:ListItem Value="30">最近一月</asp:ListItem>
            </asp:DropDownList>
        </p>
        <pe:ExtendedGridView ID="EgvContents" runat="server" DataSourceID="OdsContents" DataKeyNames="GeneralId" AutoGenerateColumns="false" AutoGenerateCheckBoxColumn="true"
            AllowPaging="true" PageSize="20" EmptyDataText="没有商品！" OnRowDataBound="EgvContents_RowDataBound">
            <Columns>
                <asp:BoundField DataField="GeneralId" HeaderText="ID" />
                <asp:TemplateField HeaderText="商品名称">
                    <ItemTemplate>
                        <asp:HyperLink ID="LnkNodeLink" runat="server" /><asp:Image ID="ImgItemIcon" runat="server" /><asp:HyperLink ID="LnkTitle" runat="server" />
                        <asp:PlaceHolder ID="PlhLink" runat="server">[转向链接]</asp:PlaceHolder>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="已生成"><ItemTemplate><asp:Label ID="LblIsCreateHtml" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <asp:LinkButton ID="LnkCreateHtml" runat="server" CommandName="CreateHtml" CommandArgument='<%# Eval("GeneralId") %>' OnCommand="EgvContents_RowCommand">生成</asp:LinkButton>
                        <asp:HyperLink ID="LnkHtmlView" runat="server" Target="_blank">查看</asp:HyperLink>
                        <asp:LinkButton ID="LnkDeleteHtml" runat="server" CommandName="DeleteHtml" CommandArgument='<%# Eval("GeneralId") %>' OnCommand="EgvContents_RowCommand">删除</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:HiddenField ID="HdnCreated" runat="server" />
        <asp:HiddenField ID="HdnListType" runat="server" />
        <asp:HiddenField ID="HdnSearchType" runat="server" />
        <asp:HiddenField ID="HdnSearchKeyword" runat="server" />
        <asp:ObjectDataSource ID="OdsContents" runat="server" TypeName="DradeZo.SiteFactory.Bll.StaticHtml.HtmlContent" SelectMethod="GetContentList"
            SelectCountMethod="GetTotalOfContentList" EnablePaging="true" StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:QueryStringParameter Name="nodeId" QueryStringField="NodeID" DefaultValue="0" Type="Int32" />
                <asp:ControlParameter Name="created" ControlID="HdnCreated" PropertyName="Value" DefaultValue="0" Type="Int32" />
                <asp:ControlParameter Name="days" ControlID="HdnListType" PropertyName="Value" DefaultValue="0" Type="Int32" />
                <asp:ControlParameter Name="searchType" ControlID="HdnSearchType" PropertyName="Value" Type="String" />
                <asp:ControlParameter Name="keyword" ControlID="HdnSearchKeyword" PropertyName="Value" Type="String" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <p>
            <asp:Button ID="BtnCreateAll" runat="server" Text="生成本栏目所有商品" OnClick="BtnCreateAll_Click" />
            <asp:Button ID="BtnCreate" runat="server" Text="生成选定的商品" OnClick="BtnCreate_Click" />
            <asp:Button ID="BtnDelete" runat="server" Text="删除选定商品的静态页" OnClick="BtnDelete_Click" />
        </p>
    </form>
</body>
</html>
