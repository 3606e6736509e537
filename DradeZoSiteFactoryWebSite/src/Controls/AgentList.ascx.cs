using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls
{
    /// <summary>
    /// 代理商列表：代理商类型会员组中的会员，可按会员名搜索；在后台页面中可删除代理商（把会员移回新会员注册时加入的会员组）
    /// </summary>
    public class AgentList : BaseUserControl
    {
        protected TextBox TxtKeyword;
        protected Button BtnSearch;
        protected GridView GdvAgent;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindAgents();
            }
        }

        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            BindAgents();
        }

        protected void GdvAgent_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.FindControl("LbtnDelAgent").Visible = Page is AdminPage;
            }
        }

        protected void GdvAgent_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "DelAgent" && Page is AdminPage)
            {
                Users.ChangeGroupByUserName(e.CommandArgument.ToString(), SiteConfig.UserConfig.GroupId);
                BindAgents();
            }
        }

        /// <summary>
        /// 列出会员名含有搜索关键字的代理商
        /// </summary>
        private void BindAgents()
        {
            List<UserInfo> agents = new List<UserInfo>();
            foreach (UserGroupsInfo group in UserGroups.GetGroupTable(GroupType.Agents))
            {
                foreach (UserInfo user in Users.GetAllUsers(0, 0, group.GroupId, string.Empty, 0))
                {
                    if (user.UserName.Contains(TxtKeyword.Text.Trim()))
                    {
                        user.GroupName = group.GroupName;
                        agents.Add(user);
                    }
                }
            }
            GdvAgent.DataSource = agents;
            GdvAgent.DataBind();
        }
    }
}
