<%@ Application Codebehind="Global.asax.cs" Inherits="DradeZo.UserManage.Host.MvcApplication" Language="C#" %>
