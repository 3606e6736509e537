/*
 * Guide page where an admin picks a member name, year and month for the purchase list. First load
 * fills the year and month lists and preselects the current year and month.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 会员购物详细信息导航页
    /// </summary>
    public class MemberOrderlinessGuide : AdminPage
    {
        protected System.Web.UI.WebControls.DropDownList DropYear;
        protected System.Web.UI.WebControls.DropDownList DropMonth;
        protected System.Web.UI.WebControls.TextBox TxtUserName;

        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Runs only on first load, so postbacks keep the admin's chosen year and month.
                InitDataBind();
            }
        }

        /// <summary>
        /// 初始化已添加的购物清单信息
        /// </summary>
        private void InitDataBind()
        {
            #region 初始化年
            var yearlist = new Dictionary<int, string>();
            // Years run from 2000 through the current year inclusive, keyed by the number, with
            // the text carrying a 年 suffix.
            for(int i=2000; i<= DateTime.Today.Year;i++)
            {
                yearlist.Add(i, i.ToString()+"年");
            }
            DropYear.DataSource = yearlist;
            DropYear.DataBind();
            // Preselection matches by the number as plain text; the month list below is
            // preselected the same way.
            DropYear.SelectedValue = DateTime.Today.Year.ToString();
            #endregion

            #region 初始化月
            var monthlist = new Dictionary<int, string>();
            for (int i=1;i<=12;i++)
            {
                monthlist.Add(i, i.ToString()+"月");
            }
            DropMonth.DataSource = monthlist;
            DropMonth.DataBind();
            DropMonth.SelectedValue = DateTime.Today.Month.ToString();
            #endregion
        }
    }
}
