<%@ Page Language="C#" MasterPageFile="~/Admin/Ssms/SsmsGuide.master" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.StudentClassGuide" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CphTitle" runat="server">班级</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="CphSubMenu" runat="server">
    <asp:HiddenField ID="HdnGradeId" runat="server" />
    <asp:Repeater ID="rptclass" runat="server" DataSourceID="OdsClass">
        <HeaderTemplate><ul></HeaderTemplate>
        <ItemTemplate><li><a href="StudentManager.aspx?GradeId=<%# Eval("GradeId") %>&amp;ClassId=<%# Eval("ClassId") %>" target="main_right"><%# HttpUtility.HtmlEncode(Eval("ClassName")) %></a></li></ItemTemplate>
        <FooterTemplate></ul></FooterTemplate>
    </asp:Repeater>
    <asp:ObjectDataSource ID="OdsClass" runat="server" TypeName="DradeZo.SiteFactory.Bll.Ssms.StudentClass" SelectMethod="GetClassNameByGradeId">
        <SelectParameters><asp:ControlParameter Name="gradeId" ControlID="HdnGradeId" PropertyName="Value" Type="Int32" /></SelectParameters>
    </asp:ObjectDataSource>
</asp:Content>
