/*
 * Lets an admin pick a page class and then see the control fields that class declares. On the
 * first request, BindDataSourceLabelList fills ddlDataSource by scanning loaded assemblies whose
 * name starts with the site prefix for types whose direct base is DynamicPage. When the selection
 * changes, the prefix is added back to the chosen name, GetControlList finds that type by
 * reflection, and its field names replace the old entries in ddlFields, keeping only the first
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using System.Web.UI;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Template
{
    public class Template_AddControl : AdminPage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Panel pnlContent;
        protected System.Web.UI.WebControls.DropDownList ddlDataSource;
        protected System.Web.UI.WebControls.DropDownList ddlFields;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLabel lblMsg;
        protected System.Web.UI.WebControls.Panel pnlNoFieldsTip;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnAdd;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Filling only on the first request keeps postbacks from appending the same pages
            // again.
            if (!Page.IsPostBack)
            {
                BindDataSourceLabelList();
            }
        }

        protected void BindDataSourceLabelList()
        {
            List<string> pageList = GetDynamicPageList(AppDomain.CurrentDomain.GetAssemblies());

            foreach (string pageItem in pageList)
            {
                ddlDataSource.Items.Add(new System.Web.UI.WebControls.ListItem(pageItem, pageItem));
            }
        }

        protected void ddlDataSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A selected value of "-1" is skipped, and ddlFields is then left as it is.
            if (!ddlDataSource.SelectedValue.Equals("-1", StringComparison.OrdinalIgnoreCase))
            {
                // Old fields are cleared first so that entries from an earlier page don't pile up.
                ClearFieldsItem();
                // List values hold the type name without the site namespace, so the prefix is put
                // back to match Type.FullName. For example, "Foo.Bar" becomes
                // "DradeZo.SiteFactory.WebSite.Foo.Bar".
                List<string> pageList = GetControlList(AppDomain.CurrentDomain.GetAssemblies(), "DradeZo.SiteFactory.WebSite." + ddlDataSource.SelectedValue);

                foreach (string pageItem in pageList)
                {
                    ddlFields.Items.Add(new System.Web.UI.WebControls.ListItem(pageItem, pageItem));
                }
            }
        }

        /// <summary>
        /// Only the direct base type is checked, so a class two levels below DynamicPage is not
        /// listed. Names lose the site prefix, so "DradeZo.SiteFactory.WebSite.Foo.Bar" is listed
        /// as "Foo.Bar".
        /// </summary>
        private static List<string> GetDynamicPageList(Assembly[] asmList)
        {
            List<string> pageList = new List<string>();

            foreach (Assembly asm in asmList)
            {
                if (asm.FullName.StartsWith("DradeZo.SiteFactory.WebSite"))
                {
                    foreach (Type curType in asm.GetTypes())
                    {
                        if (curType.BaseType.FullName == "DradeZo.SiteFactory.Web.UI.DynamicPage")
                            pageList.Add(curType.FullName.Replace("DradeZo.SiteFactory.WebSite.", ""));

                    }
                }
            }
            return pageList;
        }

        /// <summary>
        /// Lists the names of non-public instance fields on the type whose full name equals page,
        /// keeping only fields whose type is in a System.Web.UI namespace (a Panel or DropDownList,
        /// for example) and skipping "_page" and "_adapter". It returns an empty list when no type
        /// matches.
        /// </summary>
        private static List<string> GetControlList(Assembly[] asmList, string page)
        {
            List<string> pageList = new List<string>();

            foreach (Assembly asm in asmList)
            {
                if (asm.FullName.StartsWith("DradeZo.SiteFactory.WebSite"))
                {
                    foreach (Type curType in asm.GetTypes())
                    {
                        if (curType.FullName == page)
                        {
                            foreach (FieldInfo info in curType.GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
                            {
                                if (info.FieldType.FullName.StartsWith("System.Web.UI") && info.Name != "_page" && info.Name != "_adapter")
                                    pageList.Add(info.Name);
                            }
                        }
                    }
                }
            }
            return pageList;
        }

        /// <summary>
        /// Keeps the first item and drops the rest; with zero or one item, nothing changes.
        /// </summary>
        private void ClearFieldsItem()
        {
            if (ddlFields.Items.Count > 1)
            {
                System.Web.UI.WebControls.ListItem item = ddlFields.Items[0];
                this.ddlFields.Items.Clear();
                this.ddlFields.Items.Add(item);
            }
        }
    }
}
