<%@ WebService Language="C#" Class="SiteGroupHub.ShareDataService, SiteGroupHub" %>
