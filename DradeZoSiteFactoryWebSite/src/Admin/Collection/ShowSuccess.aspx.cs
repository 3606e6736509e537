/*
 * Shows one collection item's settings on an admin page. The ItemId request value selects a row
 * from CollectionItem.GetDataById, and that row's name, node, model, URL and detection flag are
 * copied into labels. m_ItemId exposes the row's id to the page as a string.
 */
using System;
using System.Data;
using DradeZo.SiteFactory.Bll.Collection;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Common;
namespace DradeZo.SiteFactory.WebSite.Admin.Collection
{
    /// <summary>
    /// 输出展示采集项目的配置信息
    /// </summary>
    public class ShowSuccess : AdminPage
    {
        protected string m_ItemId;

        /// <summary>
        /// 页面初始化时，输出可输出显示配置信息
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing or non-numeric value is expected to come back as zero or less, which the
            // check below reports as an error.
            int TmpItemID = RequestInt32("ItemId");

            if (TmpItemID <= 0)
            {
                WriteErrMsg("<li>ItemID不存在！");
            }
            

            //根据ItemID获得指定的配置信息
            DataTable dr = CollectionItem.GetDataById(TmpItemID);
            if (dr == null || dr.Rows.Count == 0)
            {
                WriteErrMsg("<li>指定项目不存在！");
            }


            // Only the first returned row is used, and the id is taken from that row rather than
            // from the request.
            m_ItemId = dr.Rows[0]["ItemId"].ToString();

            //页面显示数据
            LblName.Text = dr.Rows[0]["ItemName"].ToString();
            LblNode.Text = dr.Rows[0]["NodeName"].ToString();
            LblModel.Text = dr.Rows[0]["ModelName"].ToString();
            LblUrl.Text = dr.Rows[0]["Url"].ToString();

            //判断当前项目，是否可被采集
            if (DataConverter.CBoolean(dr.Rows[0]["Detection"].ToString()))
            {
                LblDetection.Text = "可采集";
            }
            else
            {
                LblDetection.Text = "不可采集";
            }

        }

        /// <summary>
        /// ASP.NET binds these fields to the controls with the same ids in the page markup.
        /// </summary>
        protected System.Web.UI.WebControls.Label LblName;
        protected System.Web.UI.WebControls.Label LblNode;
        protected System.Web.UI.HtmlControls.HtmlTableRow Author;
        protected System.Web.UI.WebControls.Label LblModel;
        protected System.Web.UI.WebControls.Label LblUrl;
        protected System.Web.UI.WebControls.Label LblDetection;
    }
}
