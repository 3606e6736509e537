/*
 * Shows a read-only summary of one coupon to administrators. On the first request, Page_Load reads
 * CouponID from the query string, loads the coupon and fills each label. Stored id lists are
 * turned into names through GetUserGroupName, GetModel and GetProduct, each of which splits a
 * comma-separated list and looks up every id in turn. BtnReturn_Click sends the browser to the
 * ReturnUrl query value only when IsLocalUrl accepts it, and otherwise to the coupon management
 * list.
 */
using System;
using System.Text;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class CouponView : AdminPage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected Label LblCouponName;
        protected Label LblCouponNumPattern;
        protected Label LblMoney;
        protected Label LblState;
        protected Label LblUserGroup;
        protected Label LblBeginDate;
        protected Label LblEndDate;
        protected Label LblCouponCreateType;
        protected Label LblLimitNum;
        protected Label LblProductLimit;
        protected Label LblUseBeginDate;
        protected Label LblUseEndDate;
        protected Label LblOrderTotalMoney;
        protected Button BtnReturn;

        protected void Page_Load(object sender, EventArgs e)
        {
            int couponID = RequestInt32("CouponID");
            // A CouponID of zero is treated as no coupon chosen and is reported as an error.
            if (couponID == 0)
            {
                WriteErrMsg("<li>优惠券ID不能为空</li>");
            }

            if (!Page.IsPostBack)
            {
                CouponInfo cInfo = Bll.Shop.Coupon.GetCouponInfoById(couponID);
                // When the lookup reports IsNull, nothing is filled and the labels keep whatever
                // the markup gives them.
                if (!cInfo.IsNull)
                {
                    LblCouponName.Text = cInfo.CouponName;
                    LblCouponNumPattern.Text = cInfo.CouponNumPattern;                
                    // Money is shown with two decimals, so 5 becomes "5.00"; OrderTotalMoney below
                    // uses the same format.
                    LblMoney.Text = cInfo.Money.ToString("0.00");
                    // Only a State of 1 reads as enabled (启用); every other value reads as disabled
                    // (禁用).
                    LblState.Text = cInfo.State == 1 ? "启用" : "禁用"; 
                    
                    //可使用优惠券的用户组
                    LblUserGroup.Text = GetUserGroupName(cInfo.UserGroup);

                    //发行日期
                    LblBeginDate.Text = cInfo.BeginDate.ToString("yyyy-MM-dd");

                    //失效日期
                    LblEndDate.Text = cInfo.EndDate.ToString("yyyy-MM-dd");

                    //使用起始日期
                    LblUseBeginDate.Text = cInfo.UseBeginDate.ToString("yyyy-MM-dd");

                    //使用结束日期
                    LblUseEndDate.Text = cInfo.UseEndDate.ToString("yyyy-MM-dd");

                    //限制申请次数
                    LblLimitNum.Text = cInfo.LimitNum.ToString();

                    //订单总金额限制
                    LblOrderTotalMoney.Text = cInfo.OrderTotalMoney.ToString("0.00");
                    
                    // CouponCreateContent means something different in each case: a list of model
                    // ids, a list of product ids, or for RuleAmount an amount placed straight into
                    // the sentence, so content 100 gives "订单总金额满足100元可得到此优惠券". NoLimit leaves the
                    // label empty.
                    switch (cInfo.CouponCreateType)
                    { 
                        case CouponCreateType.AnyProduct:
                            LblCouponCreateType.Text = "购买任意商品可得到此优惠券";
                            break;
                        case CouponCreateType.Model:
                            LblCouponCreateType.Text = "购买“" + GetModel(cInfo.CouponCreateContent) + "”模型下的商品可得到此优惠券";
                            break;
                        case CouponCreateType.Product:
                            LblCouponCreateType.Text = "购买“" + GetProduct(cInfo.CouponCreateContent) + "”可得到此优惠券";
                            break;
                        case CouponCreateType.RuleAmount:
                            LblCouponCreateType.Text = "订单总金额满足" + cInfo.CouponCreateContent + "元可得到此优惠券";
                            break;
                        case CouponCreateType.NoLimit:
                            break;
                    }

                    // ProductLimitContent is read the same way as CouponCreateContent for the
                    // Model and Product cases; a type not listed here leaves the label empty.
                    switch (cInfo.ProductLimitType)
                    {
                        case ProductLimitType.AnyProduct:
                            LblProductLimit.Text = "所有商品";
                            break;
                        case ProductLimitType.Model:
                            LblProductLimit.Text = "“" + GetModel(cInfo.ProductLimitContent) + "”模型下的商品";
                            break;
                        case ProductLimitType.Product:
                            LblProductLimit.Text = GetProduct(cInfo.ProductLimitContent);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Turns a comma-separated list of product ids into names. For example, "3,7" makes two
        /// lookups, ids 3 and 7, and each ProductName is added through StringHelper.AppendString in
        /// list order.
        /// </summary>
        private string GetProduct(string idList)
        {
            string[] idArr = idList.Split(new char[] { ',' });
            StringBuilder proNames = new StringBuilder();
            ProductInfo pInfo;
            foreach (string proId in idArr)
            {
                pInfo = Product.GetProductById(DataConverter.CLng(proId));
                StringHelper.AppendString(proNames, pInfo.ProductName);
            }
            return proNames.ToString();
        }

        /// <summary>
        /// Walks the list the same way as GetProduct, but looks up each id as a content model and
        /// collects its ModelName.
        /// </summary>
        private string GetModel(string idList)
        {
            string[] idArr = idList.Split(new char[] { ',' });
            StringBuilder modelNames = new StringBuilder();
            DradeZo.SiteFactory.Model.CommonModel.ModelInfo mInfo;
            foreach (string modelId in idArr)
            {
                mInfo = ModelManager.GetModelInfoById(DataConverter.CLng(modelId));
                StringHelper.AppendString(modelNames, mInfo.ModelName);
            }
            return modelNames.ToString();
        }

        

        //获取可使用优惠券的用户组名称
        private string GetUserGroupName(string idList)
        {
            // Looks up each group id in the coupon's UserGroup list, one lookup per id, and
            // appends its GroupName in list order.
            string[] idArr = idList.Split(new char[] { ',' });
            StringBuilder modelNames = new StringBuilder();
            UserGroupsInfo ugInfo;
            foreach (string gId in idArr)
            {
                ugInfo = UserGroups.GetUserGroupById(DataConverter.CLng(gId));
                StringHelper.AppendString(modelNames, ugInfo.GroupName);
            }
            return modelNames.ToString();
        }

        protected void BtnReturn_Click(object sender, EventArgs e)
        {
            string returnUrl = BasePage.RequestString("ReturnUrl");
            // An empty ReturnUrl, or one that IsLocalUrl rejects, falls back to the coupon list
            // page.
            if (string.IsNullOrEmpty(returnUrl) || !IsLocalUrl(returnUrl))
            {
                BasePage.ResponseRedirect("CouponManage.aspx");
            }
            else
            {
                BasePage.ResponseRedirect(returnUrl);
            }
        }

        //判断返回地址是否指向本站
        private bool IsLocalUrl(string url)
        {
            // Trimming first stops leading spaces from hiding a // or \ prefix from the checks
            // below.
            string value = url.Trim();
            // Values starting with //, /\ or \ are refused because browsers can read them as
            // pointing to another host.
            if (value.StartsWith("//") || value.StartsWith("/\\") || value.StartsWith("\\"))
            {
                return false;
            }

            Uri uri;
            // Any string that parses as a relative URI, such as "CouponManage.aspx?page=2", stays
            // on the current host and is accepted.
            if (Uri.TryCreate(value, UriKind.Relative, out uri))
            {
                return true;
            }

            // An absolute URI passes only with the http or https scheme and a host equal, ignoring
            // case, to the host of the current request.
            return Uri.TryCreate(value, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                && string.Equals(uri.Host, Request.Url.Host, StringComparison.OrdinalIgnoreCase);
        }
    }
}
