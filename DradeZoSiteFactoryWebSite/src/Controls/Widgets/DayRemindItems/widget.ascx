<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.Widgets.DayRemindItems_widget" %>
<script type="text/javascript">
    function UpdateStatus(id, remindId) {
        <%= Page.ClientScript.GetCallbackEventReference(this, "remindId", "function () { document.getElementById(id).disabled = true; }", "null") %>;
    }
</script>
<asp:HiddenField ID="HiddenField1" runat="server" />
<pe:ExtendedGridView ID="EgvRemindItem" runat="server" DataSourceID="odsRmind" AutoGenerateColumns="false" OnRowDataBound="EgvRemindItem_RowDataBound" EmptyDataText="没有到期的提醒。">
    <Columns>
        <asp:TemplateField HeaderText="提醒内容"><ItemTemplate>
            <asp:LinkButton ID="LBtnContent" runat="server" Text='<%# Eval("RemindContent") %>' CommandName="Show" CommandArgument='<%# Eval("CorrelativeClient") %>' OnCommand="EgvRemindItem_RowCommand" />
            (<%# Eval("RemindTime") %>)
        </ItemTemplate></asp:TemplateField>
        <asp:TemplateField HeaderText="处理"><ItemTemplate><asp:LinkButton ID="LBtnStatus" runat="server" Text="设为已处理" /></ItemTemplate></asp:TemplateField>
    </Columns>
</pe:ExtendedGridView>
<asp:ObjectDataSource ID="odsRmind" runat="server" TypeName="DradeZo.SiteFactory.Bll.Crm.RemindItem" SelectMethod="GetInfoList">
    <SelectParameters>
        <asp:Parameter Name="startRowIndex" Type="Int32" DefaultValue="0" />
        <asp:Parameter Name="maximumRows" Type="Int32" DefaultValue="10" />
        <asp:Parameter Name="searchType" Type="Int32" DefaultValue="2" />
        <asp:ControlParameter Name="keyword" ControlID="HiddenField1" PropertyName="Value" />
    </SelectParameters>
</asp:ObjectDataSource>
