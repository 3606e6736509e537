<%@ WebService Language="C#" Class="DradeZo.SiteFactory.WebSite.WebServices.SiteGroupService, DradeZo.SiteFactory.WebSite" %>
