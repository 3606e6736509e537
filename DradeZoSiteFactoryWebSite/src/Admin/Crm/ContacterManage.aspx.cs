/*
 * Shows the contacter list with tabs for all, main and other contacters, remembers each admin's
 * chosen tab in a cookie, and deletes contacters one at a time or in bulk. Page_Load builds the
 * cookie name first, because BindContacter reads and writes that cookie. BindContacter marks the
 * tab, stores the type in HdnType and the cookie, and rebinds the grid from page one. Both delete
 * paths end in DelContacter, and RowDataBound enables the edit link only on rows the current admin
 * owns.
 */
using System;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    /// <summary>
    /// 联系人管理页面的后台
    /// </summary>
    public partial class ContacterManage : AdminPage
    {
        /// <summary>
        /// 权限：管理自己的联系人
        /// </summary>
        protected bool m_ContacterModifyOwn = RolePermissions.AccessCheck(OperateCode.Cooperant_Contacter_ModifyOwn);

        /// <summary>
        /// Cookie name, rebuilt in Page_Load on every request before any handler uses it; an admin
        /// named admin gets admin_ContacterManage_ShowType, so each admin keeps a separate choice.
        /// </summary>
        private string m_AdminShowType;

        #region 页面生命周期事件
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            m_AdminShowType = PEContext.Current.Admin.AdminName + "_ContacterManage_ShowType";//当前管理员名称_联系人显示类型
            if (!Page.IsPostBack)
            {
                //类型
                System.Web.HttpCookie cookie = Request.Cookies[m_AdminShowType];
                // On first load a saved type replays that tab choice; without a cookie only the
                // All tab is marked and no rebinding happens here.
                if (cookie != null)
                {
                    BindContacter(DataConverter.CLng(cookie.Value));//按显示类型绑定联系人 
                }
                else
                {
                    LitAllContacter.Text = "id=\"current\"";
                }
            }

        }

        #endregion

        #region 用户事件
        /// <summary>
        /// 左侧书签
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ShowBookmarks(object sender, EventArgs e)
        {
            System.Web.UI.WebControls.LinkButton current = (System.Web.UI.WebControls.LinkButton)sender;
            // CommandArgument carries the display type of the clicked tab link.
            BindContacter(DataConverter.CLng(current.CommandArgument));
        }

        /// <summary>
        /// 按显示类型绑定联系人
        /// </summary>
        private void BindContacter(int argument)
        {
            // All three markers are cleared first so at most one tab is marked; a type other than
            // 0, 3 or 4 leaves none marked but is still saved and bound.
            LitAllContacter.Text = string.Empty;
            LitMainConteacter.Text = string.Empty;
            LitOtherConteacter.Text = string.Empty;
            string strCurrent = "id=\"current\"";
            switch (argument)
            {
                case 0:
                    LitAllContacter.Text = strCurrent;
                    break;
                case 3:
                    LitMainConteacter.Text = strCurrent;
                    break;

                case 4:
                    LitOtherConteacter.Text = strCurrent;
                    break;
            }

            //保存显示类型
            HdnType.Value = argument.ToString();
            // No expiry is set on the cookie, so it lasts only for the browser session; reusing
            // the request cookie keeps the same name and updates its value.
            System.Web.HttpCookie cookie = Request.Cookies[m_AdminShowType];
            if (cookie == null)
            {
                cookie = new System.Web.HttpCookie(m_AdminShowType, argument.ToString());
            }
            else
            {
                cookie.Value = argument.ToString();
            }
            Response.Cookies.Add(cookie);

            // Reset to the first page so a new type does not keep a page index beyond its results.
            EgvContacter.PageIndex = 0;//回到第一页
            EgvContacter.DataBind();
        }

        /// <summary>
        /// 删除联系人等按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void EgvContacter_RowCommand(object sender, System.Web.UI.WebControls.CommandEventArgs e)
        {
            switch (e.CommandName)
            {
                // Only Del is handled; its argument is the id list passed on to Contacter.Delete.
                case "Del":
                    DelContacter(e.CommandArgument.ToString());
                    break;
            }
        }

        /// <summary>
        /// Shared by row delete and bulk delete; success shows a message pointing back to this
        /// page, failure shows an error.
        /// </summary>
        private void DelContacter(string idList)
        {
            if (Contacter.Delete(idList))
            {
                WriteSuccessMsg("删除联系人成功", "ContacterManage.aspx");
            }
            else
            {
                WriteErrMsg("删除失败");
            }
        }

        /// <summary>
        /// 绑定数据时动态修改某些按钮属性
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void EgvContacter_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            // The ModifyOwn anchor is enabled only when the admin has the modify-own permission
            // and the data row is owned by the current admin; other rows keep the anchor as the
            // markup sets it.
            if (m_ContacterModifyOwn)
            {
                var conactInfo = new ContacterInfo();
                conactInfo = (ContacterInfo)e.Row.DataItem;
                if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow && conactInfo.Owner == PEContext.Current.Admin.AdminName)
                {
                    var anchor = e.Row.FindControl("ModifyOwn") as ExtendedControls.ExtendedAnchor;
                    anchor.Disabled = false;
                }
            }

        }

        /// <summary>
        /// 删除所有选中的联系人
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            var idLit = new System.Text.StringBuilder("");
            idLit = EgvContacter.SelectList;
            // SelectList holds the ids of the checked rows; when none is checked an error is
            // written and nothing is deleted.
            if (idLit.Length == 0)
            {
                WriteErrMsg("<li>对不起，您还没选择要删除的联系人！</li>");
                return;
            }
            DelContacter(idLit.ToString());
        }
        #endregion



    }
}
