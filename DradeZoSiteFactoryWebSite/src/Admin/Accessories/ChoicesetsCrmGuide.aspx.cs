/*
 * Builds a two-level admin menu of the selectable-option fields for the CRM tables. Page_Load
 * binds RptMenu to a fixed list of tables from GetTableName. For each menu row,
 * RptMenu_ItemDataBound fills the label and binds the nested RptChoicesetTitle repeater to that
 * table's choiceset entries from GetTitle. RptChoicesetTitle_ItemDataBound then turns each entry
 * into a link that opens ChoicesetCrm.aspx in the main_right frame, with the table and field names
 * in the query string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Accessories
{
    public class ChoicesetsCrmGuide : AdminPage
    {
        protected Repeater RptMenu;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The menu is bound on every request, postback or not, so it is rebuilt each time.
            RptMenu.DataSource = GetTableName();
            RptMenu.DataBind();
        }

        /// <summary>
        /// In these rows the TableName column holds the caption shown to the user, and the Title
        /// column holds the database table name such as PE_Contacter. RptMenu_ItemDataBound relies
        /// on this by passing Title to GetTitle. Rows keep the order in which they are added.
        /// </summary>
        private DataTable GetTableName()
        {
            var table = new DataTable();
            table.Columns.Add("TableName");
            table.Columns.Add("Title");

            DataRow row = table.NewRow();
            row["TableName"] = "联系人信息表";
            row["Title"] = "PE_Contacter";
            table.Rows.Add(row);

            row = table.NewRow();
            row["TableName"] = "客户联系记录表";
            row["Title"] = "PE_ClientAnnal";
            table.Rows.Add(row);

            row = table.NewRow();
            row["TableName"] = "客户信息表";
            row["Title"] = "PE_Client";
            table.Rows.Add(row);

            // The PE_Company row is added only when company registration is enabled, so the menu
            // has six rows then and five otherwise.
            if (SiteConfig.UserConfig.EnableRegCompany)
            {
                row = table.NewRow();
                row["TableName"] = "公司信息表";
                row["Title"] = "PE_Company";
                table.Rows.Add(row);
            }

            row = table.NewRow();
            row["TableName"] = "服务记录表";
            row["Title"] = "PE_ServiceItem";
            table.Rows.Add(row);

            row = table.NewRow();
            row["TableName"] = "投诉记录表";
            row["Title"] = "PE_ComplainItem";
            table.Rows.Add(row);

            return table;
        }

        /// <summary>
        /// Here the columns carry the choiceset's own table name, title and field name. Entries are
        /// kept only when their TableName matches the argument under C# string equality, which is
        /// ordinal and case-sensitive. A table with no entries yields an empty DataTable, so the
        /// nested repeater renders no items.
        /// </summary>
        private DataTable GetTitle(string tableName)
        {
            IList<ChoicesetInfo> choicesetList = Choiceset.GetChoicesetList();
            var table = new DataTable();
            table.Columns.Add("TableName");
            table.Columns.Add("Title");
            table.Columns.Add("FieldName");

            foreach (ChoicesetInfo choicesetInfo in choicesetList)
            {
                if (choicesetInfo.TableName == tableName)
                {
                    DataRow row = table.NewRow();
                    row["TableName"] = choicesetInfo.TableName;
                    row["Title"] = choicesetInfo.Title;
                    row["FieldName"] = choicesetInfo.FieldName;
                    table.Rows.Add(row);
                }
            }

            return table;
        }

        protected void RptChoicesetTitle_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items carry no data item, so only item and alternating
            // rows are filled.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                var drv = (DataRowView) e.Item.DataItem;
                var lnkTitle = (HyperLink) e.Item.FindControl("LnkTitle");
                lnkTitle.Text = drv["Title"].ToString();
                // Example: TableName PE_Client and FieldName Status give
                // ~/{ManageDir}/Crm/ChoicesetCrm.aspx?TableName=PE_Client&FieldName=Status.
                lnkTitle.NavigateUrl = "~/" + SiteConfig.SiteOption.ManageDir + "/Crm/ChoicesetCrm.aspx?TableName=" +
                                       drv["TableName"] + "&FieldName=" + drv["FieldName"];
                lnkTitle.Target = "main_right";
            }
        }

        protected void RptMenu_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                var drv = (DataRowView) e.Item.DataItem;
                var lblTableName = (Label) e.Item.FindControl("LblTableName");
                lblTableName.Text = drv["TableName"].ToString();

                var rptChoicesetTitle = (Repeater) e.Item.FindControl("RptChoicesetTitle");
                // The Title column holds the database table name in the menu rows, so each nested
                // list shows only that table's choicesets.
                rptChoicesetTitle.DataSource = GetTitle(drv["Title"].ToString());
                rptChoicesetTitle.DataBind();
            }
        }
    }
}
