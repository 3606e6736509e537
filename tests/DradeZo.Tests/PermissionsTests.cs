using System;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// Members' permissions set by the administrator: a group's publish and front (browse) rights in the nodes, its own
    /// rights, field rights and member-centre rights, a member's rights of their own, and an administrator's rights overview.
    /// </summary>
    public class PermissionsTests : IClassFixture<PermissionsTests.Site>
    {
        readonly Site m_Site;
        readonly CookieContainer m_Admin = new CookieContainer();

        public PermissionsTests(Site site)
        {
            m_Site = site;
            m_Site.SignIn(m_Admin, "admin", "secret", "/");
        }

        /// <summary>Posts the page back as ContentsTests.Form does; a given field replaces the page's field of that name.</summary>
        SiteFixture.Reply Post(string path, params string[] fields)
        {
            return PostOn(m_Site.Send(path, m_Admin).Body, path, fields);
        }

        /// <summary>The name of a control in the grid row of the node (its first cell is the node's ID).</summary>
        static string NodeRowField(string page, int nodeId, string control)
        {
            return Regex.Match(page, "<td>" + nodeId + "</td>((?!</tr>).)*?name=\"([^\"]*\\$" + control + ")\"",
                RegexOptions.Singleline).Groups[2].Value;
        }

        SiteFixture.Reply PostOn(string page, string path, params string[] fields)
        {
            var values = new System.Collections.Generic.List<string>(ContentsTests.Form(page, fields).Split('&'));
            for (int i = values.Count - 1; i >= 0; i--)
            {
                string name = values[i].Substring(0, values[i].IndexOf('=') + 1);
                if (values.FindLastIndex(v => v.StartsWith(name)) != i)
                {
                    values.RemoveAt(i);
                }
            }
            return m_Site.Send(path, m_Admin, string.Join("&", values));
        }

        [Fact]
        public void AGroupsPublishRightInANodeLetsItsMembersAddContentThere()
        {
            var carol = new CookieContainer();
            m_Site.SignInMember(carol, "carol", "secret");
            const string add = "/User/Contents/Content.aspx?Action=Add&ModelID=1&NodeID=1";
            Assert.Contains("您没有在此栏目中发布信息的权限！", m_Site.Send(add, carol).Body);
            const string publish = "/Admin/User/PublishPermissions.aspx?Id=2&IdType=1";
            string page = m_Site.Send(publish, m_Admin).Body;
            PostOn(page, publish, NodeRowField(page, 1, "ChkNodeInput"), "on", "BtnSubmit", "保存设置");
            Assert.Contains("添加内容", m_Site.Send(add, carol).Body);
        }

        [Fact]
        public void AGroupsFieldRightsAndAMembersOwnAreKeptApart_AndTheMemberInheritsAgain()
        {
            Assert.Contains("会员组权限成功！", Post("/Admin/User/UserGroupPermissions.aspx?GroupID=2&TypeId=1",
                "RptModelList2$ctl00$RptFieldList$ctl01$ChkFieldPurview", "on", "UserIndividuation$TxtFileUploadSize", "500", "BtnSubmit", "保存设置").Body);
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_RoleFieldPermissions WHERE RoleID = 2 AND IdType = 1 AND FieldName = @Value", "Author"));
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_UserGroups WHERE GroupID = 2 AND GroupSetting LIKE @Value", "%<UploadSize>500</UploadSize>%"));

            const string modify = "/Admin/User/ModifyPurview.aspx?UserID=2&TypeId=0";
            string page = Post(modify, "__EVENTTARGET", "RadlIsInheritGroupRole$1", "RadlIsInheritGroupRole", "False").Body;
            Assert.Contains("修改会员权限成功！", PostOn(page, modify, "RptModelList2$ctl00$RptFieldList$ctl03$ChkFieldPurview", "on",
                "UserIndividuation$TxtFileUploadSize", "300", "BtnSubmit", "保存设置").Body);
            Assert.Matches("value=\"300\"[^>]*UserIndividuation\\$TxtFileUploadSize", m_Site.Send(modify, m_Admin).Body);
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_RoleFieldPermissions WHERE RoleID = 2 AND IdType = 0 AND FieldName = @Value", "Keyword"));
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_RoleFieldPermissions WHERE RoleID = 2 AND IdType = 1 AND FieldName = @Value", "Author"));
            Assert.Equal(0, m_Site.Scalar("SELECT COUNT(*) FROM PE_Users WHERE UserName = @Value AND IsInheritGroupRole = 1", "carol"));

            Assert.Contains("修改会员权限成功！", Post(modify, "RadlIsInheritGroupRole", "True", "BtnSubmit", "保存设置").Body);
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_Users WHERE UserName = @Value AND IsInheritGroupRole = 1", "carol"));
        }

        [Fact]
        public void AGroupGrantedItsOrdersOnThePageLetsItsMemberOpenThem()
        {
            m_Site.Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, UserPassword, LastPassword, IsInheritGroupRole) VALUES (4, 1, 'dan', '5ebe2294ecd0e0f08eab7690d2a6ee69', 'pw', 1)");
            var dan = new CookieContainer();
            m_Site.SignInMember(dan, "dan", "secret");
            const string orders = "/User/Shop/OrderList.aspx?OrderType=0";
            Assert.Contains("您没有订单列表的权限！", m_Site.Send(orders, dan).Body);
            const string group = "/Admin/User/UserGroupPermissions.aspx?GroupID=1&TypeId=1";
            string page = m_Site.Send(group, m_Admin).Body;
            string code = Regex.Match(page, "name='ModelPurview' value='([^']*)'[^>]*/>&nbsp;我的订单").Groups[1].Value;
            Assert.Contains("会员组权限成功！", m_Site.Send(group, m_Admin, ContentsTests.Form(page, "BtnSubmit", "保存设置") + "&ModelPurview=" + Uri.EscapeDataString(code)).Body);
            Assert.Contains("会员订单列表", m_Site.Send(orders, dan).Body);
        }

        [Fact]
        public void AGroupMayBrowseAMembersOnlyNode_AnOpenNodeIsAlwaysBrowsed()
        {
            const string front = "/Admin/User/UserFrontPermissions.aspx?Id=1&IdType=1";
            string page = m_Site.Send(front, m_Admin).Body;
            PostOn(page, front, NodeRowField(page, 1, "ChkNodeSkim"), "on", "BtnSubmit", "保存设置");
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_RoleNodePermissions WHERE RoleID = 1 AND IdType = 1 AND NodeID = 1 AND OperateCode = @Value", "浏览栏目"));
            Assert.Equal(0, m_Site.Scalar("SELECT COUNT(*) FROM PE_RoleNodePermissions WHERE RoleID = 1 AND IdType = 1 AND NodeID = 1 AND OperateCode = @Value", "栏目预览"));
            page = m_Site.Send(front, m_Admin).Body;
            Assert.Contains("checked=\"checked\"", Regex.Match(page, "<input[^>]*" + Regex.Escape(NodeRowField(page, 2, "ChkNodePreview")) + "[^>]*>").Value);
        }

        [Fact]
        public void TheRightsOverviewListsAnAdministratorsMenus_ASuperAdministratorHasAll()
        {
            Assert.Contains("超级管理员拥有所有权限", m_Site.Send("/Admin/User/ShowPayPassword.aspx?AdminName=admin", m_Admin).Body);
            string editor = m_Site.Send("/Admin/User/ShowPayPassword.aspx?AdminName=editor", m_Admin).Body;
            Assert.Contains("_links_PointLog", editor);
            Assert.DoesNotContain("超级管理员拥有所有权限", editor);
        }

        /// <summary>
        /// The site with member carol (password secret) in group 2, node 1 open to members only, and the administrator
        /// editor of role 2, which may manage the members' logs.
        /// </summary>
        public sealed class Site : SiteFixture
        {
            public Site()
            {
                Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, UserPassword, LastPassword, IsInheritGroupRole) VALUES (2, 2, 'carol', '5ebe2294ecd0e0f08eab7690d2a6ee69', 'pw', 1)");
                Execute("INSERT INTO PE_Admin (AdminID, AdminName, AdminPassword, UserName) VALUES (3, 'editor', 'x', 'editor')");
                Execute("INSERT INTO PE_RoleMembers (RoleID, AdminID) VALUES (2, 3)");
                Execute("INSERT INTO PE_RolePermissions (RoleID, OperateCode) VALUES (2, 'MemberManageOperateCode')");
                Execute("UPDATE PE_Nodes SET PurviewType = 2 WHERE NodeID = 1");
            }
        }
    }
}
