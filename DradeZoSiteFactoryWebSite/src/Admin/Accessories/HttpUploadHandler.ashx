<%@ WebHandler Language="C#" Class="DradeZo.SiteFactory.WebSite.Admin.Accessories.HttpUploadHandler" %>
