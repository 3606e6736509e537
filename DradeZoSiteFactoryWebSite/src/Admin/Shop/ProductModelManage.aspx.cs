/*
 * Manages shop models from a grid. On first load, Action=Delete with a ModelID deletes that model.
 * Row commands toggle a model's disabled, charge and sign-in settings, then rebind the grid so it
 * shows the new state.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProductModelManage : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                int intModelId = RequestInt32("ModelID");
                string strAction;
                strAction = RequestString("Action");
                switch (strAction)
                {
                    case "Delete":
                        // Only a result of 0 counts as success; any other result shows the failure
                        // message, and the model is not reported as deleted.
                        if (ModelManager.Delete(intModelId) == 0)
                        {
                            // Reloads the parent's left frame so the removed model drops out of
                            // the navigation.
                            Response.Write("<script type='text/javascript'>parent.frames[\"left\"].location.reload();</script>");
                            WriteSuccessMsg("<li>删除指定的模型成功！</li>", "ProductModelManage.aspx");
                        }
                        else
                        {
                            WriteErrMsg("<li>此模型已在使用中，删除指定的模型失败！</li>");
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// CommandArgument holds the model id. In each pair, the command whose name starts with
        /// "Disabled" passes true and its opposite passes false.
        /// </summary>
        protected void EgvModel_RowCommand(object sender, CommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "Disabled":
                    ModelManager.Disable(DataConverter.CLng(e.CommandArgument), true);
                    break;
                case "Enabled":
                    ModelManager.Disable(DataConverter.CLng(e.CommandArgument), false);
                    break;
                case "DisabledCharge":
                    ModelManager.EnableCharge(DataConverter.CLng(e.CommandArgument), true);
                    break;
                case "EnableCharge":
                    ModelManager.EnableCharge(DataConverter.CLng(e.CommandArgument), false);
                    break;
                case "DisabledSignin":
                    ModelManager.EnableSignIn(DataConverter.CLng(e.CommandArgument), true);
                    break;
                case "EnabledSignin":
                    ModelManager.EnableSignIn(DataConverter.CLng(e.CommandArgument), false);
                    break;
            }
            // Runs for every command, including an unrecognised one, so the grid always reloads
            // after a click.
            EgvModel.DataBind();
        }
    }
}
