/*
 * Backs the admin form that adds or edits a coupon rule. Page_Load reads Action and CouponID from
 * the request on every load. On the first load it fills the user-group checklist and then either
 * loads an existing rule through IniModify (Action equal to "Modify") or fills in default dates.
 * BtnSave_Click copies every field into a CouponInfo and, using the same Action value, updates or
 * adds the rule; for the 同时生成所有优惠券 type it also generates the coupon items at save time. The two
 * radio-list handlers switch which selector panels are shown and clear the current picks, while
 * hidden fields carry the selected ids and display entries between postbacks.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 商城促销——优惠卷规则管理页
    /// </summary>
    public partial class Coupon: AdminPage
    {
        private string m_Action;//从Request得到的Action参数
        /// <summary>
        /// Rule id from the CouponID query value. IniModify loads the rule with it, but saving
        /// takes the id from HdnCouponID instead.
        /// </summary>
        private int m_CouponId;

        /// <summary>
        /// Runs on every request, so m_Action is read on postbacks too. BtnSave_Click depends on it
        /// to choose between updating and adding.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            m_Action = RequestString("Action");
            m_CouponId = RequestInt32("CouponID");
            if (!this.Page.IsPostBack)
            {
                // The checklist is bound before IniModify runs because IniModify ticks items by
                // matching their Value against the stored group ids. GroupName is the text shown
                // and GroupId is the value.
                ChklUserGroup.DataSource = DradeZo.SiteFactory.Bll.UserManage.UserGroups.GetUserGroupList(0, 0);
                ChklUserGroup.DataTextField = "GroupName";
                ChklUserGroup.DataValueField = "GroupId";
                ChklUserGroup.DataBind();

                // Any Action other than "Modify", including none, opens the form for a new rule.
                if (m_Action == "Modify")
                {
                    IniModify();
                }
                else
                {
                    // Defaults for a new rule: issuing runs from today to one month ahead, and use
                    // runs from today to one year ahead. All dates are written as yyyy-MM-dd text
                    // for the date pickers.
                    DpkBeginDate.Text = DateTime.Today.ToString("yyyy-MM-dd");
                    DpkEndDate.Text = DateTime.Now.AddMonths(1).ToString("yyyy-MM-dd");
                    DpkUseEndDate.Text = DateTime.Now.AddYears(1).ToString("yyyy-MM-dd");
                    DpkUseBeginDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                }
            }
        }

        /// <summary>
        /// Loads rule m_CouponId into the form and sets up the selector panels to match its create
        /// type and product limit. The comma-separated id lists in CouponCreateContent and
        /// ProductLimitContent are turned into names for display, and the raw lists are copied back
        /// into the hidden fields that BtnSave_Click saves. If the lookup returns IsNull, the
        /// controls keep their empty state.
        /// </summary>
        private void IniModify()
        {
            if (m_CouponId == 0)
            {
                WriteErrMsg("<li>请输入优惠券ID</li>");
            }
            LblTitle.Text = "修改优惠券规则";
            // The amount stays read-only while an existing rule is being edited.
            TxtMoney.ReadOnly = true;
            CouponInfo model = DradeZo.SiteFactory.Bll.Shop.Coupon.GetCouponInfoById(m_CouponId); ;
            if (!model.IsNull)
            {
                HdnCouponID.Value = m_CouponId.ToString();
                TxtCouponName.Text = model.CouponName;
                TxtCouponNumPattern.Text = model.CouponNumPattern;
                TxtMoney.Text = model.Money.ToString("0.00");
                RadlState.SelectedValue = model.State.ToString();
                DpkBeginDate.Text = model.BeginDate.ToString("yyyy-MM-dd");
                DpkEndDate.Text = model.EndDate.ToString("yyyy-MM-dd");

                // Enum values are written as their integer text, so the radio list must contain
                // items with those integer values. BtnSave_Click casts the selected value back the
                // same way.
                RadlCouponCreateType.SelectedValue = ((int)model.CouponCreateType).ToString();
                TxtLimitNum.Text = model.LimitNum.ToString();
                DpkUseEndDate.Text = model.UseEndDate.ToString("yyyy-MM-dd");
                RadlProductLimit.SelectedValue = ((int)model.ProductLimitType).ToString();
                TxtOrderTotalMoney.Text = model.OrderTotalMoney.ToString("0.00");
                TxtCouponNum.Text = model.CouponItemNum.ToString();
                DpkUseBeginDate.Text = model.UseBeginDate.ToString("yyyy-MM-dd");

                //“优惠券创建生成方式”列表
                switch (model.CouponCreateType)
                {
                    case CouponCreateType.不生成优惠券:
                        {
                            PlhSelectProduct.Visible = false;
                            break;
                        }
                    case CouponCreateType.为指定模型生成:
                        {
                            // Maps model id text to model name for the list box. Ids whose lookup
                            // returns IsNull are skipped, and a repeated id in the stored list
                            // would make Dictionary.Add throw.
                            Dictionary<string, string> dic = new Dictionary<string, string>();

                            string[] categoryIdArr = model.CouponCreateContent.Split(',');
                            foreach (string categoryid in categoryIdArr)
                            {
                                DradeZo.SiteFactory.Model.CommonModel.ModelInfo modelInfo = DradeZo.SiteFactory.Bll.CommonModel.ModelManager.GetModelInfoById(DataConverter.CLng(categoryid));
                                if (!modelInfo.IsNull)
                                {
                                    dic.Add(modelInfo.ModelId.ToString(), modelInfo.ModelName);
                                }
                            }
                            LstSelectedProduct.DataSource = dic;
                            LstSelectedProduct.DataBind();
                            // The stored id list goes back into the hidden field, so saving
                            // without picking again keeps the same content.
                            HdnSelecedtProduct.Value = model.CouponCreateContent;

                            //“指定类目”项，点选择按钮跳出
                            LblSelectProductTitle.Text = "指定模型：";
                            // The trailing return false stops the button from posting back, so the
                            // click only runs the client-side picker script.
                            BtnSelectProduct.Attributes.Add("onclick", "SelectModel();return false");

                            PlhSelectProduct.Visible = true;
                            //“商品列表”项，点选择按钮跳出
                            PlhList.Visible = true;

                            break;
                        }
                    case CouponCreateType.为指定商品生成:
                        {
                            Dictionary<string, string> dic = new Dictionary<string, string>();

                            string[] productIdArr = model.CouponCreateContent.Split(',');
                            foreach (string productId in productIdArr)
                            {
                                ProductInfo productInfo = DradeZo.SiteFactory.Bll.Shop.Product.GetProductById(DataConverter.CLng(productId));
                                if (!productInfo.IsNull)
                                {
                                    dic.Add(productInfo.ProductId.ToString(), productInfo.ProductName);
                                }
                            }

                            LstSelectedProduct.DataSource = dic;
                            LstSelectedProduct.DataBind();
                            HdnSelecedtProduct.Value = model.CouponCreateContent;

                            //“指定商品”项，点选择按钮跳出
                            LblSelectProductTitle.Text = "指定商品：";
                            BtnSelectProduct.Attributes.Add("onclick", "SelectProductToList();return false");

                            PlhSelectProduct.Visible = true;
                            //“商品列表”项，点选择按钮跳出
                            PlhList.Visible = true;

                            break;
                        }
                    case CouponCreateType.为指定订单生成:
                        {
                            // For this type the content is an order amount rather than an id list,
                            // so it is shown in the text box instead of the list.
                            TxtOrderMoney.Text = model.CouponCreateContent;
                            //“指定订单”项，显示文本框
                            TxtOrderMoney.Visible = true;
                            PlhSelectProduct.Visible = true;
                            LblSelectProductTitle.Text = "订单金额：";
                            break;
                        }
                    case CouponCreateType.同时生成所有优惠券:
                        {
                            // Once every item for this type has been generated, the item count and
                            // the create type are locked, and the coupon-count row is shown.
                            TxtCouponNum.Enabled = false;
                            RadlCouponCreateType.Enabled = false;
                            couponNum.Visible = true;
                            break;
                        }
                    default:
                        {
                            PlhSelectProduct.Visible = false;
                            break;
                        }
                }
                //“会员组”列表
                string[] userGroupIdArr = model.UserGroup.Split(',');
                foreach (ListItem item in ChklUserGroup.Items)
                {
                    foreach (string userGroupId in userGroupIdArr)
                    {
                        if (item.Value == userGroupId)
                        {
                            item.Selected = true;
                            break;
                        }
                    }
                }
                // The usage limit follows the same pattern: the stored ids fill LstLimit and
                // HdnLimit, and BtnLimit opens the matching picker.
                switch (model.ProductLimitType)
                {
                    case ProductLimitType.没有限制:
                        {
                            break;
                        }
                    case ProductLimitType.限制指定模型:
                        {
                            PlhProductLimit.Visible = true;
                            LblProductLimitTitle.Text = "指定模型：";
                            BtnLimit.Attributes.Add("onclick", "SelectModel2();return false");
                            Dictionary<string, string> dic = new Dictionary<string, string>();

                            string[] categoryIdArr = model.ProductLimitContent.Split(',');
                            foreach (string categoryid in categoryIdArr)
                            {
                                DradeZo.SiteFactory.Model.CommonModel.ModelInfo modelInfo = DradeZo.SiteFactory.Bll.CommonModel.ModelManager.GetModelInfoById(DataConverter.CLng(categoryid));
                                if (!modelInfo.IsNull)
                                {
                                    dic.Add(modelInfo.ModelId.ToString(), modelInfo.ModelName);
                                }
                            }

                            HdnLimit.Value = model.ProductLimitContent;
                            LstLimit.DataSource = dic;
                            LstLimit.DataBind();

                            break;
                        }
                    case ProductLimitType.限制指定商品:
                        {
                            PlhProductLimit.Visible = true;
                            LblProductLimitTitle.Text = "指定商品：";
                            BtnLimit.Attributes.Add("onclick", "SelectProductToList2();return false");
                            Dictionary<string, string> dic = new Dictionary<string, string>();

                            string[] productIdArr = model.ProductLimitContent.Split(',');
                            foreach (string productId in productIdArr)
                            {
                                ProductInfo productInfo = DradeZo.SiteFactory.Bll.Shop.Product.GetProductById(DataConverter.CLng(productId));
                                if (!productInfo.IsNull)
                                {
                                    dic.Add(productInfo.ProductId.ToString(), productInfo.ProductName);
                                }
                            }

                            HdnLimit.Value = model.ProductLimitContent;
                            LstLimit.DataSource = dic;
                            LstLimit.DataBind();
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
        }


        /// <summary>
        /// Runs only when all page validators pass. It copies the form into a new CouponInfo, then
        /// branches on m_Action and on the create type. Edits go to Coupon.Update; new rules go to
        /// Coupon.Add, or to AddCouponAndItem when all items are generated at once. Each branch
        /// ends with a success or error message, and success leads on to CouponManage.aspx.
        /// </summary>
        protected void BtnSave_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid == true)
            {
                CouponInfo model = new CouponInfo();
                model.CouponName = TxtCouponName.Text;
                model.Money = DataConverter.CDecimal(TxtMoney.Text);
                model.CouponNumPattern = TxtCouponNumPattern.Text;
                model.BeginDate = DpkBeginDate.Date;
                model.EndDate = DpkEndDate.Date;
                model.UseEndDate = DpkUseEndDate.Date;
                model.UseBeginDate = DpkUseBeginDate.Date;
                model.LimitNum = DataConverter.CLng(TxtLimitNum.Text);
                model.State = DataConverter.CLng(RadlState.SelectedValue);
                // Selected group values are appended one by one through StringHelper.AppendString.
                // IniModify later reads this string back by splitting it on commas.
                StringBuilder sbUserGroup = new StringBuilder();
                foreach (ListItem item in ChklUserGroup.Items)
                {
                    if (item.Selected)
                    {
                        StringHelper.AppendString(sbUserGroup, item.Value);
                    }
                }
                model.UserGroup = sbUserGroup.ToString();
                model.OrderTotalMoney = DataConverter.CDecimal(TxtOrderTotalMoney.Text);

                //设置”优惠券创建方式“及其内容
                model.CouponCreateType = (CouponCreateType)DataConverter.CLng(RadlCouponCreateType.SelectedValue);
                // The order type stores the amount from TxtOrderMoney, passed through decimal
                // conversion so the saved text is a number. Every other type stores the id list
                // kept in HdnSelecedtProduct.
                if (model.CouponCreateType == CouponCreateType.为指定订单生成)
                {
                    model.CouponCreateContent = DataConverter.CDecimal(TxtOrderMoney.Text).ToString();
                }
                else
                {
                    model.CouponCreateContent = HdnSelecedtProduct.Value;
                }

                //设置”优惠券使用范围“及其内容
                model.ProductLimitType = (ProductLimitType)DataConverter.CLng(RadlProductLimit.SelectedValue);
                // The usage-limit content is always the HdnLimit id list, whichever
                // ProductLimitType is chosen.
                model.ProductLimitContent = HdnLimit.Value;
                if (m_Action == "Modify")
                {
                    // For the 同时生成所有优惠券 type, editing generates TxtCouponNum new items and sends
                    // them with the update. Every other type passes null for the item list.
                    if (model.CouponCreateType == CouponCreateType.同时生成所有优惠券)
                    {
                        model.CouponItemNum = DataConverter.CLng(TxtCouponNum.Text);

                        IList<CouponItemInfo> couponItemList = new List<CouponItemInfo>();
                        // Each item gets a random code built from CouponNumPattern and starts with
                        // no user and no order (both 0). Codes are drawn independently, so two
                        // items can end up with the same code.
                        for (int i = 0; i < model.CouponItemNum; i++)
                        {
                            string num = RandomManage.GetRandStringByPattern(model.CouponNumPattern);
                            CouponItemInfo couponItem = new CouponItemInfo();
                            couponItem.CouponId = model.CouponId;
                            couponItem.CouponNum = num;
                            couponItem.UserId = 0;
                            couponItem.OrderId = 0;

                            couponItemList.Add(couponItem);
                        }

                        // The id comes from HdnCouponID, which IniModify filled on the first load.
                        model.CouponId = DataConverter.CLng(HdnCouponID.Value);
                        bool result = DradeZo.SiteFactory.Bll.Shop.Coupon.Update(model, couponItemList);
                        if (result)
                        {
                            WriteSuccessMsg("修改优惠券规则成功！", "CouponManage.aspx");
                        }
                        else
                        {
                            WriteErrMsg("<li>修改优惠券规则失败！</li>");
                        }
                    }
                    else
                    {
                        model.CouponId = DataConverter.CLng(HdnCouponID.Value);
                        bool result = DradeZo.SiteFactory.Bll.Shop.Coupon.Update(model, null);
                        if (result)
                        {
                            WriteSuccessMsg("修改优惠券规则成功！", "CouponManage.aspx");
                        }
                        else
                        {
                            WriteErrMsg("<li>修改优惠券规则失败！</li>");
                        }

                    }
                }
                else
                {
                    if (model.CouponCreateType == CouponCreateType.同时生成所有优惠券)
                    {
                        model.CouponItemNum = DataConverter.CLng(TxtCouponNum.Text);

                        IList<CouponItemInfo> couponItemList = new List<CouponItemInfo>();
                        for (int i = 0; i < model.CouponItemNum; i++)
                        {
                            string num = RandomManage.GetRandStringByPattern(model.CouponNumPattern);
                            CouponItemInfo couponItem = new CouponItemInfo();
                            couponItem.CouponId = model.CouponId;
                            couponItem.CouponNum = num;
                            couponItem.UserId = 0;
                            couponItem.OrderId = 0;

                            couponItemList.Add(couponItem);
                        }

                        // The rule and its items are added together in one business call.
                        bool result = DradeZo.SiteFactory.Bll.Shop.Coupon.AddCouponAndItem(model, couponItemList);
                        if (result)
                        {
                            // Re-counts the stored items for model.CouponId and reports the
                            // shortfall as duplicates that were discarded. For example, 100
                            // requested and 97 found gives a message of 97 generated and 3
                            // discarded.
                            int i = DradeZo.SiteFactory.Bll.Shop.Coupon.GetAllDetailList(0, 0, 0, "", 0, model.CouponId).Count;
                            WriteSuccessMsg("添加优惠券规则成功！<br />共生成" + i.ToString() + "张优惠券，有" + (model.CouponItemNum - i).ToString() + "张因重复而舍弃。", "CouponManage.aspx");
                        }
                        else
                        {
                            WriteErrMsg("<li>添加优惠券规则失败！</li>");
                        }
                    }
                    else
                    {
                        // Types that do not generate items in advance add only the rule.
                        bool result = DradeZo.SiteFactory.Bll.Shop.Coupon.Add(model);
                        if (result)
                        {
                            WriteSuccessMsg("添加优惠券规则成功！", "CouponManage.aspx");
                        }
                        else
                        {
                            WriteErrMsg("<li>添加优惠券规则失败！</li>");
                        }
                    }

                }


            }
        }

        /// <summary>
        /// Runs when the create type changes. It clears the selected list and both of its hidden
        /// fields, then shows the panel for the new type using the same layouts IniModify sets up
        /// for an existing rule. Case 4 only shows the coupon-count row and leaves the other panels
        /// as they were.
        /// </summary>
        protected void RadlCouponCreateType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Binding an empty string enumerates no items, so the list is emptied.
            LstSelectedProduct.DataSource = "";
            LstSelectedProduct.DataBind();
            HdnAllValue.Value = "";
            HdnSelecedtProduct.Value = "";
            switch (DataConverter.CLng(RadlCouponCreateType.SelectedValue))
            {
                case 0:
                    {
                        PlhSelectProduct.Visible = false;
                        TxtOrderMoney.Visible = false;
                        couponNum.Visible = false;
                        break;
                    }
                case 1:
                    {
                        PlhSelectProduct.Visible = true;
                        PlhList.Visible = true;
                        TxtOrderMoney.Visible = false;
                        LblSelectProductTitle.Text = "指定模型：";
                        couponNum.Visible = false;
                        BtnSelectProduct.Attributes.Add("onclick", "SelectModel();return false");
                        break;
                    }
                case 2:
                    {
                        PlhSelectProduct.Visible = true;
                        PlhList.Visible = true;
                        TxtOrderMoney.Visible = false;
                        LblSelectProductTitle.Text = "指定商品：";
                        couponNum.Visible = false;
                        BtnSelectProduct.Attributes.Add("onclick", "SelectProductToList();return false");
                        break;
                    }
                case 3:
                    {
                        PlhSelectProduct.Visible = true;
                        PlhList.Visible = false;
                        TxtOrderMoney.Visible = true;
                        LblSelectProductTitle.Text = "订单金额：";
                        couponNum.Visible = false;
                        break;
                    }

                case 4:
                    {
                        couponNum.Visible = true;
                        break;
                    }
            }

            // The usage-limit list is rebuilt from HdnLimitAllValue so the entries already picked
            // for the other radio list are still shown after this postback.
            switch (DataConverter.CLng(RadlProductLimit.SelectedValue))
            {
                case 1:
                case 2:
                    {
                        if (!string.IsNullOrEmpty(HdnLimitAllValue.Value))
                        {
                            Dictionary<string, string> dic = new Dictionary<string, string>();
                            // HdnLimitAllValue holds comma-separated entries of the form
                            // first$$$second. Only entries with exactly two parts are kept, keyed
                            // by the second part with the first part as the value; for example,
                            // "Shirt$$$12" becomes key 12 with value Shirt.
                            string[] proArr = HdnLimitAllValue.Value.Split(',');
                            string[] proIdUrlTitleArr;
                            foreach (string proIdUrlTitle in proArr)
                            {
                                proIdUrlTitleArr = proIdUrlTitle.Split(new string[] { "$$$" }, StringSplitOptions.None);
                                if (proIdUrlTitleArr.Length == 2)
                                {
                                    dic.Add(proIdUrlTitleArr[1], proIdUrlTitleArr[0]);
                                }
                            }

                            LstLimit.DataSource = dic;
                            LstLimit.DataBind();
                        }

                        break;
                    }
            }
        }


        /// <summary>
        /// Mirrors RadlCouponCreateType_SelectedIndexChanged for the usage limit. It clears
        /// LstLimit and its hidden fields, shows the panel and picker for the chosen limit (case 0
        /// hides the panel), then rebuilds LstSelectedProduct from HdnAllValue so the create-type
        /// picks are kept across the postback.
        /// </summary>
        protected void RadlProductLimit_SelectedIndexChanged(object sender, EventArgs e)
        {
            LstLimit.DataSource = "";
            LstLimit.DataBind();
            HdnLimit.Value = "";
            HdnLimitAllValue.Value = "";
            switch (DataConverter.CLng(RadlProductLimit.SelectedValue))
            {
                case 0:
                    {
                        PlhProductLimit.Visible = false;
                        break;
                    }
                case 1:
                    {
                        PlhProductLimit.Visible = true;
                        LblProductLimitTitle.Text = "指定模型：";
                        BtnLimit.Attributes.Add("onclick", "SelectModel2();return false");
                        break;
                    }
                case 2:
                    {
                        PlhProductLimit.Visible = true;
                        LblProductLimitTitle.Text = "指定商品：";
                        BtnLimit.Attributes.Add("onclick", "SelectProductToList2();return false");
                        break;
                    }
            }
            switch (DataConverter.CLng(RadlCouponCreateType.SelectedValue))
            {
                case 1:
                case 2:
                    {
                        if (!string.IsNullOrEmpty(HdnAllValue.Value))
                        {
                            Dictionary<string, string> dic = new Dictionary<string, string>();
                            // Uses the same first$$$second parsing as above; a repeated second
                            // part would make Dictionary.Add throw.
                            string[] proArr = HdnAllValue.Value.Split(',');
                            string[] proIdUrlTitleArr;
                            foreach (string proIdUrlTitle in proArr)
                            {
                                proIdUrlTitleArr = proIdUrlTitle.Split(new string[] { "$$$" }, StringSplitOptions.None);
                                if (proIdUrlTitleArr.Length == 2)
                                {
                                    dic.Add(proIdUrlTitleArr[1], proIdUrlTitleArr[0]);
                                }
                            }

                            LstSelectedProduct.DataSource = dic;
                            LstSelectedProduct.DataBind();
                        }

                        break;
                    }

            }
        }
    }
}
