<%@ WebService Language="C#" Class="DradeZo.SiteFactory.WebSite.Admin.Contents.GetHashKeyProgressService" %>
