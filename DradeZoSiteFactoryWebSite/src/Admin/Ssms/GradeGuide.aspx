<%@ Page Language="C#" MasterPageFile="~/Admin/Ssms/SsmsGuide.master" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.GradeGuide" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CphTitle" runat="server">年级</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="CphSubMenu" runat="server">
    <asp:HiddenField ID="HdnSchoolId" runat="server" />
    <asp:Repeater ID="rptgrade" runat="server" DataSourceID="OdsGrade">
        <HeaderTemplate><ul></HeaderTemplate>
        <ItemTemplate><li><a href="StudentClassManager.aspx?SchoolId=<%# Eval("SchoolId") %>&amp;GradeId=<%# Eval("GradeId") %>" target="main_right"><%# HttpUtility.HtmlEncode(Eval("GradeName")) %></a></li></ItemTemplate>
        <FooterTemplate></ul></FooterTemplate>
    </asp:Repeater>
    <asp:ObjectDataSource ID="OdsGrade" runat="server" TypeName="DradeZo.SiteFactory.Bll.Ssms.Grade" SelectMethod="GetGradeNameBySchoolId">
        <SelectParameters><asp:ControlParameter Name="schoolId" ControlID="HdnSchoolId" PropertyName="Value" Type="Int32" /></SelectParameters>
    </asp:ObjectDataSource>
</asp:Content>
