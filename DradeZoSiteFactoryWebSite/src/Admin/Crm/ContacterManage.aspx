<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ContacterManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>联系人管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <ul>
            <pec:ExtendedLiteral ID="LitAllContacter" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkAll" runat="server" CommandArgument="0" OnClick="ShowBookmarks">所有联系人</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LitMainConteacter" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkMain" runat="server" CommandArgument="3" OnClick="ShowBookmarks">主联系人</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LitOtherConteacter" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkOther" runat="server" CommandArgument="4" OnClick="ShowBookmarks">其他联系人</asp:LinkButton></li>
        </ul>
        <pe:ExtendedGridView ID="EgvContacter" runat="server" DataSourceID="OdsContacter" DataKeyNames="ContacterId" AutoGenerateColumns="false"
            AutoGenerateCheckBoxColumn="true" AllowPaging="true" PageSize="20" EmptyDataText="没有联系人！"
            OnRowCommand="EgvContacter_RowCommand" OnRowDataBound="EgvContacter_RowDataBound">
            <Columns>
                <asp:HyperLinkField DataTextField="TrueName" HeaderText="真实姓名" DataNavigateUrlFields="ContacterId" DataNavigateUrlFormatString="ContacterShow.aspx?ContacterId={0}" />
                <asp:BoundField DataField="ShortedForm" HeaderText="所属客户" />
                <asp:BoundField DataField="Title" HeaderText="称谓" />
                <asp:BoundField DataField="OfficePhone" HeaderText="办公电话" />
                <asp:BoundField DataField="Mobile" HeaderText="移动电话" />
                <asp:BoundField DataField="Email" HeaderText="电子邮箱" />
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <pec:ExtendedAnchor ID="ModifyOwn" runat="server" HRef='<%# "Contacter.aspx?Action=Modify&ContacterId=" + Eval("ContacterId") %>' Disabled="true">修改</pec:ExtendedAnchor>
                        <asp:LinkButton ID="LbtnDelete" runat="server" Text="删除" CommandName="Del" CommandArgument='<%# Eval("ContacterId") %>'
                            OnClientClick="return confirm('确定要删除此联系人吗？');" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsContacter" runat="server" TypeName="DradeZo.SiteFactory.Bll.Crm.Contacter" SelectMethod="GetList"
            SelectCountMethod="GetTotalOfContacter" EnablePaging="true" StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:QueryStringParameter Name="searchType" QueryStringField="SearchType" Type="Int32" DefaultValue="0" />
                <asp:ControlParameter Name="keyword" ControlID="HdnKeyword" PropertyName="Value" />
                <asp:ControlParameter Name="type" ControlID="HdnType" PropertyName="Value" Type="Int32" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <asp:HiddenField ID="HdnType" runat="server" Value="0" />
        <asp:HiddenField ID="HdnKeyword" runat="server" />
        <p><pec:ExtendedButton ID="BtnDelete" runat="server" Text="删除选中的联系人" OnClick="BtnDelete_Click" OnClientClick="return confirm('确定要删除选中的联系人吗？');" /></p>
    </form>
</body>
</html>
