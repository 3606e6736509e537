<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.Widgets.MyInformation_widget" %>
<pe:ExtendedGridView ID="EgvContent" runat="server" AutoGenerateColumns="false" OnRowDataBound="EgvContent_RowDataBound" EmptyDataText="还没有您录入的内容！">
    <Columns>
        <asp:TemplateField HeaderText="标题"><ItemTemplate><asp:HyperLink ID="HypTitle" runat="server" /></ItemTemplate></asp:TemplateField>
        <asp:TemplateField HeaderText="栏目"><ItemTemplate><asp:HyperLink ID="LnkNodeLink" runat="server" /></ItemTemplate></asp:TemplateField>
        <asp:TemplateField HeaderText="状态"><ItemTemplate><asp:Label ID="LabStatus" runat="server" /></ItemTemplate></asp:TemplateField>
        <asp:TemplateField HeaderText="操作"><ItemTemplate><asp:HyperLink ID="ContentModify" runat="server" /></ItemTemplate></asp:TemplateField>
    </Columns>
</pe:ExtendedGridView>
