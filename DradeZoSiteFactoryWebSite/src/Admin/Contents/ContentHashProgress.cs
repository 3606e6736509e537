/*
 * Code-behind for a progress page whose only logic turns the IsShow query value into a CSS display
 * rule.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using DradeZo.Framework.Controls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Contents;


namespace DradeZo.SiteFactory.WebSite.Admin.Contents
{
    public partial class ContentHashProgress : AdminPage
    {

        protected void Page_Load(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// 判断当前的进度条加载完成后是否是否显示隐藏的整体结构，默认是隐藏的。
        /// 目前是实现了处理完成时显示页面。
        /// </summary>
        protected string IsShow()
        {
            // Returns a CSS declaration string, not a bool, so the result can be written directly
            // into a style attribute.
            string isshow = "";
            // If CBoolean reads the value as true, the page gets "display:block"; any other result
            // gives "display:none".
            if (DataConverter.CBoolean(RequestString("IsShow")) != false)
            {
                isshow = "display:block";
            }
            else
            {
                isshow = "display:none";
            }

            return isshow;
        }

    }
}
