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
            Response.Clear();
            Response.ContentType = "text/xml; charset=UTF-8";
            Response.CacheControl = "no-cache";
            var xTreeList = new XTreeCollection();
            string action = RequestStringToLower("Action");
            string str1 = action;
            if (str1 != null && str1 == "templateselect")
            {
                TemplateSelect(xTreeList);
            }
            else
            {
                TemplateManage(xTreeList);
            }
            Response.Write(xTreeList.ToString());
            Response.End();
        }
        private void TemplateManage(ICollection<XTreeItem> xTreeList)
        {
            string str = BasePath;
            str = str + SiteConfig.SiteOption.ManageDir;
            string str2 = templatePath;
            string dir = Request["Dir"];
            dir = str2 + dir + "/";
            if (!IsUnderTemplateRoot(dir))
            {
                return;
            }
            var info = new DirectoryInfo(Request.PhysicalApplicationPath + dir);
            foreach (DirectoryInfo info2 in info.GetDirectories())
            {
                if ((info2.Name != SiteConfig.SiteOption.LabelDirConfig) && (info2.Name != SiteConfig.SiteOption.PagerLabelDirConfig))
                {
                    string url = str + "/Template/ModelTemplateManage.aspx?Dir=" +
                                 Server.UrlEncode(Request.QueryString["Dir"] + "/" + info2.Name);
                    var item = new XTreeItem
                                   {Text = info2.Name, ArrModelId = "", ArrModelName = "", Icon = "", NodeId = "", Target = "main_right", Expand = "0", AnchorType = "1"};
                    if (info2.GetDirectories().Length > 0)
                    {
                        item.XmlSrc = str + "/Template/ModelTemplateDirectoriesXML.aspx?Dir=" +
                                      Server.UrlEncode(Request["Dir"] + "/" + info2.Name);
                    }
                    item.Action = url;
                    xTreeList.Add(item);
                }
            }
        }
        private bool IsUnderTemplateRoot(string dir)
        {
            string root = Path.GetFullPath(Request.PhysicalApplicationPath + templatePath + "/");
            string full = Path.GetFullPath(Request.PhysicalApplicationPath + dir);
            return full.StartsWith(root, System.StringComparison.OrdinalIgnoreCase);
        }
        private void TemplateSelect(ICollection<XTreeItem> xTreeList)
        {
            string str = BasePath;
            str = str + SiteConfig.SiteOption.ManageDir;
            string str2 = templatePath;
            string dir = Request["Dir"];
            dir = str2 + dir + "/";
            if (!IsUnderTemplateRoot(dir))
            {
                return;
            }
            var info = new DirectoryInfo(Request.PhysicalApplicationPath + dir);
            foreach (DirectoryInfo info2 in info.GetDirectories())
            {
                if ((info2.Name != SiteConfig.SiteOption.LabelDirConfig) && (info2.Name != SiteConfig.SiteOption.PagerLabelDirConfig))
                {
                    string url = str + "/Accessories/ShowTemplates.aspx?FilesDir=" +
                                 Server.UrlEncode(Request.QueryString["Dir"] + "/" + info2.Name);
                    var item = new XTreeItem
                                   {
                                       Text = info2.Name,
                                       ArrModelId = "",
                                       ArrModelName = "",
                                       Icon = "",
                                       NodeId = "",
                                       Target = "main_right",
                                       Expand = "0",
                                       AnchorType = "1"
                                   };
                    if (info2.GetDirectories().Length > 0)
                    {
                        item.XmlSrc = str + "/Template/ModelTemplateDirectoriesXML.aspx?Action=TemplateSelect&Dir=" +
                                      Server.UrlEncode(Request["Dir"] + "/" + info2.Name);
                    }
                    item.Action = url;
                    xTreeList.Add(item);
                }
            }
        }
    }
}
