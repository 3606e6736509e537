<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.PointLog" %>
<pe:ExtendedGridView ID="EgvUserPoint" runat="server" DataSourceID="OdsUserPoint" AutoGenerateColumns="false"
    AllowPaging="true" PageSize="20" DataKeyNames="LogId" EmptyDataText="没有点券记录">
    <Columns>
        <asp:BoundField HeaderText="会员名" DataField="UserName" />
        <asp:BoundField HeaderText="时间" DataField="LogTime" />
        <asp:TemplateField HeaderText="收入">
            <ItemTemplate><%# (int)Eval("IncomePayOut") == 1 ? Eval("Point") : "" %></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="支出">
            <ItemTemplate><%# (int)Eval("IncomePayOut") == 2 ? Eval("Point") : "" %></ItemTemplate>
        </asp:TemplateField>
        <asp:BoundField HeaderText="摘要" DataField="Remark" />
        <asp:BoundField HeaderText="IP" DataField="IP" />
    </Columns>
</pe:ExtendedGridView>
<asp:ObjectDataSource ID="OdsUserPoint" runat="server" TypeName="DradeZo.SiteFactory.Bll.UserManage.UserPointLog"
    SelectMethod="GetList" SelectCountMethod="GetTotal" EnablePaging="true" OnSelecting="OdsUserPoint_Selecting"
    StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
    <SelectParameters>
        <asp:Parameter Name="searchType" Type="Int32" />
        <asp:Parameter Name="field" Type="Int32" />
        <asp:Parameter Name="keyword" Type="String" />
        <asp:Parameter Name="incomePayOut" Type="Int32" DefaultValue="0" />
    </SelectParameters>
</asp:ObjectDataSource>
