using System;
using System.Net;
using System.Text.RegularExpressions;
using DradeZo.Foundation.Utilities;
using Xunit;

namespace DradeZo.UserManage.Tests
{
    /// <summary>
    /// The module's jobs through its host: a visitor's registration, sign-in, passwords and sign-out; the back office's
    /// members, groups, types, site members and settings; the API. Each test uses members of its own.
    /// </summary>
    public class UserManageTests : IClassFixture<UserManageHost>
    {
        const string Password = "Passw0rd!x";
        readonly UserManageHost m_Host;

        public UserManageTests(UserManageHost host)
        {
            m_Host = host;
        }

        [Fact]
        public void AVisitorRegistersWithTheCodeMailedToTheAddress_AWrongCodeIsRefused()
        {
            Browser wrong = m_Host.Visitor();
            string token = Browser.Token(wrong.Get("/User/Register").Body);
            Assert.Contains("\"IsSuccess\":true", wrong.Post("/User/AjaxGetRegisterEmailMessageValidateCode", "__RequestVerificationToken", token, "emailAddress", "anna@example.com").Body);
            string code = m_Host.MailedCode("anna@example.com");
            Assert.Contains("邮箱验证码验证失败", Register(wrong, token, "anna01", "anna@example.com", "13900000001", code == "000000" ? "111111" : "000000").Body);

            Browser visitor = m_Host.Visitor();
            token = Browser.Token(visitor.Get("/User/Register").Body);
            Assert.Contains("\"Item1\":true", Register(visitor, token, "anna01", "anna@example.com", "13900000001", code).Body);
            Assert.Contains("会员中心", visitor.Get("/User").Body);
        }

        [Fact]
        public void ARegistrationWhoseConfirmationDiffersIsRefused()
        {
            Browser visitor = m_Host.Visitor();
            string token = Browser.Token(visitor.Get("/User/Register").Body);
            visitor.Post("/User/AjaxGetRegisterEmailMessageValidateCode", "__RequestVerificationToken", token, "emailAddress", "rita@example.com");
            Response refused = visitor.Post("/User/AjaxRegister", "__RequestVerificationToken", token, "UserName", "rita01", "NickName", "rita01", "Email", "rita@example.com",
                "EmailMessageValidateCode", m_Host.MailedCode("rita@example.com"), "PhoneNumber", "13900000020", "Password", Password, "ConfirmPassword", "Other!pass1");
            Assert.Contains("注册信息填写不完整", refused.Body);
        }

        [Fact]
        public void AWrongPasswordIsRefusedWithTheModulesMessage_TheRightOneSignsIn()
        {
            CreateMember("bert01", "bert@example.com", "13900000002");
            Response refused = SignIn(m_Host.Visitor(), "bert01", "Wr0ng!pass");
            Assert.Contains("用户登录名称或用户密码不正确，请重新输入。", Browser.Text(refused.Body));
            Browser member = m_Host.Visitor();
            Assert.Equal("/User", SignIn(member, "bert01", Password).Location);
            Assert.Contains("会员中心", member.Get("/User").Body);
        }

        [Fact]
        public void AMemberChangesThePassword_AWeakOrUnchangedOneIsRefused()
        {
            CreateMember("carl01", "carl@example.com", "13900000003");
            Browser member = m_Host.Visitor();
            SignIn(member, "carl01", Password);
            Assert.Contains("密码强度不够", Browser.Text(member.Submit("/User/ChangePassword", "/User/ChangePassword", "Password", Password, "NewPassword", "abcdefgh", "ConfirmNewPassword", "abcdefgh").Body));
            Assert.Contains("新密码不能与原密码一致", Browser.Text(member.Submit("/User/ChangePassword", "/User/ChangePassword", "Password", Password, "NewPassword", Password, "ConfirmNewPassword", Password).Body));
            member.Submit("/User/ChangePassword", "/User/ChangePassword", "Password", Password, "NewPassword", "N3w!passw", "ConfirmNewPassword", "N3w!passw");
            Assert.Equal("/User", SignIn(m_Host.Visitor(), "carl01", "N3w!passw").Location);
            Assert.NotEqual("/User", SignIn(m_Host.Visitor(), "carl01", Password).Location);
        }

