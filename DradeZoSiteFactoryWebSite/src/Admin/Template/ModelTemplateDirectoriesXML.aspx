<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Template.ModelTemplateDirectoriesXml" %>
<form id="form1" runat="server"></form>
