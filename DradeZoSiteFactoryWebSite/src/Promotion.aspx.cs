/*
 * Records a promotion referral. When both id and userId are positive, the user id is stored in the
 * Promotion_UserID cookie and the visitor is redirected to the content path for the promotion id.
 * Otherwise Page_Load does nothing.
 */
using System;
using System.Web;

using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.TemplateEngine.Model;


namespace DradeZo.SiteFactory.WebSite
{
    public partial class Promotion : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            int PromotionId = RequestInt32("id");
            int userId=RequestInt32("userId");
            if (PromotionId>0 && userId>0)
            {
                // An existing cookie is reused and its value overwritten, and since no Expires
                // value is set it lasts only for the browser session.
                HttpCookie coo = Request.Cookies["Promotion_UserID"];
                if (coo == null)
                {
                    coo = new HttpCookie("Promotion_UserID", userId.ToString());
                }
                else
                {
                    coo.Value = userId.ToString();
                }
                Response.Cookies.Add(coo);
            
                 InsideStaticLabel labelbase = new InsideStaticLabel();
                 ResponseRedirect(labelbase.GetInfoPath(PromotionId.ToString()));
            }
        }

    }
}