        [Fact]
        public void AForgottenPasswordIsResetWithTheMailedCode()
        {
            CreateMember("dora01", "dora@example.com", "13900000004");
            Browser visitor = m_Host.Visitor();
            string token = Browser.Token(visitor.Get("/User/ForgotPassword").Body);
            visitor.Post("/User/AjaxGetEmailMessageValidateCode", "__RequestVerificationToken", token, "emailAddress", "dora@example.com");
            string reset = visitor.Post("/User/ForgotPassword", "__RequestVerificationToken", token, "ContactAddressType", "EmailAddress",
                "EmailAddress", "dora@example.com", "EmailValidateCode", m_Host.MailedCode("dora@example.com")).Body;
            string id = Regex.Match(reset, "name=\"Id\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;
            string key = System.Net.WebUtility.HtmlDecode(Regex.Match(reset, "name=\"Key\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value);
            visitor.Post("/User/ResetPassword", "__RequestVerificationToken", Browser.Token(reset), "Id", id, "Key", key, "Password", "R3set!pass", "ConfirmPassword", "R3set!pass");
            Assert.Equal("/User", SignIn(m_Host.Visitor(), "dora01", "R3set!pass").Location);
        }

        [Fact]
        public void AMemberWhoSignsOutIsAskedToSignInAgain()
        {
            CreateMember("emil01", "emil@example.com", "13900000005");
            Browser member = m_Host.Visitor();
            SignIn(member, "emil01", Password);
            string centre = member.Get("/User").Body;
            member.Post("/User/LogOff", "__RequestVerificationToken", Browser.Token(centre));
            Assert.Contains("/User/Login", member.Get("/User").Location);
        }

        [Fact]
        public void TheBackOfficeAsksForTheAdministrator_AWrongPasswordIsRefused()
        {
            Browser visitor = m_Host.Visitor();
            Assert.Contains("/Admin/Login", visitor.Get("/Admin/UserManage/User/Manage").Location);
            string token = Browser.Token(visitor.Get("/Admin/Login").Body);
            Assert.NotEqual(302, visitor.Post("/Admin/Login", "__RequestVerificationToken", token, "administratorName", "admin", "password", "wrong").Status);
            Assert.Contains("/Admin/Login", visitor.Get("/Admin/UserManage/User/Manage").Location);
        }

        [Fact]
        public void AnAdministratorSearchesAddsEditsLocksAndDeletesMembers()
        {
            Browser admin = m_Host.Administrator();
            int id = CreateMember("fred01", "fred@example.com", "13900000006", admin);
            string found = List(admin, "User", "Where.Rules[0].Field", "UserName", "Where.Rules[0].Operator", "Contains", "Where.Rules[0].Data", "fred");
            Assert.Contains("\"TotalItemCount\":1", found);
            Assert.Contains("\"UserName\":\"fred01\"", found);

            // The edit form holds no password hash, and one posted with it leaves the password as it was (signed in with below)
            Assert.DoesNotMatch("name=\"PasswordHash\"[^>]*value=\"[^\"]|value=\"[^\"]+\"[^>]*name=\"PasswordHash\"", admin.Get("/Admin/UserManage/User/Modify/" + id).Body);
            admin.Submit("/Admin/UserManage/User/Modify/" + id, "/ModifyUser", "NickName", "弗雷德", "PasswordHash", "forged");
            Assert.Contains("\"NickName\":\"弗雷德\"", List(admin, "User", "Where.Rules[0].Field", "UserName", "Where.Rules[0].Operator", "Contains", "Where.Rules[0].Data", "fred"));

            Action("User", "Lock", admin, "id", id.ToString());
            Assert.Contains("账号已被锁定", Browser.Text(SignIn(m_Host.Visitor(), "fred01", Password).Body));
            Action("User", "UnLock", admin, "id", id.ToString());
            Assert.Equal("/User", SignIn(m_Host.Visitor(), "fred01", Password).Location);

            Action("User", "Delete", admin, "id", id.ToString());
            Assert.Contains("\"TotalItemCount\":0", List(admin, "User", "Where.Rules[0].Field", "UserName", "Where.Rules[0].Operator", "Contains", "Where.Rules[0].Data", "fred"));
        }

        [Fact]
        public void AnAdministratorAddsTwoMembersWithoutAPhone()
        {
            Browser admin = m_Host.Administrator();
            CreateMember("rita01", "rita@example.com", "", admin);
            Assert.True(CreateMember("sven01", "sven@example.com", "", admin) > 0);
        }

        [Fact]
        public void AMemberLockedByWrongPasswordsReadsTheTemporaryLockText_TheAdministratorUnlocksIt()
        {
            int id = CreateMember("jana01", "jana@example.com", "13900000011");
            for (int i = 0; i < 5; i++)
            {
                SignIn(m_Host.Visitor(), "jana01", "Wr0ng!pass");
            }
            Assert.Contains("账号已被临时锁定", Browser.Text(SignIn(m_Host.Visitor(), "jana01", Password).Body));
            Action("User", "UnLock", m_Host.Administrator(), "id", id.ToString());
            Assert.Equal("/User", SignIn(m_Host.Visitor(), "jana01", Password).Location);
        }

        [Fact]
        public void AnAdministratorAddsALockedMemberAndSetsItNormal_ButNotTheTemporaryLock()
        {
            Browser admin = m_Host.Administrator();
            int id = CreateMember("kurt01", "kurt@example.com", "13900000012", admin, "Locked");
            Assert.Contains("账号已被锁定，请联系网站管理员", Browser.Text(SignIn(m_Host.Visitor(), "kurt01", Password).Body));
            Assert.Contains("管理员无法操作临时锁定状态", Browser.Text(admin.Submit("/Admin/UserManage/User/Modify/" + id, "/ModifyUser", "Status", "TemporaryLocked").Body));
            admin.Submit("/Admin/UserManage/User/Modify/" + id, "/ModifyUser", "Status", "Normal");
            Assert.Equal("/User", SignIn(m_Host.Visitor(), "kurt01", Password).Location);
        }

        [Fact]
        public void ATakenNameAtRegistrationOrAWrongOldPasswordLocksNeitherSignInNorThePasswordChange()
        {
            CreateMember("lena01", "lena@example.com", "13900000013");
            Browser visitor = m_Host.Visitor();
            string token = Browser.Token(visitor.Get("/User/Register").Body);
            Assert.Contains("该用户名已存在", Register(visitor, token, "lena01", "lena2@example.com", "13900000014", "000000").Body);
            Assert.Equal("/User", SignIn(visitor, "lena01", Password).Location);
            Assert.Contains("原密码输入错误", Browser.Text(visitor.Submit("/User/ChangePassword", "/User/ChangePassword", "Password", "Wr0ng!pass", "NewPassword", "N3w!passw", "ConfirmNewPassword", "N3w!passw").Body));
            visitor.Submit("/User/ChangePassword", "/User/ChangePassword", "Password", Password, "NewPassword", "N3w!passw", "ConfirmNewPassword", "N3w!passw");
            Assert.Equal("/User", SignIn(m_Host.Visitor(), "lena01", "N3w!passw").Location);
        }

        [Fact]
        public void AMemberSignsInWithTheTextedCode_AWrongCodeIsRefused()
        {
            CreateMember("mona01", "mona@example.com", "13900000015");
            Browser member = m_Host.Visitor();
            string token = Browser.Token(member.Get("/User/Login").Body);
            Assert.Contains("\"IsSuccess\":true", member.Post("/User/AjaxGetLoginPhoneMessageValidateCode", "__RequestVerificationToken", token, "phoneNumber", "13900000015").Body);
            string code = m_Host.TextedCode("13900000015");
            Response wrong = member.Post("/User/PhoneLogin", "__RequestVerificationToken", token, "PhoneNumber", "13900000015", "PhoneMessageValidateCode", code == "000000" ? "111111" : "000000");
            Assert.Contains("输入的短信验证码不正确", Browser.Text(wrong.Body));
            Assert.Equal("/User", member.Post("/User/PhoneLogin", "__RequestVerificationToken", token, "PhoneNumber", "13900000015", "PhoneMessageValidateCode", code).Location);
        }

        [Fact]
        public void TheIdentityCheckTakesThePasswordEncryptedWithThePagesKey_AWrongOneIsRefused()
        {
            CreateMember("nils01", "nils@example.com", "13900000016");
            Browser member = m_Host.Visitor();
            SignIn(member, "nils01", Password);
            string page = member.Get("/User/ShowAuthentication?nextAction=ModifyPhoneNumber").Body;
            string key = WebUtility.HtmlDecode(Regex.Match(page, "data-key=\"([^\"]*)\"").Groups[1].Value);
            string name = Regex.Match(page, "data-password=\"([^\"]*)\"").Groups[1].Value;
            Func<string, Response> check = password => member.Post("/User/AjaxShowAuthentication", "__RequestVerificationToken", Browser.Token(page),
                "NextAction", "ModifyPhoneNumber", "CodeType", "password", name, RsaHelper.RSAEncrypt(key, password));
            Assert.Contains("原密码不正确", check("Wr0ng!pass").Body);
            Assert.Contains("\"status\":true", check(Password).Body);
        }

        [Fact]
        public void TheExportHoldsTheListsColumnsAndNoPasswordColumns()
        {
            Browser admin = m_Host.Administrator();
            CreateMember("otto01", "otto@example.com", "13900000017", admin);
            string export = admin.Get("/Admin/UserManage/User/ExportExcel").Body;
            Assert.Contains("登录次数", export);
            Assert.Contains("otto01", export);
            Assert.DoesNotContain("PasswordHash", export);
            Assert.DoesNotContain("SecurityStamp", export);
        }

        [Fact]
        public void TheMailedRandomPasswordSignsTheMemberIn()
        {
            Browser admin = m_Host.Administrator();
            int id = CreateMember("paul01", "paul@example.com", "13900000019", admin);
            string link = Regex.Match(Action("User", "AssignRandomPasswords", admin, "id", id.ToString()), "href=\"https?://[^/]*([^\"]*RandomPasswordConfirm[^\"]*)\"").Groups[1].Value;
            Assert.Contains("邮件发送成功", admin.Submit(WebUtility.HtmlDecode(link), "/SendPassword").Body);
            string mailed = m_Host.LatestMail("paul@example.com").Split('：')[1].Trim();
            Assert.Equal("/User", SignIn(m_Host.Visitor(), "paul01", mailed).Location);
        }

        [Fact]
        public void MergingSiteGroupsOpens_AndTheApiAnswersAVisitorWithoutAKeyWithItsJson401()
        {
            Assert.Contains("合并到", m_Host.Administrator().Get("/Admin/UserManage/SiteUserGroup/MergeUserGroup?ids=1").Body);
            Response api = m_Host.Visitor().Post("/api/UserManage/PhoneNumberLogin", "PhoneNumber", "13900000018");
            Assert.Equal(401, api.Status);
            Assert.Contains("\"msg\":\"未登录\"", api.Body);
        }

        [Fact]
        public void MergingSiteGroupsKeepsTheTargetGroupWhenItIsAmongTheMergedOnes()
        {
            Browser admin = m_Host.Administrator();
            admin.Submit("/Admin/UserManage/UserGroup/Create", "/Create", "UserGroupName", "并入组", "SiteId", "1");
            admin.Submit("/Admin/UserManage/UserGroup/Create", "/Create", "UserGroupName", "目标组", "SiteId", "1");
            string groups = List(admin, "UserGroup");
            string merged = Regex.Match(groups, "\"UserGroupId\":(\\d+),\"UserGroupName\":\"并入组\"").Groups[1].Value;
            string target = Regex.Match(groups, "\"UserGroupId\":(\\d+),\"UserGroupName\":\"目标组\"").Groups[1].Value;
            Action("SiteUserGroup", "MergeUserGroup", admin, "userGroupId", target, "ids", merged, "ids", target);
            groups = List(admin, "UserGroup");
            Assert.DoesNotContain("并入组", groups);
            Assert.Contains("目标组", groups);
        }

        [Fact]
        public void AnAdministratorManagesGroupsAndTypes()
        {
            Browser admin = m_Host.Administrator();
            int member = CreateMember("olga01", "olga@example.com", "13900000021", admin);
            admin.Submit("/Admin/UserManage/UserGroup/Create", "/Create", "UserGroupName", "团体组", "SiteId", "1", "Description", "旧");
            Assert.Matches("\"UserGroupName\":\"团体组\",\"SiteId\":1,\"Users\":\\[\\]", List(admin, "UserGroup"));
            int group = int.Parse(Regex.Match(List(admin, "UserGroup"), "\"UserGroupId\":(\\d+),\"UserGroupName\":\"团体组\"").Groups[1].Value);
            admin.Submit("/Admin/UserManage/UserGroup/Modify/" + group, "/Modify", "Description", "新", "Users.Index", "0", "Users[0].Id", member.ToString());
            Assert.Matches("\"UserGroupName\":\"团体组\",\"SiteId\":1,\"Users\":\\[\\{\"NickName\":\"olga01\"[^]]*\\],\"Description\":\"新\"", List(admin, "UserGroup"));
            Action("UserGroup", "Delete", admin, "id", group.ToString());
            Assert.DoesNotContain("团体组", List(admin, "UserGroup"));

            admin.Submit("/Admin/UserManage/UserType/Create", "/Create", "UserTypeName", "教师");
            int type = int.Parse(Regex.Match(List(admin, "UserType"), "\"UserTypeId\":(\\d+),\"UserTypeName\":\"教师\"").Groups[1].Value);
            admin.Submit("/Admin/UserManage/UserType/Modify/" + type, "/Modify", "UserTypeName", "讲师");
            Assert.Contains("\"UserTypeName\":\"讲师\"", List(admin, "UserType"));
            Action("UserType", "Delete", admin, "id", type.ToString());
            Assert.DoesNotContain("讲师", List(admin, "UserType"));
        }

        [Fact]
        public void ASiteAdministratorAddsLocksAndRemovesTheSitesMembers()
        {
            Browser admin = m_Host.Administrator();
            admin.Submit("/Admin/UserManage/SiteUser/Create", "/SiteCreateUser", "UserName", "gert01", "NickName", "gert01", "Password", Password, "ConfirmPassword", Password,
                "Email", "gert@example.com", "PhoneNumber", "13900000007");
            int id = int.Parse(Regex.Match(List(admin, "SiteUser"), "\"Id\":(\\d+),\"UserName\":\"gert01\"").Groups[1].Value);

            Action("SiteUser", "Lock", admin, "id", id.ToString());
            Assert.Contains("在本站点已经被管理员锁定", Browser.Text(SignIn(m_Host.Visitor(), "gert01", Password).Body));
            Action("SiteUser", "UnLock", admin, "id", id.ToString());
            Assert.Equal("/User", SignIn(m_Host.Visitor(), "gert01", Password).Location);

            Action("SiteUser", "Delete", admin, "id", id.ToString());
            Assert.DoesNotContain("\"UserName\":\"gert01\"", List(admin, "SiteUser"));
            Assert.Contains("\"UserName\":\"gert01\"", List(admin, "User"));
        }

        [Fact]
        public void TheModulesSettingsAreSavedAndApplied_ForbiddenNamesAndTheSitesDefaultGroup()
        {
            Browser admin = m_Host.Administrator();
            Assert.Contains("保存会员配置成功", Browser.Text(admin.Submit("/Admin/UserManage/UserManageConfig/Config", "/Config",
                "ForbidUserName", "root", "LoginWay", "PasswordLogin|PhonePasswordLogin").Body));
            string settings = admin.Get("/Admin/UserManage/UserManageConfig/Config").Body;
            Assert.Contains("value=\"PasswordLogin\" checked", settings);
            Assert.Contains("value=\"PhonePasswordLogin\" checked", settings);

            admin.Submit("/Admin/UserManage/UserGroup/Create", "/Create", "UserGroupName", "新会员", "SiteId", "1");
            string group = Regex.Match(List(admin, "UserGroup"), "\"UserGroupId\":(\\d+),\"UserGroupName\":\"新会员\"").Groups[1].Value;
            admin.Submit("/Admin/UserManage/SiteUserConfig/SiteUserConfig", "/Modify", "DefaultUserGroupId", group);

            Browser visitor = m_Host.Visitor();
            string token = Browser.Token(visitor.Get("/User/Register").Body);
            visitor.Post("/User/AjaxGetRegisterEmailMessageValidateCode", "__RequestVerificationToken", token, "emailAddress", "root@example.com");
            Assert.Contains("该会员用户名禁止注册", Register(visitor, token, "root12", "root@example.com", "13900000008", m_Host.MailedCode("root@example.com")).Body);

            visitor = m_Host.Visitor();
            token = Browser.Token(visitor.Get("/User/Register").Body);
            visitor.Post("/User/AjaxGetRegisterEmailMessageValidateCode", "__RequestVerificationToken", token, "emailAddress", "hugo@example.com");
            Assert.Contains("\"Item1\":true", Register(visitor, token, "hugo01", "hugo@example.com", "13900000009", m_Host.MailedCode("hugo@example.com")).Body);
            Assert.Matches("\"UserGroupName\":\"新会员\",\"SiteId\":1,\"Users\":\\[\\{\"NickName\":\"nhugo01\"", List(admin, "UserGroup"));
        }

        [Fact]
        public void TheApiReturnsAUserById()
        {
            int id = CreateMember("ilse01", "ilse@example.com", "13900000010");
            Response user = m_Host.Visitor().Get("/api/UserManage/GetUserById?userId=" + id);
            Assert.Equal("{\"UserId\":" + id + ",\"UserName\":\"ilse01\"}", user.Body);
        }

        Response Register(Browser visitor, string token, string userName, string email, string phone, string code)
        {
            return visitor.Post("/User/AjaxRegister", "__RequestVerificationToken", token, "UserName", userName, "NickName", "n" + userName, "Email", email,
                "EmailMessageValidateCode", code, "PhoneNumber", phone, "Password", Password, "ConfirmPassword", Password);
        }

        static Response SignIn(Browser visitor, string userName, string password)
        {
            string token = Browser.Token(visitor.Get("/User/Login").Body);
            return visitor.Post("/User/Login", "__RequestVerificationToken", token, "LoginWayType", "PasswordLogin", "UserName", userName, "Password", password);
        }

        /// <summary>A member of the default site, added in the back office; its id.</summary>
        int CreateMember(string userName, string email, string phone, Browser admin = null, string status = "Normal")
        {
            admin = admin ?? m_Host.Administrator();
            admin.Submit("/Admin/UserManage/User/Create", "/CreateUser", "UserName", userName, "NickName", userName, "Password", Password, "ConfirmPassword", Password,
                "Email", email, "PhoneNumber", phone, "Sites.Index", "0", "Status", status);
            string list = List(admin, "User", "Where.Rules[0].Field", "UserName", "Where.Rules[0].Operator", "Equal", "Where.Rules[0].Data", userName);
            return int.Parse(Regex.Match(list, "\"Id\":(\\d+),\"UserName\":\"" + userName + "\"").Groups[1].Value);
        }

        /// <summary>A back-office list (GetList) as JSON.</summary>
        static string List(Browser admin, string controller, params string[] search)
        {
            string token = Browser.Token(admin.Get("/Admin/UserManage/" + controller + "/Manage").Body);
            var fields = new string[search.Length + 4];
            fields[0] = "__RequestVerificationToken";
            fields[1] = token;
            fields[2] = "PageSize";
            fields[3] = "100";
            search.CopyTo(fields, 4);
            return admin.Post("/Admin/UserManage/" + controller + "/GetList", fields).Body;
        }

        static string Action(string controller, string action, Browser admin, params string[] fields)
        {
            string token = Browser.Token(admin.Get("/Admin/UserManage/" + controller + "/Manage").Body);
            var all = new string[fields.Length + 2];
            all[0] = "__RequestVerificationToken";
            all[1] = token;
            fields.CopyTo(all, 2);
            return admin.Post("/Admin/UserManage/" + controller + "/" + action, all).Body;
        }
    }
}
