/*
 * Guide page for member spending statistics; Page_Load is empty, leaving all content to the
 * markup.
 */
using System;
using System.Web;
using System.Web.UI;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 会员消费统计导航页面
    /// </summary>
    public class MemberExpenditureGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
