/*
 * Shows the signed-in member's complaints in a grid that gets its rows from an ObjectDataSource.
 * On the first request it sets the title, checks the member's group type and adds four select
 * parameters, one of them carrying the member's user name. As each data row binds, its raw type,
 * urgency and status codes are replaced by display names looked up through Complain.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.WebSite.Controls;

namespace DradeZo.SiteFactory.WebSite.User
{
    public class ComplainList : UserPage
    {
        protected UserNavigation UserCenterNavigation;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected HtmlForm form1;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvComplain;
        protected ObjectDataSource OdsComplain;

        /// <summary>
        /// 页面载入时
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Everything below runs only on the first request, so postbacks neither repeat the
            // group check nor add the parameters a second time.
            if (Page.IsPostBack) return;
            Page.Title = GetGlobalDynamicPage("User_Crm_ComplainList_Page");

            var userInfo = PEContext.Current.User.UserInfo;
            GroupType type = DradeZo.SiteFactory.Bll.UserManage.UserGroups.GetUserGroupById(userInfo.GroupId).GroupType;
            // Only members whose group has the SysDefaultGroup type pass; any other group type
            // gets the purview error message.
            if (type != GroupType.SysDefaultGroup)
            {
                WriteErrMsg(GetGlobalDynamicPage("User_Content_SpecialSelectTreeXml_Purview"));
            }

            OdsComplain.SelectParameters.Add("searchType", System.TypeCode.String, "0");
            OdsComplain.SelectParameters.Add("field", System.TypeCode.Int32, "3");
            // The keyword parameter carries the current user name, while searchType, field and
            // type are fixed codes passed to the select method as they stand.
            OdsComplain.SelectParameters.Add("keyword", System.TypeCode.String, userInfo.UserName);
            OdsComplain.SelectParameters.Add("type", System.TypeCode.Int32, "0");
        }




        /// <summary>
        /// 行数据绑定
        /// </summary>
        protected void EgvComplain_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var info = e.Row.DataItem as ComplainItemInfo;
                // Cells 2, 4 and 5 are addressed by position, so the column order in the markup
                // must match these indexes.
                e.Row.Cells[2].Text = Complain.GetFiledNameById("ComplainType", info.ComplainType);
                e.Row.Cells[4].Text = Complain.GetFiledNameById("MagnitudeOfExigence", info.MagnitudeOfExigence);
                e.Row.Cells[5].Text = Complain.GetStatus(info.Status);
            }
        }
    }
}
