<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ClientManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>客户管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <ul>
            <pec:ExtendedLiteral ID="LitAll" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkAll" runat="server" CommandArgument="0" OnClick="ShowBookmarks">所有客户</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LitEnterprise" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkEnterprise" runat="server" CommandArgument="1" OnClick="ShowBookmarks">企业客户</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LitIndividual" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkIndividual" runat="server" CommandArgument="2" OnClick="ShowBookmarks">个人客户</asp:LinkButton></li>
        </ul>
        <pe:ExtendedGridView ID="EgvClient" runat="server" DataSourceID="OdsClient" DataKeyNames="ClientId" AutoGenerateColumns="false"
            AutoGenerateCheckBoxColumn="true" AllowPaging="true" PageSize="20" EmptyDataText="没有客户！"
            OnRowCommand="EgvClient_RowCommand" OnRowDataBound="EgvClient_RowDataBound">
            <Columns>
                <asp:BoundField DataField="ClientId" HeaderText="ID" />
                <asp:TemplateField HeaderText="客户名称">
                    <ItemTemplate><pec:ExtendedAnchor ID="LnkClientName" runat="server" HRef='<%# "ClientShow.aspx?ClientID=" + Eval("ClientId") %>'><%# HttpUtility.HtmlEncode(Eval("ClientName")) %></pec:ExtendedAnchor></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="客户类别"><ItemTemplate><%# GetClientTypeName((int)Eval("ClientType")) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="客户组别"><ItemTemplate><%# GetClientGroupName((int)Eval("GroupId")) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="客户阶段"><ItemTemplate><%# GetPhaseTypeName(Eval("PhaseType").ToString()) %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="LastContactedTime" HeaderText="最后联系时间" />
                <asp:BoundField DataField="Owner" HeaderText="所有者" />
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <pec:ExtendedAnchor ID="ClientView" runat="server" HRef='<%# "ClientShow.aspx?ClientID=" + Eval("ClientId") %>'>查看</pec:ExtendedAnchor>
                        <pec:ExtendedAnchor ID="ModifyOwn" runat="server" HRef='<%# "Client.aspx?Action=Modify&ClientID=" + Eval("ClientId") %>'>修改</pec:ExtendedAnchor>
                        <pec:ExtendedLinkButton ID="LbtnDelete" runat="server" Text="删除" CommandName="Del" CommandArgument='<%# Eval("ClientId") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsClient" runat="server" TypeName="DradeZo.SiteFactory.Bll.Crm.Client" SelectMethod="GetList"
            SelectCountMethod="GetTotalOfClient" EnablePaging="true" StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:ControlParameter Name="searchType" ControlID="HdnSearchType" PropertyName="Value" Type="Int32" />
                <asp:ControlParameter Name="keyword" ControlID="HdnKeyword" PropertyName="Value" />
                <asp:ControlParameter Name="type" ControlID="HdnType" PropertyName="Value" Type="Int32" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <asp:HiddenField ID="HdnType" runat="server" Value="0" />
        <asp:HiddenField ID="HdnKeyword" runat="server" />
        <asp:HiddenField ID="HdnSearchType" runat="server" Value="0" />
        <p><pec:ExtendedButton ID="BtnDelete" runat="server" Text="删除选中的客户" OnClick="BtnDelete_Click" />
            <pec:ExtendedButton ID="BtnRelease" runat="server" Text="设为公共客户" Visible="false" OnClick="BtnRelease_Click" />
            <pec:ExtendedButton ID="BtnAssociate" runat="server" Text="设为我的客户" Visible="false" OnClick="BtnAssociate_Click" />
            <pec:ExtendedButton ID="EBtnBatchMove" runat="server" Text="批量设置所有者" OnClick="EBtnBatchMove_Click" />
            <pec:ExtendedButton ID="EBtnMergeClient" runat="server" Text="合并客户" OnClick="EBtnMergeClient_Click" />
            <pec:ExtendedButton ID="EBtnShellOutClient" runat="server" Text="客户交接" OnClick="EBtnShellOutClient_Click" /></p>
    </form>
</body>
</html>
