/*
 * Admin page that reads the front-end dynamic page template assignments from a template-list XML
 * document, shows them in template selection controls and saves edits back. The culture comes from
 * the CultureName request value, lowercased, and defaults to zh-cn. Nodes under
 * FrontTemplateList/<culture>/FrontTemplate are paired with controls by ID, "Template" plus the
 * node's Key. On submit the list is reloaded, DoControl walks the whole control tree and writes
 * each selector's text into its node, and the document is then saved. The templateList field is
 * shared state: DoControl creates elements through it, so it must be assigned before DoControl
 * runs.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Xml;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.SiteFactory.ModelControls;
using DradeZo.Framework.Controls;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Template
{
    /// <summary>
    /// 动态页面模板配置
    /// </summary>
    public partial class FrontPageTemplateConfig : AdminPage
    {
        /// <summary>
        /// A plain field on the page, so it is null at the start of each request; both handlers
        /// assign it before use.
        /// </summary>
        XmlDocument templateList;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Each template Value is appended directly to this path, so stored values are
                // relative to the site's template directory.
                string path = HttpContext.Current.Request.PhysicalApplicationPath + SiteConfig.SiteOption.TemplateDir;
                templateList = DradeZo.SiteFactory.Bll.Templates.Template.TemplateList();
                XmlNodeList markerNodeList;
                if (!string.IsNullOrEmpty(BasePage.RequestString("CultureName")))
                {
                    markerNodeList = templateList.SelectNodes("FrontTemplateList/" + BasePage.RequestString("CultureName").ToLower() + "/FrontTemplate");
                }
                else
                {
                    markerNodeList = templateList.SelectNodes("FrontTemplateList/zh-cn/FrontTemplate");
                }

                foreach (XmlNode xn in markerNodeList)
                {
                    // A node with Key "X" maps to control "TemplateX" inside the CphContent
                    // placeholder; nodes without a matching control are skipped.
                    TemplateSelectControl tsc = (TemplateSelectControl)((ContentPlaceHolder)Master.FindControl("CphContent")).FindControl("Template" + xn.Attributes["Key"].Value);
                    if (tsc != null)
                    {
                        tsc.Text = xn.Attributes["Value"].Value;
                        // An empty Value means no template is assigned, so only a non-empty Value
                        // that names no existing file gets the warning in label "Label" plus Key.
                        if (!string.IsNullOrEmpty(xn.Attributes["Value"].Value) && !File.Exists(path + xn.Attributes["Value"].Value))
                        {
                            Label lblTemplateStatus = (Label)((ContentPlaceHolder)Master.FindControl("CphContent")).FindControl("Label" + xn.Attributes["Key"].Value);
                            if (lblTemplateStatus != null)
                            {
                                lblTemplateStatus.Text = "当前指定的模板页不存在！";
                            }
                        }
                    }
                }
                //积分兑换有效期模板
                SiteOption option = SiteConfig.SiteOption;
                // The fourth tab is hidden when point exchange expiry is disabled in the site
                // options.
                if (!option.EnablePointMoneyExp)
                {
                    TabTitle4.Style.Add("display", "none");
                }
            }
        }

        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                // Reloaded because the field from the first load does not survive to this
                // postback.
                templateList = DradeZo.SiteFactory.Bll.Templates.Template.TemplateList();
                XmlNodeList markerNodeList;
                if (!string.IsNullOrEmpty(BasePage.RequestString("CultureName")))
                {
                    markerNodeList = templateList.SelectNodes("FrontTemplateList/" + BasePage.RequestString("CultureName").ToLower() + "/FrontTemplate");
                }
                else
                {
                    markerNodeList = templateList.SelectNodes("FrontTemplateList/zh-cn/FrontTemplate");
                }
                // Starting at Page lets the recursion reach selectors anywhere in the tree,
                // including those inside the master page's placeholder.
                DoControl(Page, markerNodeList);
                // Saved only after every control has been applied, so one save covers all changes.
                DradeZo.SiteFactory.Bll.Templates.Template.UpateTemplateList(templateList);
                // The redirect carries the culture so the page reopens on the same language
                // section.
                this.WriteSuccessMsg("前台动态页面模板配置保存成功！", "FrontPageTemplateConfig.aspx?CultureName=" + BasePage.RequestString("CultureName").ToLower());
            }
            catch (FileNotFoundException)
            {
                this.WriteErrMsg("<li>文件未找到</li>", "FrontPageTemplateConfig.aspx");
            }
            catch (UnauthorizedAccessException)
            {
                this.WriteErrMsg("<li>检查您的服务器是否给配置文件或文件夹写入权限。</li>", "FrontPageTemplateConfig.aspx");
            }
            catch (System.Configuration.ConfigurationErrorsException)
            {
                this.WriteErrMsg("<li>检查您的服务器是否给配置文件或文件夹写入权限。</li>", "FrontPageTemplateConfig.aspx");
            }
        }

        /// <summary>
        /// Recursively visits c and all its descendants, updating matching nodes in objXmlNodeList
        /// or appending new FrontTemplate elements to templateList.
        /// </summary>
        private void DoControl(Control c, XmlNodeList objXmlNodeList)
        {

            if (c is TemplateSelectControl)
            {
                bool found = false;
                foreach (XmlNode xn in objXmlNodeList)
                {
                    // The key is the ID with every "Template" removed, compared
                    // case-insensitively; for example, ID "TemplateIndex" gives "Index", which
                    // matches Key "index". The loop keeps running, so duplicate keys are all
                    // updated.
                    if (string.Compare(xn.Attributes["Key"].Value, c.ID.ToString().Replace("Template", "").Trim(), true) == 0)
                    {
                        xn.Attributes["Value"].InnerText = ((TemplateSelectControl)c).Text;
                        found = true;
                    }
                }
                // No node held this key, so a new FrontTemplate element with Key and Value is
                // built and appended.
                if (!found)
                {
                    XmlElement emTemplateConfig = templateList.CreateElement("FrontTemplate");
                    XmlAttribute attTemplateKey = templateList.CreateAttribute("Key");
                    XmlAttribute attTemplateValue = templateList.CreateAttribute("Value");
                    attTemplateKey.Value = c.ID.ToString().Replace("Template", "").Trim();
                    attTemplateValue.Value = ((TemplateSelectControl)c).Text;
                    emTemplateConfig.SetAttributeNode(attTemplateKey);
                    emTemplateConfig.SetAttributeNode(attTemplateValue);
                    XmlElement emFrontTemplate;
                    if (!string.IsNullOrEmpty(BasePage.RequestString("CultureName")))
                    {
                        emFrontTemplate = (XmlElement)templateList.SelectSingleNode("FrontTemplateList/" + BasePage.RequestString("CultureName").ToLower());
                        // The culture element is created under the root if absent, so later new
                        // keys in the same request find it through SelectSingleNode.
                        if (emFrontTemplate == null)
                        {
                            emFrontTemplate = templateList.CreateElement(BasePage.RequestString("CultureName").ToLower());
                            templateList.DocumentElement.AppendChild(emFrontTemplate);
                        }
                    }
                    else
                    {
                        emFrontTemplate = (XmlElement)templateList.SelectSingleNode("FrontTemplateList/zh-cn");

                    }
                    emFrontTemplate.AppendChild(emTemplateConfig);
                }
            }
            // Children are visited even below a selector, so nested selectors are handled too.
            foreach (Control ct in c.Controls)
            {
                DoControl(ct, objXmlNodeList);
            }
        }

        /// <summary>
        /// Returns inline style text for a section: for IsPririFen only "recruitment" is hidden;
        /// otherwise all sections are hidden when the product edition is "sitefactory"
        /// (case-insensitive).
        /// </summary>
        protected string IsShow(string type)
        {
            // "display:" with no value leaves the default display in effect; for example, with
            // IsPririFen set, IsShow("recruitment") returns "display:none" and any other type
            // returns "display:".
            string display = "";
            if (BasePage.IsPririFen)
            {
                if (type == "recruitment")
                {
                    display = "display:none";
                }
                else
                {
                    display = "display:";
                }
            }
            else
            {
                if (string.Compare("sitefactory", SiteConfig.SiteInfo.ProductEdition, true) == 0)
                {
                    display = "display:none";
                }
                else
                {
                    display = "display:";
                }
            }
            return display;
        }
    }
}
