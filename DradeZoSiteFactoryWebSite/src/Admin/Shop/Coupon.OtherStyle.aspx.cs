/*
 * Serves an admin form that creates a coupon rule or, when the query string Action is "Modify",
 * loads an existing rule by CouponID for editing. Page_Load fills the user group checklist and
 * then either calls IniModify or sets default dates. IniModify copies the stored rule into the
 * controls and shows the panels that match the rule's create type and product limit type. The two
 * radio list handlers switch those panels on postback and keep the model or product lists in step
 * with hidden fields that browser scripts fill. BtnSave_Click reads the controls back into a
 * CouponInfo and either updates the rule, adds it, or adds it together with generated coupon
 * items.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Text;
using System.Xml.XPath;
using DradeZo.SiteFactory.Api;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Common;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Accessories;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class Coupon : DradeZo.SiteFactory.Web.UI.AdminPage
    {
        /// <summary>
        /// Read from the query string on every request, postbacks included, so BtnSave_Click can
        /// tell an edit from a new rule.
        /// </summary>
        private string m_Action = string.Empty;
        /// <summary>
        /// Used by IniModify to load the rule; the save path takes the ID from HdnCouponID instead.
        /// </summary>
        private int m_CouponId;
        protected void Page_Load(object sender, EventArgs e)
        {
            m_Action = RequestString("Action");
            m_CouponId = RequestInt32("CouponID");
            if (!Page.IsPostBack)
            {
                // Bound before IniModify runs, because IniModify ticks items in this list and
                // needs them to exist.
                ChklUserGroup.DataSource = UserGroups.GetUserGroupList(0,0);
                ChklUserGroup.DataTextField = "GroupName";
                ChklUserGroup.DataValueField = "GroupId";
                ChklUserGroup.DataBind(); 
                // Only the exact string "Modify" selects edit mode; any other or missing Action
                // shows a blank form with default dates.
                if (m_Action == "Modify")
                    IniModify();
                else
                {
                    // Issuing runs from today to one month ahead and use runs from today to one
                    // year ahead, each formatted as yyyy-MM-dd for the date pickers.
                    DpkBeginDate.Text = DateTime.Today.ToString("yyyy-MM-dd");
                    DpkEndDate.Text = DateTime.Now.AddMonths(1).ToString("yyyy-MM-dd"); ;
                    DpkUseEndDate.Text = DateTime.Now.AddYears(1).ToString("yyyy-MM-dd");
                    DpkUseBeginDate.Text = DateTime.Now.ToString("yyyy-MM-dd");

                }                
            }
        }

        /// <summary>
        /// Besides copying fields, rebuilds the list boxes of chosen models or products from the
        /// comma-separated ID lists in CouponCreateContent and ProductLimitContent, and wires the
        /// pick buttons to the browser functions that match the rule's types.
        /// </summary>
        private void IniModify()
        {
            // A zero CouponID reports an error through WriteErrMsg.
            if (m_CouponId == 0)
                WriteErrMsg("<li>请输入优惠券ID</li>");
            LblTitle.Text = "修改优惠券规则";
            // The face value cannot be edited once a rule exists; BtnSave_Click still reads
            // TxtMoney, which holds the loaded value.
            TxtMoney.ReadOnly = true;
            CouponInfo modelInfo = Bll.Shop.Coupon.GetCouponInfoById(m_CouponId);
            // If the lookup finds nothing, the form keeps its empty fields and HdnCouponID stays
            // unset.
            if (!modelInfo.IsNull)
            {
                // The save path reads the ID back from this hidden field, not from the query
                // string.
                HdnCouponID.Value = m_CouponId.ToString();
                TxtCouponName.Text = modelInfo.CouponName;
                TxtCouponNumPattern.Text = modelInfo.CouponNumPattern;
                TxtMoney.Text = modelInfo.Money.ToString("0.00");
                RadlState.SelectedValue = modelInfo.State.ToString();
                DpkBeginDate.Text = modelInfo.BeginDate.ToString("yyyy-MM-dd");
                DpkEndDate.Text = modelInfo.EndDate.ToString("yyyy-MM-dd");
                // Radio values are the enum's integer values as strings; for example, a create
                // type stored as 2 selects the item whose value is "2".
                RadlCouponCreateType.SelectedValue = "" + (int)modelInfo.CouponCreateType;
                TxtLimitNum.Text = modelInfo.LimitNum.ToString();
                DpkUseEndDate.Text = modelInfo.UseEndDate.ToString("yyyy-MM-dd");
                RadlProductLimit.SelectedValue = "" + (int)modelInfo.ProductLimitType;
                TxtOrderTotalMoney.Text = modelInfo.OrderTotalMoney.ToString("0.00");
                TxtCouponNum.Text = modelInfo.CouponItemNum.ToString();
                DpkUseBeginDate.Text = modelInfo.UseBeginDate.ToString("yyyy-MM-dd");
                // For model or product create types, each ID in CouponCreateContent is looked up
                // and added as an ID/name pair. IDs that no longer resolve are left out of the
                // list but kept in the hidden field, which is saved unchanged.
                switch (modelInfo.CouponCreateType)
                {
                    case CouponCreateType.无限制:
                        PlhSelectProduct.Visible = false;
                        break;
                    case CouponCreateType.指定模型:
                    Dictionary<string, string> dicModel = new Dictionary<string, string>();
                        // For example, "3,7" leads to lookups of 3 and 7; a repeated ID in the
                        // content would make Dictionary.Add throw.
                        string[] strModel = modelInfo.CouponCreateContent.Split(new char[]{','});
                        foreach (var str in strModel)
                        {
                            var model = ModelManager.GetModelInfoById(DataConverter.CLng(str));
                            if (!model.IsNull)
                            {
                                dicModel.Add(model.ModelId.ToString(), model.ModelName);
                            }
                        }
                        LstSelectedProduct.DataSource = dicModel;
                        LstSelectedProduct.DataBind();
                        HdnSelecedtProduct.Value = modelInfo.CouponCreateContent;
                        LblSelectProductTitle.Text = "指定模型：";
                        // The click runs the browser picker and then returns false, so the button
                        // does not post back.
                        BtnSelectProduct.Attributes.Add("onclick", "SelectModel();return false");
                        PlhSelectProduct.Visible = true;
                        PlhList.Visible = true;
                        break;
                    case CouponCreateType.指定商品:
                        Dictionary<string, string> dicPro = new Dictionary<string, string>();
                        string[] strProArray = modelInfo.CouponCreateContent.Split(new char[] { ',' });
                        foreach (var str in strProArray)
                        {
                            var pro = Product.GetProductById(DataConverter.CLng(str));
                            if (!pro.IsNull)
                            {
                                dicPro.Add(pro.ProductId.ToString(), pro.ProductName);
                            }
                        }
                        LstSelectedProduct.DataSource = dicPro;
                        LstSelectedProduct.DataBind();
                        HdnSelecedtProduct.Value = modelInfo.CouponCreateContent;
                        LblSelectProductTitle.Text = "指定商品：";
                        BtnSelectProduct.Attributes.Add("onclick", "SelectProductToList();return false");
                        PlhSelectProduct.Visible = true;
                        PlhList.Visible = true;
                        break;
                    case CouponCreateType.金额限制:
                        // For the order amount type, the content field holds the order amount as
                        // text rather than an ID list.
                        TxtOrderMoney.Text = modelInfo.CouponCreateContent;
                        TxtOrderMoney.Visible = true;
                        PlhSelectProduct.Visible = true;
                        LblSelectProductTitle.Text = "订单金额：";
                        break;
                    // Rules issued online lock the item count and the create type and show the
                    // count row; their items are generated when the rule is added (see
                    // BtnSave_Click).
                    case CouponCreateType.线上发放:
                        TxtCouponNum.Enabled = false;
                        RadlCouponCreateType.Enabled = false;
                        couponNum.Visible = true;
                        break;
                    default:
                        PlhSelectProduct.Visible = false;                       
                        break;
                }
                //优惠券使用范围
                var userGrops = modelInfo.UserGroup.Split(new char[] { ',' });
                // Ticks each group whose value equals one of the comma-separated entries in
                // UserGroup; the inner loop stops at the first match.
                foreach (ListItem item in ChklUserGroup.Items)
                {
                    foreach (var str in userGrops)
                    {
                        if (item.Value == str)
                        {
                            item.Selected = true;
                            break;
                        }
                        
                    }
                }
                
                //产品有效性
                switch (modelInfo.ProductLimitType)
                {
                    case ProductLimitType.无限制:
                        break;
                    // Product limits are handled like the create type, but they use LstLimit,
                    // HdnLimit and the second set of picker functions.
                    case ProductLimitType.模型限制:
                        PlhProductLimit.Visible = true;
                        LblProductLimitTitle.Text = "指定模型：";
                        BtnLimit.Attributes.Add("onclick", "SelectModel2();return false");
                        Dictionary<string, string> dicModeProLimit = new Dictionary<string, string>();
                        string[] strModelProLimit = modelInfo.ProductLimitContent.Split(new char[] { ',' });
                        foreach (var str in strModelProLimit)
                        {
                            var model = ModelManager.GetModelInfoById(DataConverter.CLng(str));
                            if (!model.IsNull)
                            {
                                dicModeProLimit.Add(model.ModelId.ToString(), model.ModelName);
                            }
                        }
                        HdnLimit.Value = modelInfo.ProductLimitContent;
                        LstLimit.DataSource = dicModeProLimit;
                        LstLimit.DataBind();
                        break;
                    case ProductLimitType.商品限制:
                        PlhProductLimit.Visible = true;
                        LblProductLimitTitle.Text = "指定商品：";
                        BtnLimit.Attributes.Add("onclick", "SelectProductToList2();return false");
                        Dictionary<string, string> dicProLimit = new Dictionary<string, string>();
                        string[] strProLimitArray = modelInfo.ProductLimitContent.Split(new char[] { ',' });
                        foreach (var str in strProLimitArray)
                        {
                            var pro = Product.GetProductById(DataConverter.CLng(str));
                            if (!pro.IsNull)
                            {
                                dicProLimit.Add(pro.ProductId.ToString(), pro.ProductName);
                            }
                        }
                        HdnLimit.Value = modelInfo.ProductLimitContent;
                        LstLimit.DataSource = dicProLimit;
                        LstLimit.DataBind();
                        break;
                    default:
                        
                        break;
                }

            }
        }
        /// <summary>
        /// Saves only when all validators pass. Modify updates the rule identified by HdnCouponID,
        /// a new rule issued online is saved together with its generated items, and any other new
        /// rule is saved alone. Each path ends in either a success message that leads back to
        /// CouponManage.aspx or an error message.
        /// </summary>
        protected void BtnSave_Click(object sender, EventArgs e)
        {
           
            if (Page.IsValid)
            {
                CouponInfo modelInfo = new CouponInfo();
                //基本信息
                modelInfo.CouponName = TxtCouponName.Text;
                modelInfo.Money = DataConverter.CDecimal(TxtMoney.Text);
                modelInfo.CouponNumPattern = TxtCouponNumPattern.Text;
                modelInfo.BeginDate = DpkBeginDate.Date;
                modelInfo.EndDate = DpkEndDate.Date;
                modelInfo.UseEndDate = DpkUseEndDate.Date;
                modelInfo.UseBeginDate = DpkUseBeginDate.Date;
                modelInfo.LimitNum = DataConverter.CLng(TxtLimitNum.Text);
                modelInfo.State = DataConverter.CLng(RadlState.SelectedValue);
                //优惠券的使用范围
                var sb = new StringBuilder();
                // Appends each ticked group value; IniModify later splits UserGroup on commas to
                // tick the same groups again.
                foreach (ListItem item in ChklUserGroup.Items)
                {
                    if (item.Selected)
                    {
                        sb.AppendString(item.Value);
                    }
                }
                modelInfo.UserGroup = sb.ToString();
               
                modelInfo.OrderTotalMoney = DataConverter.CDecimal(TxtOrderTotalMoney.Text);
               //优惠券类型及使用范围
                modelInfo.CouponCreateType = (CouponCreateType)DataConverter.CLng(RadlCouponCreateType.SelectedValue);
                // The order amount type stores the parsed decimal as text. Other types store the
                // ID list from HdnSelecedtProduct, which the create type handler clears whenever
                // the type changes, so a list picked for another type is not carried over.
                if (modelInfo.CouponCreateType == CouponCreateType.金额限制)
                    modelInfo.CouponCreateContent = DataConverter.CDecimal(TxtOrderMoney.Text).ToString();
                else
                {
                     modelInfo.CouponCreateContent = HdnSelecedtProduct.Value;
                }
                //产品有效性
                modelInfo.ProductLimitType = (ProductLimitType)DataConverter.CLng(RadlProductLimit.SelectedValue);
                // The limit type handler clears HdnLimit on each change, so this value belongs to
                // the currently selected limit type.
                modelInfo.ProductLimitContent = HdnLimit.Value;
                // m_Action comes from the query string, which stays on the URL across the
                // postback, so saving follows the same mode as the first load.
                if (m_Action == "Modify")
                {
                    // The ID comes from the hidden field that IniModify filled; that field is only
                    // set when the lookup found the rule.
                    modelInfo.CouponId = DataConverter.CLng(HdnCouponID.Value);
                    if (Bll.Shop.Coupon.Update(modelInfo))
                    {
                        WriteSuccessMsg("修改优惠券规则成功！","CouponManage.aspx");
                    }
                    else
                    {
                        WriteErrMsg("<li>修改优惠券规则失败！</li>");
                    }
                }
                else
                {
                    //线上生成优惠券
                    if (modelInfo.CouponCreateType==CouponCreateType.线上发放)
                    {
                        // Generates one coupon item per requested coupon, each with a random code
                        // built from CouponNumPattern; for example, a count of 50 makes 50 items.
                        // Each item starts with UserId and OrderId at 0, and the items are handed
                        // to AddCouponAndItem with the rule in a single call.
                        modelInfo.CouponItemNum = DataConverter.CLng(TxtCouponNum.Text);
                        List<CouponItemInfo> couponItemListM = new List<CouponItemInfo>();
                        for (int i = 0; i < modelInfo.CouponItemNum; i++)
                        {
                            string couponNums = RandomManage.GetRandStringByPattern(modelInfo.CouponNumPattern);
                                CouponItemInfo couponItemInfo = new CouponItemInfo();
                                couponItemInfo.CouponId = modelInfo.CouponId;
                                couponItemInfo.CouponNum = couponNums;
                                couponItemInfo.UserId = 0;
                                couponItemInfo.OrderId = 0;
                                couponItemListM.Add(couponItemInfo);
                        }
                        if (Bll.Shop.Coupon.AddCouponAndItem(modelInfo, couponItemListM))
                        {
                            WriteSuccessMsg("添加优惠券规则成功！", "CouponManage.aspx");
                        }
                        else
                        {
                            WriteErrMsg("<li>添加优惠券规则失败！</li>");
                        }
                    }
                    else
                    {
                        if (Bll.Shop.Coupon.Add(modelInfo))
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
        /// Switches the create type panels on postback. It first empties the chosen list and both
        /// of its hidden fields, so a list picked for one type is not saved under another. The
        /// online issued case only shows the count row and leaves the other panels as they were.
        /// </summary>
        protected void RadlCouponCreateType_SelectedIndexChanged(object sender, EventArgs e)
        {
            LstSelectedProduct.DataSource = "";
            LstSelectedProduct.DataBind();
            HdnAllValue.Value  = "";
            HdnSelecedtProduct.Value  = "";
            switch (DataConverter.CLng(RadlCouponCreateType.SelectedValue))
            {
                case (int)CouponCreateType.无限制:
                    PlhSelectProduct.Visible = false;
                    TxtOrderMoney.Visible = false;
                    couponNum.Visible = false;
                    break;
                case (int)CouponCreateType.指定模型:
                    PlhSelectProduct.Visible = true;
                    PlhList.Visible = true;
                    TxtOrderMoney.Visible = false;
                    LblSelectProductTitle.Text = "指定模型：";
                    couponNum.Visible = false;
                    BtnSelectProduct.Attributes.Add("onclick", "SelectModel();return false");
                    break;
                case (int)CouponCreateType.指定商品:
                    PlhSelectProduct.Visible = true;
                    PlhList.Visible = true;
                    TxtOrderMoney.Visible = false;
                    LblSelectProductTitle.Text = "指定商品：";
                    couponNum.Visible = false;
                    BtnSelectProduct.Attributes.Add("onclick", "SelectProductToList();return false");
                    break;
                case (int)CouponCreateType.金额限制:
                    PlhSelectProduct.Visible = true;
                    PlhList.Visible = false;
                    TxtOrderMoney.Visible = true;
                    LblSelectProductTitle.Text = "订单金额：";
                    couponNum.Visible = false;
                    break;
                case (int)CouponCreateType.线上发放:
                    couponNum.Visible = true;
                    break;
            }
            // Items that a browser script adds to a ListBox are not kept by the control across a
            // postback, so the product limit list, which this change does not touch, is rebuilt
            // from HdnLimitAllValue.
            int mLimitType = DataConverter.CLng(RadlProductLimit.SelectedValue);
            if (mLimitType == (int)ProductLimitType.模型限制 || mLimitType == (int)ProductLimitType.商品限制)
            {
                if (!string.IsNullOrEmpty(HdnLimitAllValue.Value))
                {
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    string[] arr = HdnLimitAllValue.Value.Split(new char[] { ',' });
                    foreach (var item in arr)
                    {
                        // Each comma-separated entry has the form name$$$ID, and the ID becomes
                        // the key with the name as its value; for example, "Books$$$12,Toys$$$15"
                        // gives 12→Books and 15→Toys. Entries without exactly one $$$ are skipped,
                        // and a repeated ID would make Dictionary.Add throw.
                        var arrs = item.Split(new string[] { "$$$" }, StringSplitOptions.None);
                        if (arrs.Length == 2)
                        {
                            dic.Add(arrs[1], arrs[0]);
                        }
                    }
                    LstLimit.DataSource = dic;
                    LstLimit.DataBind();
                }
            }
        }
        /// <summary>
        /// Works like the create type handler, but for the product limit. It clears LstLimit,
        /// HdnLimit and HdnLimitAllValue, shows the limit panel with the matching picker for the
        /// model or product types, and rebuilds the create type list from HdnAllValue in the same
        /// name$$$ID format.
        /// </summary>
        protected void RadlProductLimit_SelectedIndexChanged(object sender, EventArgs e)
        {
            LstLimit.DataSource = "";
            LstLimit.DataBind();
            HdnLimit.Value = "";
            HdnLimitAllValue.Value = "";
            switch (DataConverter.CLng(RadlProductLimit.SelectedValue))
            {
                case (int)ProductLimitType.无限制:
                    PlhProductLimit.Visible = false;
                    break;
                case (int)ProductLimitType.模型限制:
                    PlhProductLimit.Visible = true;
                    LblProductLimitTitle.Text = "指定模型：";
                    BtnLimit.Attributes.Add("onclick", "SelectModel2();return false");
                    break;
                case (int)ProductLimitType.商品限制:
                    PlhProductLimit.Visible = true;
                    LblProductLimitTitle.Text = "指定商品：";
                    BtnLimit.Attributes.Add("onclick", "SelectProductToList2();return false");
                    break;
            }
            // Only the model and product create types have a list that needs restoring.
            int mLimitType = DataConverter.CLng(RadlCouponCreateType.SelectedValue);
            if (mLimitType == (int)CouponCreateType.指定模型 || mLimitType == (int)CouponCreateType.指定商品)
            {
                if (!string.IsNullOrEmpty(HdnAllValue.Value))
                {
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    string[] arr = HdnAllValue.Value.Split(new char[] { ',' });
                    foreach (var item in arr)
                    {
                        var arrs = item.Split(new string[] { "$$$" }, StringSplitOptions.None);
                        if (arrs.Length == 2)
                        {
                            dic.Add(arrs[1], arrs[0]);
                        }
                    }
                    LstSelectedProduct.DataSource = dic;
                    LstSelectedProduct.DataBind();
                }
            }

        }
    }
}
