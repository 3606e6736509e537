/*
 * Lets an admin pick a page type from the site's loaded assemblies and then see the names of its
 * control fields, both found by reflection. On first load BindDataSourceLabelList fills
 * ddlDataSource with the DynamicPage subclasses that GetDynamicPageList finds. A later selection
 * calls ClearFieldsItem, then GetControlList, which rebuilds the full type name from the shortened
 * one and fills ddlFields. Both lookups rescan every assembly in the current AppDomain on each
 * call.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Template
{
    public class Template_AddControl : AdminPage
    {
        protected HtmlForm form1;
        protected Panel pnlContent;
        protected DropDownList ddlDataSource;
        protected DropDownList ddlFields;
        protected ExtendedLabel lblMsg;
        protected Panel pnlNoFieldsTip;
        protected HtmlInputButton btnAdd;

        #region Page_Load

        /// <summary>
        /// Binding runs only on the first request, because each call appends items with Add and
        /// running it again on a postback would list every page twice.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindDataSourceLabelList();
            }
        }

        #endregion

        /// <summary>
        /// 绑定数据源标签列表
        /// </summary>
        protected void BindDataSourceLabelList()
        {
            List<string> list = GetDynamicPageList(AppDomain.CurrentDomain.GetAssemblies());
            foreach (string ns in list)
            {
                // Text and value are the same shortened name, so a type
                // DradeZo.SiteFactory.WebSite.Admin.Foo is listed as Admin.Foo.
                ddlDataSource.Items.Add(new ListItem(ns, ns));
            }
        }

        /// <summary>
        /// 数据源改变
        /// </summary>
        protected void ddlDataSource_SelectedIndexChanged(object sender, EventArgs e)
        {

            // An item whose value is "-1" leaves ddlFields as it is.
            if (!ddlDataSource.SelectedValue.Equals("-1", StringComparison.OrdinalIgnoreCase))
            {
                ClearFieldsItem();
                // Prefixing the selected value restores the full type name that GetDynamicPageList
                // shortened, so Admin.Foo is looked up as DradeZo.SiteFactory.WebSite.Admin.Foo.
                List<string> list = GetControlList(AppDomain.CurrentDomain.GetAssemblies(), "DradeZo.SiteFactory.WebSite." + ddlDataSource.SelectedValue);
                foreach (string ns in list)
                {
                    ddlFields.Items.Add(new ListItem(ns, ns));
                }

            }
        }

        /// <summary>  
        /// 获取动态模型页面列表
        /// </summary>  
        private static List<string> GetDynamicPageList(Assembly[] asmList)
        {
            List<string> clist = new List<string>();
            foreach (Assembly asm in asmList)
            {
                // Only assemblies whose full name begins with the site prefix are scanned;
                // GetTypes is never called on the others.
                if (asm.FullName.StartsWith("DradeZo.SiteFactory.WebSite"))
                {
                    foreach (Type t in asm.GetTypes())
                    {
                        // Only direct subclasses of DynamicPage count; a page deriving from
                        // another DynamicPage subclass is not listed. The site's assembly also
                        // holds the interfaces of the layers below it, which have no base type.
                        if (t.BaseType != null && t.BaseType.FullName == "DradeZo.SiteFactory.Web.UI.DynamicPage")
                            clist.Add(t.FullName.Replace("DradeZo.SiteFactory.WebSite.", ""));
                    }
                }
            }
            return clist;
        }

        /// <summary>
        /// 获取控件名称列表
        /// </summary>
        private static List<string> GetControlList(Assembly[] asmList, string page)
        {

            List<string> clist = new List<string>();
            foreach (Assembly asm in asmList)
            {
                if (asm.FullName.StartsWith("DradeZo.SiteFactory.WebSite"))
                {
                    foreach (Type t in asm.GetTypes())
                    {
                        // The match is on the exact full name, so a name that is not found yields
                        // an empty list and ddlFields keeps only what ClearFieldsItem left.
                        if (t.FullName == page)
                        {
                            // NonPublic | Instance picks up the page's protected control fields,
                            // while public and static fields are not returned.
                            foreach (FieldInfo fi in t.GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
                            {
                                // A field is kept when its type's namespace starts with
                                // System.Web.UI, which also covers WebControls and HtmlControls;
                                // _page and _adapter are excluded by name.
                                if (fi.FieldType.FullName.StartsWith("System.Web.UI") && fi.Name != "_page" && fi.Name != "_adapter")
                                {
                                    clist.Add(fi.Name);
                                }

                            }
                        }
                    }
                }
            }
            return clist;
        }

        /// <summary>
        /// 清空字段
        /// </summary>
        private void ClearFieldsItem()
        {

            // Keeps the first item and drops the rest; with one item or none the list is left
            // unchanged.
            if (ddlFields.Items.Count > 1)
            {
                ListItem keep = ddlFields.Items[0];
                ddlFields.Items.Clear();
                ddlFields.Items.Add(keep);
            }
        }
    }
}
