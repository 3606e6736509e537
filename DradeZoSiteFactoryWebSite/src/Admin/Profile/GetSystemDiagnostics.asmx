<%@ WebService Language="C#" Class="DradeZo.SiteFactory.WebSite.Admin.Profile.GetSystemDiagnostics" %>
