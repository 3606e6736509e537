/*
 * Shows the details of one shopping cart to an admin. The cart id comes from the CartID query
 * value and is handed to the ShoppingCart1 control, and the update time and cart id are echoed
 * back. If the UserName query value matches a user who also has a contact record, the contact
 * fields and a link to the user's page are filled in. Each value written into a Literal is
 * HTML-encoded first.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Bll.Crm;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ShoppingCartDetail : AdminPage
    {
        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            //获得当前购物车ID
            string cartidstring = BasePage.RequestString("CartID");
            //判断是否存在CartId参数，如果不存在提示错误
            if (string.IsNullOrEmpty(cartidstring))
            {
                // The return stops the rest of the page setup from running when no cart id was
                // given.
                WriteErrMsg("请指定购物车ID！"); return;
            }

            ShoppingCart1.CartId = cartidstring;
         
            //购物车更新时间
            LtrUpdateTime.Text = HttpUtility.HtmlEncode(BasePage.RequestString("UpdateTime")); 
            //购物车ID
            LtrCartId.Text = HttpUtility.HtmlEncode(cartidstring);
            //用户资料
            UserInfo uinfo = Users.GetUsersByUserName(Request.QueryString["UserName"]);
            // A lookup miss is signalled through IsNull rather than null. For a cart with no
            // matching user, every contact field stays blank.
            if (!uinfo.IsNull)
            {
                ContacterInfo cinfo = Contacter.GetContacterByClientId(uinfo.ClientId);
                // Even the user name and profile link are shown only when a contact record exists,
                // because they are set inside this block.
                if (!cinfo.IsNull)
                {
                    //联系人地址
                    LtrAddress.Text = HttpUtility.HtmlEncode(cinfo.Province + cinfo.City + cinfo.Address);
                    //联系人邮箱
                    LtrEmail.Text = HttpUtility.HtmlEncode(cinfo.Email);
                    //联系人手机
                    LtrMobile.Text = HttpUtility.HtmlEncode(cinfo.Mobile);
                    //联系人电话
                    LtrPhone.Text = HttpUtility.HtmlEncode(cinfo.HomePhone);
                    //联系人姓名
                    LtrTrueName.Text = HttpUtility.HtmlEncode(cinfo.TrueName);
                    //用户姓名
                    LtrUserName.Text = HttpUtility.HtmlEncode(uinfo.UserName);
                    // The link uses the numeric UserId rather than the user name, so it needs no
                    // HTML encoding.
                    LinkUserName.HRef = string.Format("../User/UserShow.aspx?UserID={0}", uinfo.UserId);
                    //联系人邮编
                    LtrZopCode.Text = HttpUtility.HtmlEncode(cinfo.ZipCode);
                }
            }
        }
        #endregion
    }
}
