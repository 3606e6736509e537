/*
 * On first load only, shows or hides the order links by the current admin's role permissions, then
 * builds HTML option tags from the product-model fields enabled for the search form. The options
 * are kept in m_OrderTextField for the page markup to render. Postbacks skip both steps.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class OrderGuide : AdminPage
    {
        protected HtmlGenericControl OrderMy;
        protected HtmlGenericControl OrderAll;
        protected HtmlGenericControl OrderToday;
        protected HtmlGenericControl Order10Days;
        protected HtmlGenericControl Order1Month;

        protected HtmlGenericControl ServiceOverdueWeek;
        protected HtmlGenericControl SerivceOverdueMonth;
        protected HtmlGenericControl ServiceOverdue;

        protected void Page_Load(Object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // The general order permission turns on every order link, while each narrower
                // permission adds only one link. For example, an admin with only the own-order
                // permission sees OrderMy and none of the other four.
                bool orderAccessCheck = RolePermissions.AccessCheck(OperateCode.PE_MO_SHOP_ORDER);//查看订单
                bool allOrderAccessCheck = RolePermissions.AccessCheck(OperateCode.PE_MO_SHOP_ORDER_CHK_RS);//查看所有订单
                bool myOrderAccessCheck = RolePermissions.AccessCheck(OperateCode.PE_MO_SHOP_ORDER_CHK_SS);//查看自己订单
                OrderMy.Visible = orderAccessCheck || myOrderAccessCheck;
                OrderAll.Visible = orderAccessCheck || allOrderAccessCheck;
                OrderToday.Visible = orderAccessCheck;
                Order10Days.Visible = orderAccessCheck;
                Order1Month.Visible = orderAccessCheck;

                IList<FieldInfo> fieldList = Field.GetFieldList(ModelType.ProductModel, false);
                //默认搜索字段
                var sbField = new System.Text.StringBuilder();
                foreach (FieldInfo field in fieldList)
                {
                    // Fields not enabled for the search form are skipped, so if none qualify the
                    // option string stays empty.
                    if(!field.EnableShowOnSearchForm)
                    {
                        continue;
                    }
                    // The field name becomes the submitted value and the alias the text shown in
                    // the list.
                    sbField.Append("<option value='"+field.FieldName+"'>"+field.FieldAlias+"</option>");
                }
                m_OrderTextField = sbField.ToString();
            }
        }

        /// <summary>
        /// Starts empty, so a postback, which skips the build, renders no options.
        /// </summary>
        protected string m_OrderTextField = string.Empty;

    }
}
