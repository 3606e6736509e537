// Stand-in for AjaxControlToolkit: the client script of its controls, served as a web resource.
using System.Web.UI;

[assembly: WebResource("AjaxControlToolkit.AjaxControlToolkit.js", "text/javascript")]
