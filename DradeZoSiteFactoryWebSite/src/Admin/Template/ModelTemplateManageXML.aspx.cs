/*
 * Writes an XML tree of the subfolders under /CommonTemplate for a client tree control and ends
 * the response without rendering the page. Page_Load picks a mode from the Action parameter.
 * TemplateManage builds nodes that open a folder in ModelTemplateManage.aspx. TemplateSelect
 * builds nodes that open ShowTemplates.aspx. Both modes reject any Dir that resolves outside the
 * template root, skip the two configured label folders, and give a node an XmlSrc back to this
 * page only when that folder has subfolders, so the tree loads one level per request.
 */
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.IO;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Template
{
    
    public class ModelTemplateDirectoriesXml : AdminPage
    {
        protected HtmlForm form1;
        protected string templatePath = "/CommonTemplate";
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Any buffered output is cleared so that the XML tree is the only content; no-cache
            // makes each expand request fetch the current folders.
            Response.Clear();
            Response.ContentType = "text/xml; charset=UTF-8";
            Response.CacheControl = "no-cache";
            var xTreeList = new XTreeCollection();
            string action = RequestStringToLower("Action");
            // The action is lower-cased, so "TemplateSelect" in any case matches; a missing Action
            // falls through to the manage tree.
            if (action != null && action == "templateselect")
            {
                TemplateSelect(xTreeList);
            }
            else
            {
                TemplateManage(xTreeList);
            }
            Response.Write(xTreeList.ToString());
            // Response.End stops the request here, so the page markup is never added after the
            // XML.
            Response.End();
        }
        private void TemplateManage(ICollection<XTreeItem> xTreeList)
        {
            string managePath = BasePath;
            managePath = managePath + SiteConfig.SiteOption.ManageDir;
            string templateRoot = templatePath;
            string dir = Request["Dir"];
            // The client Dir is taken as relative to the template root. For example, Dir=/News
            // gives "/CommonTemplate/News/", and no Dir gives "/CommonTemplate/".
            dir = templateRoot + dir + "/";
            if (!IsUnderTemplateRoot(dir))
            {
                // A rejected path returns with no items, so the client gets an empty tree rather
                // than an error.
                return;
            }
            var directory = new DirectoryInfo(Request.PhysicalApplicationPath + dir);
            foreach (DirectoryInfo subDirectory in directory.GetDirectories())
            {
                // Folders whose names match the configured label and pager-label folders are left
                // out of the tree.
                if ((subDirectory.Name != SiteConfig.SiteOption.LabelDirConfig) && (subDirectory.Name != SiteConfig.SiteOption.PagerLabelDirConfig))
                {
                    string url = managePath + "/Template/ModelTemplateManage.aspx?Dir=" +
                                 Server.UrlEncode(Request.QueryString["Dir"] + "/" + subDirectory.Name);
                    var item = new XTreeItem
                                   {Text = subDirectory.Name, ArrModelId = "", ArrModelName = "", Icon = "", NodeId = "", Target = "main_right", Expand = "0", AnchorType = "1"};
                    // Only folders that have subfolders get an XmlSrc, so leaf nodes offer nothing
                    // to expand.
                    if (subDirectory.GetDirectories().Length > 0)
                    {
                        item.XmlSrc = managePath + "/Template/ModelTemplateDirectoriesXML.aspx?Dir=" +
                                      Server.UrlEncode(Request["Dir"] + "/" + subDirectory.Name);
                    }
                    item.Action = url;
                    xTreeList.Add(item);
                }
            }
        }
        private bool IsUnderTemplateRoot(string dir)
        {
            // GetFullPath resolves any ".." segments before the prefix test, so Dir=/../Bin
            // resolves beside the root and fails the check. The root itself, with no Dir, passes.
            string root = Path.GetFullPath(Request.PhysicalApplicationPath + templatePath + "/");
            string full = Path.GetFullPath(Request.PhysicalApplicationPath + dir);
            return full.StartsWith(root, System.StringComparison.OrdinalIgnoreCase);
        }
        private void TemplateSelect(ICollection<XTreeItem> xTreeList)
        {
            string managePath = BasePath;
            managePath = managePath + SiteConfig.SiteOption.ManageDir;
            string templateRoot = templatePath;
            string dir = Request["Dir"];
            dir = templateRoot + dir + "/";
            if (!IsUnderTemplateRoot(dir))
            {
                return;
            }
            var directory = new DirectoryInfo(Request.PhysicalApplicationPath + dir);
            foreach (DirectoryInfo subDirectory in directory.GetDirectories())
            {
                if ((subDirectory.Name != SiteConfig.SiteOption.LabelDirConfig) && (subDirectory.Name != SiteConfig.SiteOption.PagerLabelDirConfig))
                {
                    string url = managePath + "/Accessories/ShowTemplates.aspx?FilesDir=" +
                                 Server.UrlEncode(Request.QueryString["Dir"] + "/" + subDirectory.Name);
                    var item = new XTreeItem
                                   {
                                       Text = subDirectory.Name,
                                       ArrModelId = "",
                                       ArrModelName = "",
                                       Icon = "",
                                       NodeId = "",
                                       Target = "main_right",
                                       Expand = "0",
                                       AnchorType = "1"
                                   };
                    if (subDirectory.GetDirectories().Length > 0)
                    {
                        // The child URL repeats Action=TemplateSelect so that deeper levels stay
                        // in selection mode.
                        item.XmlSrc = managePath + "/Template/ModelTemplateDirectoriesXML.aspx?Action=TemplateSelect&Dir=" +
                                      Server.UrlEncode(Request["Dir"] + "/" + subDirectory.Name);
                    }
                    item.Action = url;
                    xTreeList.Add(item);
                }
            }
        }
    }
}
