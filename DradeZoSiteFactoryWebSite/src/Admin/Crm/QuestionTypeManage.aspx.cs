/*
 * Lists question types in a grid and handles its row commands. It sends edits to QuestionType.aspx
 * in Modify mode and deletes rows in place.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Crm;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public class QuestionTypeManage : AdminPage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected DradeZo.Framework.Controls.ExtendedGridView Egv;
        protected ObjectDataSource OdsQuestionType;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The row's CommandArgument carries the type ID, and other command names fall through. The
        /// grid is rebound in every case, so a deleted row disappears at once.
        /// </summary>
        protected void Egv_RowCommand(object sender, CommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "Modify":
                    ResponseRedirect("QuestionType.aspx?Action=Modify&ID=" + e.CommandArgument.ToString());
                    break;
                case "Del":
                    DradeZo.SiteFactory.Bll.Crm.QuestionType.Delete(DataConverter.CLng(e.CommandArgument));
                    break;
            }
            Egv.DataBind();
        }
    }
}
