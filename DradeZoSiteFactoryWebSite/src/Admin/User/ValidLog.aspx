<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.User.ValidLog" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>有效期记录</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <ul>
            <li <pec:ExtendedLiteral ID="LitAll" runat="server" />><asp:LinkButton ID="LinkAll" runat="server" CommandArgument="-1" OnClick="ShowBookmarks">所有记录</asp:LinkButton></li>
            <li <pec:ExtendedLiteral ID="LitAdd" runat="server" />><asp:LinkButton ID="LinkAdd" runat="server" CommandArgument="1" OnClick="ShowBookmarks">增加的记录</asp:LinkButton></li>
            <li <pec:ExtendedLiteral ID="LitDeduct" runat="server" />><asp:LinkButton ID="LinkDeduct" runat="server" CommandArgument="2" OnClick="ShowBookmarks">扣除的记录</asp:LinkButton></li>
        </ul>
        <pe:ExtendedGridView ID="EgvUserValid" runat="server" DataSourceID="OdsUserValid" AutoGenerateColumns="false"
            AllowPaging="true" PageSize="20" DataKeyNames="LogId" EmptyDataText="没有有效期记录" OnRowDataBound="EgvUserValid_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="会员名">
                    <ItemTemplate><asp:HyperLink ID="HypUserName" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField HeaderText="时间" DataField="LogTime" />
                <asp:TemplateField HeaderText="增减">
                    <ItemTemplate><%# GetIncomePayout((int)Eval("IncomePayOut"), (int)Eval("ValidNum")) %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField HeaderText="摘要" DataField="Remark" />
                <asp:BoundField HeaderText="录入者" DataField="Inputer" />
                <asp:BoundField HeaderText="IP" DataField="IP" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:HiddenField ID="HdnSearchType" runat="server" />
        <asp:HiddenField ID="HdnField" runat="server" />
        <asp:HiddenField ID="HdnKeyword" runat="server" />
        <asp:HiddenField ID="HdnType" runat="server" Value="-1" />
        <asp:ObjectDataSource ID="OdsUserValid" runat="server" TypeName="DradeZo.SiteFactory.Bll.UserManage.UserValidLog"
            SelectMethod="GetList" SelectCountMethod="GetTotal" EnablePaging="true"
            StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:ControlParameter Name="searchType" ControlID="HdnSearchType" PropertyName="Value" Type="Int32" />
                <asp:ControlParameter Name="field" ControlID="HdnField" PropertyName="Value" Type="Int32" />
                <asp:ControlParameter Name="keyword" ControlID="HdnKeyword" PropertyName="Value" Type="String" ConvertEmptyStringToNull="false" />
                <asp:ControlParameter Name="incomePayOut" ControlID="HdnType" PropertyName="Value" Type="Int32" />
            </SelectParameters>
        </asp:ObjectDataSource>
        删除
        <asp:RadioButtonList ID="RadlDatepartType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="0" Selected="True">10天前</asp:ListItem>
            <asp:ListItem Value="1">1个月前</asp:ListItem>
            <asp:ListItem Value="2">2个月前</asp:ListItem>
            <asp:ListItem Value="3">3个月前</asp:ListItem>
            <asp:ListItem Value="4">6个月前</asp:ListItem>
            <asp:ListItem Value="5">1年前</asp:ListItem>
        </asp:RadioButtonList>
        的有效期记录
        <asp:Button ID="BtnDelete" runat="server" Text="删除" OnClick="BtnDelete_Click" OnClientClick="return confirm('确定要删除这些有效期记录吗？');" />
    </form>
</body>
</html>
