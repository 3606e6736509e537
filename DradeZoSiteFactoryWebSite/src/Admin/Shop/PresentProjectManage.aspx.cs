/*
 * Lists promotion schemes in a grid. Row commands disable or enable a scheme through
 * PresentProject.Locked and then rebind the grid. Each data row's fifth cell is rewritten into a
 * readable description built from the scheme's PresentContent digits and amounts.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class PresentProjectManage : DradeZo.SiteFactory.Web.UI.AdminPage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected DradeZo.Framework.Controls.ExtendedGridView GdvPresentProjectList;
        protected Label LblMsg;
        protected ObjectDataSource OdsPresentProjectList;

        #region 页面加载事件
        /// <summary>
        /// 加载
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {      
        }
        #endregion 页面加载事件

        #region  删除、锁定、解锁数据
        /// <summary>
        /// 删除、锁定、解锁数据
        /// </summary>
        protected void GdvPresentProjectList_RowCommand(object sender, CommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "Delete":
                    break;
                case "Locked":
                    // CommandArgument carries the scheme id as an integer; true disables the
                    // scheme and false in the next case enables it.
                    if (!PresentProject.Locked(Convert.ToInt32(e.CommandArgument), true))
                        WriteErrMsg("禁用促销方案数据失败");
                    break;
                case "UnLocked":
                    if (!PresentProject.Locked(Convert.ToInt32(e.CommandArgument), false))
                        WriteErrMsg("启用促销方案数据失败");
                    break;
            }
            // The grid is rebound after every command, so a changed lock state shows at once.
            GdvPresentProjectList.DataBind();
        }
        #endregion 删除、锁定、解锁数据

        #region 绑定数据
        /// <summary>
        /// GridView绑定数据
        /// </summary>
        protected void GdvPresentProjectList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var info = (PresentProjectInfo) e.Row.DataItem;  
                var sb = new System.Text.StringBuilder();
                // A scheme with empty PresentContent keeps whatever cell 4 was bound to; otherwise
                // cell 4 is replaced. E.g. "1,3" with Price 10 and PresentExp 20 gives the gift
                // text with 10.00 followed by the points text with 20.
                if (!string.IsNullOrEmpty(info.PresentContent))
                {
                    string content = info.PresentContent;
                    if (content.IndexOf("1", StringComparison.Ordinal) != -1)
                    {
                        sb.Append("可以以" + info.Price.ToString("0.00") + "元超值换购礼品 ");
                    }
                    if (content.IndexOf("2", StringComparison.Ordinal) != -1)
                    {
                        sb.Append("返还" + info.Cash.ToString("0.00") + "元现金券 ");
                    }
                    if (content.IndexOf("3", StringComparison.Ordinal) != -1)
                    {
                        sb.Append("得到" + info.PresentExp + "分积分 ");
                    }
                    if (content.IndexOf("4", StringComparison.Ordinal) != -1)
                    {
                        sb.Append("得到" + info.PresentPoint + SiteConfig.UserConfig.PointUnit + SiteConfig.UserConfig.PointName + "");
                    }
                    e.Row.Cells[4].Text = sb.ToString();
                }          
            }
        }
        #endregion 绑定数据

    }
}
