/*
 * On first load, shows or hides order-list links according to the current role's permissions. It
 * then builds HTML option tags from the order model's search-enabled fields into m_OrderTextField
 * for the page to output. On postbacks that string stays empty.
 */
using System;
using System.Text;
using System.Web.UI.HtmlControls;

using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.AccessManage;

using DradeZo.SiteFactory.Bll.Shop;

using DradeZo.SiteFactory.Enumerations;


namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class OrderGuide : Web.UI.AdminPage
    {
        protected HtmlGenericControl OrderMy;
        protected HtmlGenericControl OrderAll;
        protected HtmlGenericControl OrderToday;
        protected HtmlGenericControl Order10Days;
        protected HtmlGenericControl Order1Month;
        protected string m_OrderTextField = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                bool rp1 = RolePermissions.AccessCheck(Enumerations.OperateCode.SHOPMANAGE_ORDERCENTER_ALL);        //查看所有订单列表
                bool rp2 = RolePermissions.AccessCheck(Enumerations.OperateCode.SHOPMANAGE_ORDERCENTER_ALL_FINISHED);  //查看所有并已完成的订单
                bool rp3 = RolePermissions.AccessCheck(Enumerations.OperateCode.SHOPMANAGE_ORDERCENTER_MYORDER_FINISHED); //查看我受理并已完成的
                // "rp1 ? rp1 : rp3" equals rp1 || rp3: with rp1 false and rp3 true, the my-orders
                // link still shows.
                OrderMy.Visible = ((rp1) ? rp1 : rp3);
                OrderAll.Visible = ((rp1) ? rp1 : rp2);

                // The date-range links need the full order-center permission; the finished-order
                // permissions alone do not reveal them.
                OrderToday.Visible = rp1;
                Order10Days.Visible = rp1;
                Order1Month.Visible = rp1;

                var fieldList = Field.GetFieldList(ModelType.Order, false);
                StringBuilder sbOrderTextField = new StringBuilder();
                foreach (var field in fieldList)
                {
                    // Only fields flagged for the search form become options, so a model with none
                    // leaves m_OrderTextField empty.
                    if (field.EnableShowOnSearchForm)
                        sbOrderTextField.Append("<option value='").Append(field.FieldName).Append("'>").Append(field.FieldAlias).Append("</option>");
                }
                m_OrderTextField = sbOrderTextField.ToString();
            }
        }
    }
}
