/*
 * Seeds role, group and member permission rows by raw SQL once per process, then checks what the
 * role, user and permission BLL classes read back from them. Role 7 holds node 12 for
 * ProductAndShop, while role 8 holds -1, which the tests treat as a grant on all nodes. Group 5
 * and member 61 carry serialized UserPurviewInfo settings. Member 60 inherits group 5, and member
 * 62 points at group 6, which has no row.
 */
using System.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.UserManage;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// The permission data of roles, member groups and members, through the BLL into the stand-in's database.
    /// The checks of the signed-in administrator are tried by the site (PageBaseTests).
    /// </summary>
    [Collection(SqlServerCollection.Name)]
    public class AccessTests
    {
        /// <summary>
        /// Static because xUnit builds a new instance for each test, and the rows would otherwise
        /// be inserted again.
        /// </summary>
        static bool s_Seeded;

        public AccessTests()
        {
            if (s_Seeded)
            {
                return;
            }
            // Set before the inserts, so a failing insert is not retried by the next test.
            s_Seeded = true;
            Execute("INSERT INTO PE_RoleMembers (RoleID, AdminID) VALUES (8, 50)");
            Execute("INSERT INTO PE_RoleMembers (RoleID, AdminID) VALUES (7, 50)");
            Execute("INSERT INTO PE_RoleNodePermissions (RoleID, IdType, NodeID, OperateCode) VALUES (7, 2, 12, 'ProductAndShop')");
            Execute("INSERT INTO PE_RoleNodePermissions (RoleID, IdType, NodeID, OperateCode) VALUES (8, 2, -1, 'ProductAndShop')");
            // This IdType 1 row for id 7 is what UserPermissions.GetRoleNodeId(7, ProductAndShop,
            // 1) returns, while the role queries only see the IdType 2 rows.
            Execute("INSERT INTO PE_RoleNodePermissions (RoleID, IdType, NodeID, OperateCode) VALUES (7, 1, 30, 'ProductAndShop')");
            // A row under another operate code, which must stay out of the ProductAndShop lists.
            Execute("INSERT INTO PE_RoleNodePermissions (RoleID, IdType, NodeID, OperateCode) VALUES (7, 2, 31, 'ShopMpNodeShow')");
            var serialize = new Serialize<UserPurviewInfo>();
            // Group 5 grants ManageProduct by its number and InfoAdd by StringHelper.MD5 of the
            // name, each followed by a comma; CheckPurview is expected to match both forms.
            Execute("INSERT INTO PE_UserGroups (GroupID, GroupName, GroupSetting) VALUES (5, 'G', @Setting)",
                serialize.SerializeField(new UserPurviewInfo { AllCheckCode = (int)CheckCode.ManageProduct + "," + StringHelper.MD5("InfoAdd") + "," }));
            Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, IsInheritGroupRole) VALUES (60, 5, 'inheritor', 1)");
            Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, IsInheritGroupRole, UserSetting) VALUES (61, 5, 'own', 0, @Setting)",
                serialize.SerializeField(new UserPurviewInfo { AllCheckCode = (int)CheckCode.MyShopManage + "," }));
            // Group 6 has no row, so this member's purview comes back as the null object.
            Execute("INSERT INTO PE_Users (UserID, GroupID, UserName, IsInheritGroupRole) VALUES (62, 6, 'nogroup', 1)");
        }

        static void Execute(string sql, string setting = null)
        {
            // Every insert passes a @Setting parameter, null for the rows that do not use it.
            Assert.True(DBHelper.ExecuteSql(sql, new Parameters("@Setting", DbType.String, setting)));
        }

        [Fact]
        public void RolesGrantTheirNodes_ANodeIsGrantedWithItsParentOrByAGrantOnAll()
        {
            // Rows inserted as 8 then 7 come back as "7,8", so the ids are sorted; an
            // administrator without roles gets "0".
            Assert.Equal("7,8", RoleMembers.GetRoleIdListByAdminId(50));
            Assert.Equal("0", RoleMembers.GetRoleIdListByAdminId(1));
            string nodeIds = RolePermissions.GetRoleNodeId("7", OperateCode.ProductAndShop);
            Assert.Equal("12", nodeIds);
            Assert.Equal(string.Empty, RolePermissions.GetRoleNodeId(string.Empty, OperateCode.ProductAndShop));
            // Node 12 is granted directly, and node 40 passes through its parent 12. Node 41 under
            // 13 fails with "12" alone but passes once role 8's -1 grant is part of allNodes.
            Assert.True(RolePermissions.AccessCheckNodeParentPermission(OperateCode.ProductAndShop, new NodeInfo { NodeId = 12, ParentPath = "0" }, nodeIds));
            Assert.True(RolePermissions.AccessCheckNodeParentPermission(OperateCode.ProductAndShop, new NodeInfo { NodeId = 40, ParentId = 12, ParentPath = "0,12" }, nodeIds));
            Assert.False(RolePermissions.AccessCheckNodeParentPermission(OperateCode.ProductAndShop, new NodeInfo { NodeId = 41, ParentId = 13, ParentPath = "0,13" }, nodeIds));
            string allNodes = RolePermissions.GetRoleNodeId("7,8", OperateCode.ProductAndShop);
            Assert.True(RolePermissions.AccessCheckNodeParentPermission(OperateCode.ProductAndShop, new NodeInfo { NodeId = 41, ParentId = 13, ParentPath = "0,13" }, allNodes));
            // AccessCheckNodePermission takes no role list, and it comes out false for node 12
            // here.
            Assert.False(RolePermissions.AccessCheckNodePermission(OperateCode.ProductAndShop, 12));
        }

        [Fact]
        public void MembersHaveTheirGroupsPurviewWhileTheyInheritIt_ElseTheirOwn()
        {
            UserPurviewInfo inherited = Users.GetUsersByUserName("inheritor").UserPurview;
            Assert.True(UserPermissions.CheckPurview(CheckCode.ManageProduct, inherited));
            Assert.True(UserPermissions.CheckPurview("InfoAdd", inherited));
            Assert.False(UserPermissions.CheckPurview(CheckCode.MyShopManage, inherited));
            // The code "None" passes without any grant.
            Assert.True(UserPermissions.CheckPurview("None", inherited));
            UserPurviewInfo own = Users.GetUsersByUserName("own").UserPurview;
            Assert.True(UserPermissions.CheckPurview(CheckCode.MyShopManage, own));
            Assert.False(UserPermissions.CheckPurview(CheckCode.ManageProduct, own));
            UserPurviewInfo none = Users.GetUsersByUserName("nogroup").UserPurview;
            // With no group row the purview is the null object, which grants nothing.
            Assert.True(none.IsNull);
            Assert.False(UserPermissions.CheckPurview(CheckCode.ManageProduct, none));
            Assert.True(Users.GetUsersByUserName("nobody").IsNull);
        }

        [Fact]
        public void NodePermissionsOfAGroupAndOfAMemberAreKeptApart()
        {
            // "3,,4" has an empty entry that is dropped, so reading back gives "3,4".
            Assert.True(UserPermissions.AddNodePermissions(5, OperateCode.浏览栏目, "3,,4", 1));
            Assert.True(UserPermissions.AddNodePermissions(5, OperateCode.浏览栏目, "9", 0));
            Assert.True(UserPermissions.AddNodePermissions(5, OperateCode.栏目预览, "3", 1));
            Assert.Equal("3,4", UserPermissions.GetRoleNodeId(5, OperateCode.浏览栏目, 1));
            Assert.Equal("9", UserPermissions.GetRoleNodeId(5, OperateCode.浏览栏目, 0));
            // Id 7 with type 1 returns only the seeded node 30, not role 7's type 2 rows.
            Assert.Equal("30", UserPermissions.GetRoleNodeId(7, OperateCode.ProductAndShop, 1));
            // Deleting type 1 for one operate code leaves id 5's type 0 rows and its other operate
            // codes in place.
            Assert.True(UserPermissions.DeleteNodePermissions(5, OperateCode.浏览栏目, 1));
            Assert.Equal(string.Empty, UserPermissions.GetRoleNodeId(5, OperateCode.浏览栏目, 1));
            Assert.Equal("9", UserPermissions.GetRoleNodeId(5, OperateCode.浏览栏目, 0));
            Assert.Equal("3", UserPermissions.GetRoleNodeId(5, OperateCode.栏目预览, 1));
        }
    }
}
