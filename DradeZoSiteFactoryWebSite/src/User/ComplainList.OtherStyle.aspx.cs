/*
 * Lists complaints in a grid fed by an ObjectDataSource. Page_Load checks the user's CRM
 * complaint-list permission on every request. On first load it also requires the user's group to
 * be a system group. It then adds select parameters that pass the user's name as keyword with
 * field 3, search type 0 and type 0. RowDataBound replaces raw codes in three cells with display
 * text.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.WebSite.User
{
    public class ComplainList : DynamicPage
    {
        protected DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected HtmlForm form1;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvComplain;
        protected ObjectDataSource OdsComplain;

        protected void Page_Load(object sender, EventArgs e)
        {
            var userpurviewinfo = (UserPurviewInfo)PEContext.Current.User.PurviewInfo;
            if (!UserPermissions.CheckPurview(CheckCode.User_Crm_ComplainList, userpurviewinfo))
            {
                WriteErrMsg(GetGlobalDynamicPage("User_Crm_ComplainList_ErrorPurview"));
            }

            if (!Page.IsPostBack)
            {
                Page.Title = GetGlobalDynamicPage("User_Crm_ComplainList_Page");

                var modelUser = (UserInfo)PEContext.Current.User.UserInfo;

                GroupType GroupType = UserGroups.GetUserGroupById(modelUser.GroupId).GroupType;

                if (GroupType != GroupType.SystemGroup)
                {
                    WriteErrMsg(GetGlobalDynamicPage("User_Content_SpecialSelectTreeXml_Purview"));
                }


                // Each value is given as a string and converted to the stated TypeCode when the
                // data source calls its select method.
                OdsComplain.SelectParameters.Add("searchType", TypeCode.String, "0");
                OdsComplain.SelectParameters.Add("field", TypeCode.Int32, "3");
                OdsComplain.SelectParameters.Add("keyword", TypeCode.String, modelUser.UserName);
                OdsComplain.SelectParameters.Add("type", TypeCode.Int32, "0");
            }
        }

        protected void EgvComplain_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var modelcomplain = e.Row.DataItem as ComplainItemInfo;

                // Cells 2, 4 and 5 must line up with the grid's column order: the ComplainType,
                // MagnitudeOfExigence and Status codes are replaced by their names.
                e.Row.Cells[2].Text = Complain.GetFiledNameById("ComplainType", modelcomplain.ComplainType);
                e.Row.Cells[4].Text = Complain.GetFiledNameById("MagnitudeOfExigence", modelcomplain.MagnitudeOfExigence);
                e.Row.Cells[5].Text = Complain.GetStatus(modelcomplain.Status);
            }
        }
    }
}
