using System.Web.UI;

// ContextMenu, DropdownMenu and SubMenuContainer serve these from the site's assembly.
[assembly: WebResource("DradeZo.SiteFactory.ExtendedControls.OperatingMenu.Resources.jquery.contextmenu.js", "text/javascript")]
[assembly: WebResource("DradeZo.SiteFactory.ExtendedControls.OperatingMenu.Resources.right.gif", "image/gif")]
