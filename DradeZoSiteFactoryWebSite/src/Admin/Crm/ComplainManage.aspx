<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ComplainManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>投诉记录管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <ul>
            <pec:ExtendedLiteral ID="LitAll" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkAll" runat="server" CommandArgument="0" OnClick="ShowBookmarks">所有投诉</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LitUnDo" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkUnDo" runat="server" CommandArgument="4" OnClick="ShowBookmarks">未处理</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LitDoing" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkDoing" runat="server" CommandArgument="5" OnClick="ShowBookmarks">处理中</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LitDo" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkDo" runat="server" CommandArgument="6" OnClick="ShowBookmarks">已处理</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LitBack" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkBack" runat="server" CommandArgument="7" OnClick="ShowBookmarks">已回访</asp:LinkButton></li>
        </ul>
        <pe:ExtendedGridView ID="EgvComplain" runat="server" DataSourceID="OdsComplain" DataKeyNames="ItemId" AutoGenerateColumns="false"
            AutoGenerateCheckBoxColumn="true" AllowPaging="true" PageSize="20" EmptyDataText="没有投诉记录！" OnRowDataBound="EgvComplain_RowDataBound">
            <Columns>
                <asp:HyperLinkField DataTextField="Title" HeaderText="主题" DataNavigateUrlFields="ItemId" DataNavigateUrlFormatString="ComplainShow.aspx?ItemId={0}" />
                <asp:BoundField DataField="ShortedForm" HeaderText="客户" />
                <asp:BoundField DataField="ComplainType" HeaderText="投诉类型" />
                <asp:BoundField DataField="DateAndTime" HeaderText="投诉时间" />
                <asp:BoundField DataField="MagnitudeOfExigence" HeaderText="紧急程度" />
                <asp:BoundField DataField="Status" HeaderText="状态" />
                <asp:BoundField DataField="FirstReceiver" HeaderText="首问接待人" />
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <a href='ComplainShow.aspx?ItemId=<%# Eval("ItemId") %>'>查看</a>
                        <pec:ExtendedAnchor ID="ModifyOwn" runat="server" HRef='<%# "Complain.aspx?Action=Modify&ItemId=" + Eval("ItemId") %>' Disabled="true">修改</pec:ExtendedAnchor>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsComplain" runat="server" TypeName="DradeZo.SiteFactory.Bll.Crm.Complain" SelectMethod="GetList"
            SelectCountMethod="GetTotal" EnablePaging="true" StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:QueryStringParameter Name="searchType" QueryStringField="SearchType" Type="Int32" DefaultValue="0" />
                <asp:QueryStringParameter Name="field" QueryStringField="Field" Type="Int32" DefaultValue="0" />
                <asp:QueryStringParameter Name="keyword" QueryStringField="Keyword" DefaultValue="" />
                <asp:ControlParameter Name="type" ControlID="HdnType" PropertyName="Value" Type="Int32" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <asp:HiddenField ID="HdnType" runat="server" Value="0" />
        <asp:HiddenField ID="HdnSearchType" runat="server" />
        <p><pec:ExtendedButton ID="BtnDelete" runat="server" Text="删除选中的记录" OnClick="BtnDelete_Click" OnClientClick="return confirm('确定要删除选中的投诉记录吗？');" />
            <asp:Button ID="BtnExport" runat="server" Text="导出到 Excel" OnClick="BtnExport_Click" /></p>
    </form>
</body>
</html>
