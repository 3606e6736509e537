/*
 * Shows the details of one collection item. Page_Load reads the ItemId request value and loads the
 * matching row through CollectionItem.GetDataById. It copies the item's name, node, model, URL and
 * detection flag into labels and keeps the id in the protected field m_ItemId.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Caching;
using System.Data;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Collection;
using DradeZo.SiteFactory.Web;

namespace DradeZo.SiteFactory.WebSite.Admin.Collection
{
	public class ShowSuccess : AdminPage
	{
	    protected string m_ItemId;
	    protected Label LblName;
	    protected Label LblNode;
	    protected HtmlTableRow Author;
	    protected Label LblModel;
	    protected Label LblUrl;
	    protected Label LblDetection;
		protected void Page_Load(object sender, EventArgs e)
		{
            int itemId = RequestInt32("ItemId");
            // Ids of zero or less go to WriteErrMsg before any lookup.
            if (itemId <= 0)
                WriteErrMsg("<li>ItemID不存在！");
            DataTable dt = CollectionItem.GetDataById(itemId);
            // A null table and an empty table are both reported as a missing item; only the first
            // row is read below.
            if (dt == null || dt.Rows.Count == 0)
                WriteErrMsg("<li>指定项目不存在！");
	        m_ItemId = dt.Rows[0]["ItemId"].ToString();
            LblName.Text = dt.Rows[0]["ItemName"].ToString();
            LblNode.Text = dt.Rows[0]["NodeName"].ToString();
            LblModel.Text = dt.Rows[0]["ModelName"].ToString();
            LblUrl.Text = dt.Rows[0]["Url"].ToString();
            // The Detection value is passed as text to DataConverter.CBoolean, and the result
            // picks one of two fixed label messages.
            if (DataConverter.CBoolean(dt.Rows[0]["Detection"].ToString()))
            {
                LblDetection.Text = "可采集";
            }
            else
            {
                LblDetection.Text = "不可采集";
            }
        }
	}
}
