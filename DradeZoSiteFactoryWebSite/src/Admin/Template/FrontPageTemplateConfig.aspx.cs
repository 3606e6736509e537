/*
 * Lets an administrator view and save which front-end template file each dynamic page uses,
 * separately for each site culture. On first load it builds culture tab links, reads the template
 * list XML, and fills each TemplateSelectControl whose ID is "Template" plus a node's Key with
 * that node's Value. A missing template file is reported in the matching "Label" plus Key control.
 * On submit it reloads the XML, walks the whole control tree to copy every selector's Text back
 * into matching nodes or add new ones, then saves the document. The open tab number is kept in
 * session between requests, and a successful save clears it.
 */
using System;
using System.Collections.ObjectModel;
using System.Configuration;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Security;

using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.AccessManage;

using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.ExtendedControls;

using DradeZo.SiteFactory.Web;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Template
{
    public partial class FrontPageTemplateConfig : AdminPage
    {
        /// <summary>
        /// Holds the XML loaded in the current request; DoControl creates new nodes from this
        /// document, so it must be loaded before DoControl runs, which BtnSubmit_Click does first.
        /// </summary>
        private XmlDocument templateList;

        /// <summary>
        /// Kept in session rather than view state, so it survives the redirect after saving; reads
        /// "0" when nothing is stored.
        /// </summary>
        protected string TabID
        {
            get
            {
                if (Session["TabID"] != null)
                {
                    return Session["TabID"].ToString();
                }
                else
                {
                    return "0";
                }
            }
            set
            {
                Session["TabID"] = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {

            if (!Page.IsPostBack)
            {
                // Only a TabId in the query overwrites the stored value; otherwise the earlier
                // session value stays in use.
                if (!string.IsNullOrEmpty(RequestString("TabId")))
                {
                    TabID = RequestString("TabId");
                }

                #region 读取语言包
                StringBuilder sb=new StringBuilder();
                Collection<SiteConfigCulture> siteConfigCultureList= SiteConfig.SiteOption.SiteConfigCultureList;

                if (siteConfigCultureList.Count > 0)
                {
                    sb.Append(" <table border='0' cellpadding='0' cellspacing='0' id='cultureNameList'><tr align='center'>");

                    for(int i=0;i<siteConfigCultureList.Count;i++)
                    {
                        // Only cultures marked IsChoice get a tab, and the link text is Text up to
                        // the first '[', e.g. "English[en-US]" shows as "English"; a Text without
                        // '[' gives IndexOf -1 and Remove throws.
                        if(siteConfigCultureList[i].IsChoice)
                        {
                            sb.Append("<td class='tabtitle'><a href='FrontPageTemplateConfig.aspx?CultureName=" + siteConfigCultureList[i].Value + "' target='main_right'>" + siteConfigCultureList[i].Text.Remove(siteConfigCultureList[i].Text.IndexOf('['))+"</a></td>");

                        }
                    }
                    sb.Append("</tr></table>");
                }

                // sb is empty only when the culture list has no entries; if entries exist but none
                // is chosen, sb still holds the empty table tags and this fallback is not used.
                if (!string.IsNullOrEmpty(sb.ToString()))
                {
                    ELblTemplate.Text = sb.ToString();
                }
                else
                {
                    ELblTemplate.Text ="<table border='0' cellpadding='0' cellspacing='0'><tr align='center'><td><a href='FrontPageTemplateConfig.aspx?CultureName=zh-CN' target='main_right'>中文(中国)</a></td></tr></table>";
                }                

                #endregion


                // Each node's Value is appended straight onto this path, so template names are
                // taken as relative to the template folder.
                string filePathBead = System.Web.HttpContext.Current.Request.PhysicalApplicationPath + SiteConfig.SiteOption.TemplateDir;
                //检查是否有权修改页面编辑权限
                //初始化标识，是否有权限修改模板设置相关权限
                bool isCheckTemplateuser=RolePermissions.AccessCheck(OperateCode.SPD_SYS_TABPAGEEDIT);
                templateList = DradeZo.SiteFactory.Bll.Templates.Template.TemplateList();

                XmlNodeList childNodeList;

                if (!string.IsNullOrEmpty(RequestString("CultureName")))
                {
                    // The culture name is lowercased to match element names, e.g.
                    // CultureName=en-US selects FrontTemplateList/en-us/FrontTemplate; an unknown
                    // culture yields an empty list and no selector is filled.
                    childNodeList = templateList.SelectNodes("FrontTemplateList/" + RequestString("CultureName").ToLower() + "/FrontTemplate");
                }
                else
                {
                    childNodeList = templateList.SelectNodes("FrontTemplateList/zh-cn/FrontTemplate");
                }

                foreach (XmlNode node in childNodeList)
                {
                    // Selectors are found by ID inside the CphContent placeholder, e.g. Key
                    // "Index" looks up "TemplateIndex"; nodes without such a control are skipped.
                    TemplateSelectControl templateSelectControl = (TemplateSelectControl)Master.FindControl("CphContent").FindControl("Template" + node.Attributes["Key"].Value);
                    
                    if (templateSelectControl != null)
                    {
                        // Editing rights come from the single SPD_SYS_TABPAGEEDIT check above
                        // instead of the control's own role check.
                        templateSelectControl.IsCheckRolePermissions = false;

                        //读取权限
                        templateSelectControl.IsShowEdit = isCheckTemplateuser;

                        templateSelectControl.Text = node.Attributes["Value"].Value;

                        // An empty Value skips the file check, so only a named but absent file
                        // produces the warning.
                        if (!string.IsNullOrEmpty(node.Attributes["Value"].Value) && !File.Exists(filePathBead + node.Attributes["Value"].Value))
                        {
                            Label labelTemplateSelect = (Label)Master.FindControl("CphContent").FindControl("Label" + node.Attributes["Key"].Value);
                            if (labelTemplateSelect != null)
                            {
                                labelTemplateSelect.Text = "当前指定的模板页不存在！";
                            }
                        }

                    }
                }

                // Tab panels are named "Tab" plus the number, so the default "0" reveals "Tab0".
                var htmlGenericControl = (HtmlGenericControl)Master.FindControl("CphContent").FindControl("Tab" + TabID);
                if (htmlGenericControl != null)
                {
                    htmlGenericControl.Visible = true;
                }

                // Passes the requested culture to the client, or an empty string when none was
                // given.
                Page.ClientScript.RegisterHiddenField("cultureValue", RequestString("CultureName", ""));
            }

          
        }

        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                // The document is read again because the field does not persist between requests.
                templateList = DradeZo.SiteFactory.Bll.Templates.Template.TemplateList();

                XmlNodeList childNodeList;

                if (!string.IsNullOrEmpty(RequestString("CultureName")))
                {
                    childNodeList = templateList.SelectNodes("FrontTemplateList/" + RequestString("CultureName").ToLower() + "/FrontTemplate");
                }
                else
                {
                    childNodeList=templateList.SelectNodes("FrontTemplateList/zh-cn/FrontTemplate");
                }
                
                DoControl(Page, childNodeList);
                DradeZo.SiteFactory.Bll.Templates.Template.UpateTemplateList(templateList);

                // Clearing the stored tab makes the next load open "Tab0" unless the query names
                // another tab.
                Session["TabID"] = null;
                WriteSuccessMsg("前台动态页面模板配置保存成功！", "FrontPageTemplateConfig.aspx?CultureName=" + RequestString("CultureName").ToLower());
            }
            catch (FileNotFoundException)
            {
                // Only these three exception types are turned into messages; any other failure
                // propagates.
                WriteErrMsg("<li>文件未找到</li>", "FrontPageTemplateConfig.aspx");
            }
            catch (UnauthorizedAccessException)
            {

                WriteErrMsg("<li>检查您的服务器是否给配置文件或文件夹写入权限。</li>", "FrontPageTemplateConfig.aspx");

            }
            catch (ConfigurationErrorsException)
            {
                WriteErrMsg("<li>检查您的服务器是否给配置文件或文件夹写入权限。</li>", "FrontPageTemplateConfig.aspx");
            }
        }

        /// <summary>
        /// Recurses depth-first through every control under c; for each TemplateSelectControl the
        /// key is its ID with "Template" removed, e.g. "TemplateIndex" gives "Index".
        /// </summary>
        private void DoControl(Control c, XmlNodeList objXmlNodeList)
        {
            if (c as TemplateSelectControl != null)
            {
                bool nodeExist = false;

                foreach (XmlNode node in objXmlNodeList)
                {
                    // Keys are compared case-insensitively, and every matching node is updated,
                    // not only the first.
                    if (string.Compare(node.Attributes["Key"].Value, c.ID.ToString().Replace("Template", "").Trim(), true) == 0)
                    {
                        node.Attributes["Value"].InnerText = ((TemplateSelectControl) c).Text;
                        nodeExist = true;
                    }
                }

                // With no matching node, a new FrontTemplate element carrying Key and Value is
                // added under the current culture's element.
                if (!nodeExist)
                {
                    XmlElement newnode = templateList.CreateElement("FrontTemplate");

                    XmlAttribute newAttribute = templateList.CreateAttribute("Key");

                    XmlAttribute newAttribute2 = templateList.CreateAttribute("Value");

                    newAttribute.Value = c.ID.ToString().Replace("Template", "").Trim();

                    newAttribute2.Value = ((TemplateSelectControl)c).Text;

                    newnode.SetAttributeNode(newAttribute);

                    newnode.SetAttributeNode(newAttribute2);

                    XmlElement parentNode;

                    if (!string.IsNullOrEmpty(RequestString("CultureName")))
                    {
                        parentNode = (XmlElement)templateList.SelectSingleNode("FrontTemplateList/" + RequestString("CultureName").ToLower());

                        // A culture element that does not exist yet is created under the root, so
                        // a new culture's first save builds its section.
                        if (parentNode == null)
                        {
                            parentNode=templateList.CreateElement(RequestString("CultureName").ToLower());

                            templateList.DocumentElement.AppendChild(parentNode);
                        }
                    }
                    else
                    {
                        // The zh-cn element is looked up here but not created when absent.
                        parentNode = (XmlElement)templateList.SelectSingleNode("FrontTemplateList/zh-cn");   
                    }

                    parentNode.AppendChild(newnode);
                }
            }

            foreach (Control childC in c.Controls)
            {
                DoControl(childC, objXmlNodeList);
            }
        }

        /// <summary>
        /// Returns an inline display style used to show or hide a section: "display:none" hides it,
        /// while "display:" leaves the default.
        /// </summary>
        protected string IsShow(string type)
        {
            string showinfo = "";
            if (type == "standard")
            {
                // The "standard" sections are hidden in the CMS and ENT editions and shown in all
                // others.
                if (SiteConfig.SiteInfo.ProductEditionOption == ProductEditionOptions.CMS || SiteConfig.SiteInfo.ProductEditionOption == ProductEditionOptions.ENT)
                {
                    showinfo = "display:none";
                }
                else
                {
                    showinfo = "display:";
                }
                return showinfo;
            }
            else
            {
                // Any other type is parsed as a ModuleOptions name, ignoring case, and shown only
                // when that module is enabled; a name that is not in the enum makes Enum.Parse
                // throw.
                ModuleOptions moduleType = (ModuleOptions)Enum.Parse(typeof(ModuleOptions), type, true);
                if (SiteConfig.CheckModule(moduleType))
                {
                    showinfo = "display:";
                }
                else
                {
                    showinfo = "display:none";
                }
            }
            return showinfo;

        }
        
    }
}
