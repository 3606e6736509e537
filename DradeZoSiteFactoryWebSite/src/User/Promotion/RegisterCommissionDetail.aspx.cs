/*
 * Lists the user's registration commission records and adds a footer with the commission of the
 * rows on the current page and an overall total. RowDataBound marks each row's state and adds its
 * commission to a page-level running total. DataBound runs after every row has been bound and
 * writes that sum and the business-layer total into the footer.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.WebSite.Controls;
using DradeZo.SiteFactory.Bll.Promotion;
using DradeZo.SiteFactory.Model.Promotion;

namespace DradeZo.SiteFactory.WebSite.User.Promotion
{
    /// <summary>
    /// 会员会员注册佣金明细
    /// </summary>
    public partial class RegisterCommissionDetail : UserPage
    {
        /// <summary>
        /// 记录当前页面记录的佣金
        /// </summary>
        private decimal m_CurrentPageMoneyCommission = 0;
        
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!Page.IsPostBack)
            {
                Page.Title = Resources.DynamicPageResources.User_Promotion_RegisterCommissionDetail_Title;
            }


            if (UserAccount.Exists(PEContext.Current.User.UserName) == false)
            { WriteErrMsg(Resources.DynamicPageResources.User_Promotion_ListItem1, "Account.aspx"); }

            // The user name is copied into a hidden field on every request, postbacks included.
            HdnUserName.Value = PEContext.Current.User.UserName;
        }

        /// <summary>
        /// 查询按钮事件
        /// </summary>
        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            // Marks that a search has been run and rebinds the grid in the same request.
            HdnListType.Value = "1";
            EgvRegister.DataBind();
        }


        protected void EgvRegister_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                ExtendedLabel ELblState = (ExtendedLabel)e.Row.FindControl("ELblState");


                // The grid's data key for the row is unboxed straight to int, so it must be stored
                // as an int. The lookup result picks the on or off state text.
                if (RegisterPromotionManage.IsExsitGatheringID((int)EgvRegister.DataKeys[e.Row.RowIndex].Value))
                {
                    ELblState.Text = Resources.DynamicPageResources.User_Promotion_RegisterCommissionDetail_StateOn;
                }
                else
                {
                    ELblState.Text = Resources.DynamicPageResources.User_Promotion_RegisterCommissionDetail_StateOFF;
                }

                // Rows whose data item is not a RegisterPromotionInfo still get their state text
                // but add nothing to the page total.
                RegisterPromotionInfo Model = e.Row.DataItem as RegisterPromotionInfo;
                if (Model != null)
                {
                    decimal TotalofCommission = Model.Commission;


                    //统计总和
                    m_CurrentPageMoneyCommission += TotalofCommission;


                }

            }
        }

        protected void EgvRegister_DataBound(object sender, EventArgs e)
        {
            if (EgvRegister.Rows.Count > 0)
            {
                // The footer is switched on before FooterRow is read; it is filled only when the
                // page has rows.
                EgvRegister.ShowFooter = true;
                GridViewRow FooterRow = EgvRegister.FooterRow;
                // Leading cells are removed until three remain; the label cell then spans four
                // columns, and only the first two cells get text.
                while (FooterRow.Cells.Count != 3)
                { FooterRow.Cells.RemoveAt(0); }//移除其他控件
                FooterRow.Cells[0].ColumnSpan = 4;
                //合并列
                FooterRow.HorizontalAlign = HorizontalAlign.Right;
                //获取总金额数


                decimal TotalofCommission = RegisterPromotionManage.GetTotalOfCommission(PEContext.Current.User.UserName, DataConverter.CLng(HdnCommissionStatus.Value));




                FooterRow.Cells[0].Text = Resources.DynamicPageResources.User_Promotion_RegisterCommissionDetail_PageCount;

                FooterRow.Cells[1].Text = m_CurrentPageMoneyCommission.ToString("N2");
                FooterRow.Cells[0].Text = FooterRow.Cells[0].Text + Resources.DynamicPageResources.User_Promotion_RegisterCommissionDetail_Sum;
                // The figure cell shows the page sum, a line break, then the overall total.
                FooterRow.Cells[1].Text = FooterRow.Cells[1].Text + "<br />" + TotalofCommission.ToString("N2");
            }
            else { Page.ClientScript.GetPostBackEventReference(this, ""); }
        }
    }
}
