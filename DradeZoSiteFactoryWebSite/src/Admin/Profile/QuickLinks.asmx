<%@ WebService Language="C#" Class="DradeZo.SiteFactory.Web.Components.QuickLinks" %>
