/*
 * Links one product to selected specials. Page_Load runs the permission check on every request. On
 * first load it binds the special list (name as text, SpecialId as value) and marks the ID box
 * read-only. On every request it reloads the lowercased Action and the ID from the query. The
 * batch handler joins the selected special IDs and calls one of two Special methods, chosen by
 * whether Action is "special". Cancel picks a return page the same way.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.ModelControls;
using DradeZo.SiteFactory.Enumerations;


namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class AddProductToSpecial : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // This check sits outside any try, so a failure here propagates out of Page_Load.
            RolePermissions.BusinessAccessCheck(OperateCode.SysMng_Btn_AddProductToSpecial_Submit);
            if (!Page.IsPostBack)
            {
                LstSpecial.DataSource = Special.GetSpecialList();
                LstSpecial.DataTextField = "SpecialName";
                LstSpecial.DataValueField = "SpecialId";
                LstSpecial.DataBind();
                // The ReadOnly attribute only affects the rendered HTML. The server-side value is
                // reset from the query on every request anyway.
                TxtGeneralId.Attributes.Add("ReadOnly", "true");
            }
            // This runs on postbacks too, before the click handlers fire, so EBtnBacthSet_Click
            // sees the current Action.
            action = RequestStringToLower("Action");
            // Overwrites any posted text with the query value, so the submitted ID always comes
            // from the URL.
            TxtGeneralId.Text = RequestString("ID");
        }
        private string action;
        protected void EBtnBacthSet_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                // The selected special values are combined with StringHelper.AppendString. The
                // result is empty when nothing is selected.
                string specialIds = GetIdsFromListBox();
                string contentId = TxtGeneralId.Text;
                // An ID rejected by DataValidator.IsValidId is reported with ProductManage.aspx as
                // the target page.
                if (!DataValidator.IsValidId(contentId))
                {
                    WriteSuccessMsg("指定的商品ID不正确，请重新指定！", "ProductManage.aspx");
                }
                // Action was lowercased, so only "special" takes this branch. Any other value,
                // including a missing one, falls to AddContentToSpecialInfoByGeneralId.
                if (action == "special")
                {
                    if (Special.AddContentToSpecialInfos(specialIds, contentId))
                        WriteSuccessMsg("添加成功！", "SpecialInfosManage.aspx");
                    else
                        WriteErrMsg("添加失败！", "ProductManage.aspx");
                }
                else
                {
                    if (Special.AddContentToSpecialInfoByGeneralId(specialIds, contentId))
                        WriteSuccessMsg("添加成功！", "SpecialInfosManage.aspx");
                    else
                        WriteErrMsg("添加失败！", "ProductManage.aspx");
                }
            }
        }
        /// <summary>
        /// Walks the selected indices in order and appends each item's value to one builder.
        /// </summary>
        private string GetIdsFromListBox()
        {
            int[] li = LstSpecial.GetSelectedIndices();
            StringBuilder richkey = new StringBuilder();
            foreach (int i in li)
            {
                StringHelper.AppendString(richkey, LstSpecial.Items[i].Value);
            }
            return richkey.ToString();
        }
        protected void BtnCancel_Click(object sender, EventArgs e)
        {
            // Reads Action again, passing "special" as the second argument. A value of "special"
            // returns to the specials list, and any other value goes to the product list.
            string action = RequestStringToLower("Action", "special");
            if (action == "special")
            {
                ResponseRedirect("SpecialInfosManage.aspx");
                // The return keeps the second redirect from running after the first.
                return;
            }
            ResponseRedirect("ProductManage.aspx");
        }
    }
}
