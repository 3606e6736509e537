/*
 * Builds a two-level admin menu. An outer repeater lists fixed entries, and as each entry is
 * bound, an inner repeater is filled with the choice-set fields belonging to that entry's table.
 * Each field is rendered as a link that opens the choice-set editor in the right-hand frame. The
 * outer list is rebound on every request, postbacks included.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ChoicesetGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            RptMenu.DataSource = GetTableName();
            RptMenu.DataBind();
        }


        /// <summary>
        /// 获取表名
        /// </summary>
        /// <returns></returns>
        private DataTable GetTableName()
        {
            // Column names are used loosely here: "TableName" holds the display caption and
            // "Title" holds the table key that RptMenu_ItemDataBound passes to GetTitle.
            var table = new DataTable();
            table.Columns.Add("TableName");
            table.Columns.Add("Title");

            DataRow row = table.NewRow();
            row["TableName"] = "厂商类别分类表";
            row["Title"] = "PE_Producer";
            table.Rows.Add(row);

            row = table.NewRow();
            row["TableName"] = "品牌类别分类表";
            row["Title"] = "PE_Trademark";
            table.Rows.Add(row);
            return table;
        }

        private DataTable GetTitle(string tableName)
        {
            // Keeps only records whose table name equals the key exactly; a key with no matches
            // gives an empty table, so the inner repeater renders no items.
            var choiceset = Choiceset.GetChoicesetList();
            var table = new DataTable();
            table.Columns.Add("TableName");
            table.Columns.Add("Title");
            table.Columns.Add("FieldName");
            foreach (var item in choiceset)
            {
                if (item.TableName == tableName)
                {
                    DataRow row = table.NewRow();
                    row["TableName"] = item.TableName;
                    row["Title"] = item.Title;
                    row["FieldName"] = item.FieldName;
                    table.Rows.Add(row);
                }
            }
            return table;
        }

        protected void RptChoicesetTitle_ItemDataBound(object sender,RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                var drv = (DataRowView)e.Item.DataItem;
                var lnkTitle = (HyperLink)e.Item.FindControl("LnkTitle");
                lnkTitle.Text = drv["Title"].ToString();
                // The link carries the table and field names as query values and is rooted at the
                // configured management folder.
                lnkTitle.NavigateUrl = "~/" + SiteConfig.SiteOption.ManageDir + "/Shop/Choiceset.aspx?TableName=" + drv["TableName"] + "&FieldName=" + drv["FieldName"];
                lnkTitle.Target = "main_right";
            }
        }

        protected void RptMenu_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                var drv = (DataRowView)e.Item.DataItem;
                var lblTableName = (Label)e.Item.FindControl("LblTableName");
                lblTableName.Text = drv["TableName"].ToString();
                // The full choice-set list is fetched again for each outer row, because GetTitle
                // runs once per bound menu entry.
                var rptChoicesetTitle = (Repeater)e.Item.FindControl("RptChoicesetTitle");
                rptChoicesetTitle.DataSource = GetTitle(drv["Title"].ToString());
                rptChoicesetTitle.DataBind();
            }
        }
    }
}
