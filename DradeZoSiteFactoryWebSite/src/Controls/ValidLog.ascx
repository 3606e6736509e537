<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.ValidLog" %>
<pe:ExtendedGridView ID="EgvUserValid" runat="server" DataSourceID="OdsUserValid" AutoGenerateColumns="false"
    AllowPaging="true" PageSize="20" DataKeyNames="LogId" EmptyDataText="没有有效期记录">
    <Columns>
        <asp:BoundField HeaderText="会员名" DataField="UserName" />
        <asp:BoundField HeaderText="时间" DataField="LogTime" />
        <asp:TemplateField HeaderText="增减">
            <ItemTemplate><%# ((int)Eval("IncomePayOut") == 1 ? "+" : (int)Eval("IncomePayOut") == 2 ? "-" : "") + Eval("ValidNum") + "天" %></ItemTemplate>
        </asp:TemplateField>
        <asp:BoundField HeaderText="摘要" DataField="Remark" />
    </Columns>
</pe:ExtendedGridView>
<asp:ObjectDataSource ID="OdsUserValid" runat="server" TypeName="DradeZo.SiteFactory.Bll.UserManage.UserValidLog"
    SelectMethod="GetList" SelectCountMethod="GetTotal" EnablePaging="true" OnSelecting="OdsUserValid_Selecting"
    StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
    <SelectParameters>
        <asp:Parameter Name="searchType" Type="Int32" />
        <asp:Parameter Name="field" Type="Int32" />
        <asp:Parameter Name="keyword" Type="String" />
        <asp:Parameter Name="incomePayOut" Type="Int32" DefaultValue="0" />
    </SelectParameters>
</asp:ObjectDataSource>
