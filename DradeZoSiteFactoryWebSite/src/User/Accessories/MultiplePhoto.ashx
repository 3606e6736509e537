<%@ WebHandler Language="C#" Class="DradeZo.SiteFactory.WebSite.User.Accessories.HttpUploadHandler" %>
