<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.AgentList" %>
<p><asp:Localize ID="Localize1" runat="server" Text="<%$ Resources:DynamicPageResources, Controls_Shop_AgentList_Localize1 %>" /></p>
<p><asp:TextBox ID="TxtKeyword" runat="server" /> <asp:Button ID="BtnSearch" runat="server" Text="<%$ Resources:DynamicPageResources, Controls_Shop_AgentList_BtnSearch %>" OnClick="BtnSearch_Click" /></p>
<asp:GridView ID="GdvAgent" runat="server" AutoGenerateColumns="false" EmptyDataText="没有代理商！" OnRowDataBound="GdvAgent_RowDataBound" OnRowCommand="GdvAgent_RowCommand">
    <Columns>
        <asp:BoundField DataField="UserName" HeaderText="代理商" />
        <asp:BoundField DataField="GroupName" HeaderText="代理级别" />
        <asp:BoundField DataField="RegTime" HeaderText="加入时间" DataFormatString="{0:yyyy-MM-dd}" />
        <asp:TemplateField>
            <ItemTemplate><asp:LinkButton ID="LbtnDelAgent" runat="server" CommandName="DelAgent" CommandArgument='<%# Eval("UserName") %>'
                Text="<%$ Resources:DynamicPageResources, Controls_Shop_AgentList_LbtnDelAgent %>" OnClientClick="return confirm('确定要删除此代理商吗？');" /></ItemTemplate>
        </asp:TemplateField>
    </Columns>
</asp:GridView>
