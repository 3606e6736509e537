/*
 * Serves site-group requests for one site by turning transfer models into the site's own user,
 * administrator and role records and back, and by reading or changing site configuration and
 * statistics. Most methods validate input and then delegate to the UserManage business classes.
 * Adding and updating report failure through a bool plus a ref message, not through exceptions.
 * Statistics come from the shared static data-access object, either as a summary DataSet or as
 * count queries chosen by a caller-supplied XML template. User registration can also push the
 * account to up to two external integration APIs before the local insert.
 */
namespace DradeZo.SiteFactory.Bll.SiteGroup
{
    using DradeZo.Api;
    using DradeZo.Framework.Common;
    using DradeZo.Framework.Components;
    using DradeZo.Framework.Components.Enumerations;
    using DradeZo.Framework.Database;
    using DradeZo.SiteFactory.Bll.UserManage;
    using DradeZo.SiteFactory.Enumerations;
    using DradeZo.SiteFactory.IDal.SiteGroup;
    using DradeZo.SiteFactory.Model.Crm;
    using DradeZo.SiteFactory.Model.UserManage;
    using DradeZo.SiteGroup.WebService.TransferModel;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text.RegularExpressions;
    using System.Xml;

    public class SiteGroupServices : ISiteGroupServices
    {
        /// <summary>
        /// Created once per type from the data-access factory and shared by every instance; only
        /// GetCount and GetSummaryStatInfo use it.
        /// </summary>
        private static readonly ISiteGroup dal = DradeZo.SiteFactory.DalFactory.DataAccess.GetSiteGroup();

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure. The front-end user named by
        /// UserName must exist, AdminName must be unused, and that user must not already back
        /// another administrator. The hash is then computed from the plain AdminPassword before
        /// saving.
        /// </summary>
        public bool AddAdmin(AdministratorTM AdminInfo, bool Purview, string BelongToRole, ref string ErrMess)
        {
            SiteFactory.Model.UserManage.UserInfo usersByUserName = SiteFactory.Bll.UserManage.Users.GetUsersByUserName(AdminInfo.UserName);
            if (usersByUserName.IsNull)
            {
                ErrMess = "此前台用户名不存在！";
                return false;
            }
            if (SiteFactory.Bll.UserManage.Administrators.IsExist(AdminInfo.AdminName))
            {
                ErrMess = "已经存在同样的管理员名！";
                return false;
            }
            if (!SiteFactory.Bll.UserManage.Administrators.GetAdministratorByUserName(usersByUserName.UserName).IsNull)
            {
                ErrMess = "此前台用户已经被添加为管理员了！";
                return false;
            }
            SiteFactory.Model.UserManage.AdministratorInfo adminInfo = new SiteFactory.Model.UserManage.AdministratorInfo();
            adminInfo.AdminName = AdminInfo.AdminName;
            adminInfo.UserName = AdminInfo.UserName;
            adminInfo.IsLock = AdminInfo.IsLock;
            adminInfo.EnableModifyPassword = AdminInfo.EnableModifyPassword;
            adminInfo.AdminPassword = AdminInfo.AdminPassword;
            adminInfo.Hash = SiteFactory.Bll.UserManage.Administrators.GetAuthenticatePassHash(adminInfo.AdminPassword);
            adminInfo.EnableMultiLogOn = AdminInfo.EnableMultiLogOn;
            // The method returns true once Add succeeds, and the role assignment that follows does
            // not change that. With Purview set, the role list sent is the literal "0" instead of
            // BelongToRole, and the id used is whatever AdminId the object holds after Add.
            if (SiteFactory.Bll.UserManage.Administrators.Add(adminInfo))
            {
                if (Purview)
                {
                    SiteFactory.Bll.UserManage.RoleMembers.AddMemberToRoles(adminInfo.AdminId, "0");
                }
                else
                {
                    SiteFactory.Bll.UserManage.RoleMembers.AddMemberToRoles(adminInfo.AdminId, BelongToRole);
                }
                return true;
            }
            ErrMess = "添加管理员失败！";
            return false;
        }

        /// <summary>
        /// Registers a front-end user in four stages: local validation, building the user and
        /// contact records, optional registration with up to two external systems, then the local
        /// insert. Any stage can stop with false and a message in Errmes, and nothing is written
        /// locally until every enabled external registration has succeeded.
        /// </summary>
        public bool AddUser(string username, string password, string email, ref string Errmes)
        {
            UserConfig userConfig = DradeZo.Framework.Components.SiteConfig.UserConfig;
            // The name goes through UserNamefilter before the existence check, and the same
            // filtered form is stored later, so the check and the insert agree on one spelling.
            if (SiteFactory.Bll.UserManage.Users.Exists(SiteFactory.Bll.UserManage.Users.UserNamefilter(username)))
            {
                Errmes = "用户名已经存在!";
                return false;
            }
            if (!Regex.IsMatch(email, @"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*"))
            {
                Errmes = "请输入正确的Email";
                return false;
            }
            // Duplicate emails are allowed when the configuration enables several registrations
            // per email; otherwise an existing user with this email rejects the request.
            if (!userConfig.EnableMultiRegPerEmail && !SiteFactory.Bll.UserManage.Users.GetUsersByEmail(email).IsNull)
            {
                Errmes = "Email已被他人注册，请输入不同的Email！";
                return false;
            }
            SiteFactory.Model.UserManage.UserInfo userinfo = new SiteFactory.Model.UserManage.UserInfo();
            userinfo.Question = string.Empty;
            userinfo.Answer = string.Empty;
            userinfo.Email = email;
            // A random 10-character string becomes LastPassword; it is separate from the password
            // the caller supplied.
            string randomPassword = DataSecurity.MakeRandomString(10);
            userinfo.LastPassword = randomPassword;
            // The contact record gets empty strings and neutral defaults; only the name, email,
            // filtered user name and timestamps come from the input, and Income and Education are
            // set to -1.
            ContacterInfo connector = new ContacterInfo();
            connector.TrueName = username;
            connector.Country = "";
            connector.Province = "";
            connector.City = "";
            connector.Address = string.Empty;
            connector.ZipCode = string.Empty;
            connector.OfficePhone = string.Empty;
            connector.HomePhone = "";
            connector.Mobile = string.Empty;
            connector.Fax = "";
            connector.Homepage = string.Empty;
            connector.Email = email;
            connector.QQ = string.Empty;
            connector.Msn = string.Empty;
            connector.Icq = "";
            connector.Yahoo = "";
            connector.UC = "";
            connector.Aim = "";
            connector.IdCard = "";
            // Sex is parsed from the enum member name "Secrecy", so renaming that member makes
            // this line throw an ArgumentException at run time.
            connector.Sex = (UserSexType) Enum.Parse(typeof(UserSexType), "Secrecy");
            connector.Marriage = UserMarriageType.Single;
            connector.Income = -1;
            connector.Education = -1;
            connector.Company = "";
            connector.Department = "";
            connector.ClientId = 0;
            connector.ParentId = 0;
            connector.CreateTime = DateTime.Now;
            connector.Owner = "";
            connector.UserType = ContacterType.PersonalUser;
            connector.UpdateTime = DateTime.Now;
            connector.UserName = SiteFactory.Bll.UserManage.Users.UserNamefilter(username);
            connector.Phs = "";
            connector.Birthday = null;
            connector.Position = "";
            userinfo.UserName = SiteFactory.Bll.UserManage.Users.UserNamefilter(username);
            // The local record keeps StringHelper.MD5 of the password, while the external
            // registrations below receive the plain password.
            userinfo.UserPassword = StringHelper.MD5(password);
            // Group and starting experience come from the user configuration; PresentExp needs an
            // explicit cast to int.
            userinfo.GroupId = userConfig.GroupId;
            userinfo.JoinTime = DateTime.Now;
            userinfo.RegTime = DateTime.Now;
            userinfo.UserExp = (int) userConfig.PresentExp;
            userinfo.UserPoint = 0;
            userinfo.IsInheritGroupRole = true;
            userinfo.Status = UserStatus.Normal;
            userinfo.EndTime = new DateTime?(DateTime.Now);
            userinfo.Balance = new decimal(0);
            string apiResult = string.Empty;
            // The first integration counts only the exact reply "true" as success; any other reply
            // stops registration.
            if (ApiData.IsAPiEnable())
            {
                apiResult = ApiFunction.RegUser(userinfo.UserName, password, userinfo.Question, userinfo.Answer, userinfo.Email, connector.TrueName, connector.Sex.ToString(), connector.Birthday.ToString(), connector.QQ, connector.Msn, connector.Mobile, connector.OfficePhone, connector.Province, connector.City, connector.Address, connector.ZipCode, connector.Homepage);
                if (apiResult != "true")
                {
                    Errmes = "整合增加失败！";
                    return false;
                }
            }
            if (API_UC.IsAPiEnable())
            {
                // The second integration's reply is converted with DataConverter.CLng, and only a
                // positive value counts as success. For example, -2 gives the duplicate user-name
                // message, -5 gives the email message, and 0 or anything below -6 gives the
                // generic failure.
                int ucResult = DataConverter.CLng(API_UC_Client.uc_user_register(userinfo.UserName, password, userinfo.Email));
                if (ucResult <= 0)
                {
                    switch (ucResult)
                    {
                        case -3:
                        case -2:
                        case -1:
                            Errmes = "系统整合:用户名已经存在";
                            return false;

                        case -6:
                        case -5:
                        case -4:
                            Errmes = "系统整合:Email已存在或Email格式错误";
                            return false;
                    }
                    Errmes = "系统整合: 增加失败！";
                    return false;
                }
            }
            // The local insert runs last, with the filtered user name and the hashed password.
            if (!SiteFactory.Bll.UserManage.Users.Add(userinfo, connector))
            {
                Errmes = "添加时出错";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the current site options, turns SiteStatus off and writes the whole options object
        /// back through UpdateConfig; OpenSite does the same with true.
        /// </summary>
        public void CloseSite()
        {
            new SiteOption();
            SiteOption siteOption = DradeZo.Framework.Components.SiteConfig.SiteOption;
            siteOption.SiteStatus = false;
            SiteConfig.UpdateConfig<SiteOption>(siteOption);
        }

        public bool DeleteAdmin(int adminid)
        {
            return SiteFactory.Bll.UserManage.Administrators.Delete(adminid);
        }

        /// <summary>
        /// Copies the stored administrator into a transfer model field by field; unlike
        /// GetOneSuperAdminInfo, it leaves RndPassword unset.
        /// </summary>
        public AdministratorTM GetAdministratorByAdminId(int adminid)
        {
            SiteFactory.Model.UserManage.AdministratorInfo administratorByAdminId = SiteFactory.Bll.UserManage.Administrators.GetAdministratorByAdminId(adminid);
            return new AdministratorTM
            {
                AdminId = administratorByAdminId.AdminId,
                AdminName = administratorByAdminId.AdminName,
                AdminPassword = administratorByAdminId.AdminPassword,
                EnableModifyPassword = administratorByAdminId.EnableModifyPassword,
                EnableMultiLogOn = administratorByAdminId.EnableMultiLogOn,
                Hash = administratorByAdminId.Hash,
                IsLock = administratorByAdminId.IsLock,
                LastLogOffTime = administratorByAdminId.LastLogOffTime,
                RoleList = administratorByAdminId.RoleList,
                UserName = administratorByAdminId.UserName
            };
        }

        /// <summary>
        /// Paging, role and search arguments pass straight to AdminList, and each record is
        /// converted with GetValueFromInstance in the original order. An empty source list yields
        /// an empty list, whereas the role methods return null.
        /// </summary>
        public List<AdministratorTM> GetAdminList(int startRowIndexId, int maxNumberRows, int roleId, int listType, string keyword, int type)
        {
            IList<SiteFactory.Model.UserManage.AdministratorInfo> list = SiteFactory.Bll.UserManage.Administrators.AdminList(startRowIndexId, maxNumberRows, roleId, listType, keyword, type);
            List<AdministratorTM> adminList = new List<AdministratorTM>();
            foreach (SiteFactory.Model.UserManage.AdministratorInfo info in list)
            {
                AdministratorTM item = new AdministratorTM();
                item.GetValueFromInstance(info);
                adminList.Add(item);
            }
            return adminList;
        }

        /// <summary>
        /// Fills a caller-supplied XML template with counts and returns the filled document as a
        /// string. Each Count element picks its query from its Name attribute, compared in lower
        /// case, and its text is replaced with the result. For example, a root StatConfig holding a
        /// Count whose Name is UserCount comes back with that element's text set to the PE_Users
        /// row count.
        /// </summary>
        public string GetCount(string xmlstring)
        {
            string outerXml;
            XmlDocument document = new XmlDocument();
            // With no resolver set, external entities and DTD references in the template are not
            // fetched.
            document.XmlResolver = null;
            try
            {
                document.LoadXml(xmlstring);
                // The path starts at the document, so Count elements must sit directly under a
                // root element named StatConfig; Count elements anywhere else are ignored.
                XmlNodeList list = document.SelectNodes("StatConfig/Count");
                foreach (XmlNode node in list)
                {
                    // An element without a Name attribute makes Attributes["Name"] null and
                    // throws, and the catch below turns that into the general error.
                    switch (node.Attributes["Name"].InnerText.ToLower())
                    {
                        // Each recognised name sets its count and then continues the loop, which
                        // skips the reset to "0" at the end of the body.
                        case "usercount":
                            node.InnerText = dal.ExecuteSqlToInt("Select Count(*) from PE_Users").ToString();
                            continue;

                        case "articlecount":
                            node.InnerText = dal.ExecuteSqlToInt("Select Count(*) from PE_CommonModel").ToString();
                            continue;

                        case "totalview":
                            node.InnerText = dal.ExecuteSqlToInt("select TotalView from PE_StatInfoList").ToString();
                            continue;

                        case "todayview":
                            node.InnerText = dal.ExecuteSqlToInt("select DayNum from PE_StatInfoList").ToString();
                            continue;

                        case "gv_publicinformation":
                            // The public-information count is queried only when IsSmartGov holds;
                            // otherwise control breaks out of the switch and the element is set to
                            // "0".
                            if (VersionHelper.IsSmartGov)
                            {
                                node.InnerText = dal.ExecuteSqlToInt("SELECT Count(*) FROM PE_GV_PublicInformation").ToString();
                                continue;
                            }
                            break;
                    }
                    // Reached for unrecognised names and for the case above, so every unknown
                    // Count ends up as "0" instead of keeping the template's text.
                    node.InnerText = "0";
                }
                outerXml = document.OuterXml;
            }
            catch (Exception exception)
            {
                // Any parse, attribute or query failure is rethrown as a plain Exception carrying
                // only the original message; the original is not attached as the inner exception.
                throw new Exception("加载统计XML出错！:" + exception.Message.ToString());
            }
            return outerXml;
        }

        public string GetRoleIdListByAdminId(int adminid)
        {
            return SiteFactory.Bll.UserManage.RoleMembers.GetRoleIdListByAdminId(adminid);
        }

        /// <summary>
        /// Like the other two role-list methods, this returns null, not an empty list, when the
        /// lookup yields no roles.
        /// </summary>
        public List<RoleTM> GetRoleList()
        {
            IList<SiteFactory.Model.UserManage.RoleInfo> roleInfos = SiteFactory.Bll.UserManage.UserRole.GetRoleList(0, 0);
            return this.GetRoleTMListFromRoleInfoList(roleInfos);
        }

        public List<RoleTM> GetRoleListByRoleId(int adminid)
        {
            IList<SiteFactory.Model.UserManage.RoleInfo> roleInfos = SiteFactory.Bll.UserManage.UserRole.GetRoleListByRoleId(adminid);
            return this.GetRoleTMListFromRoleInfoList(roleInfos);
        }

        public List<RoleTM> GetRoleListNotInRole(int adminid)
        {
            IList<SiteFactory.Model.UserManage.RoleInfo> roleInfos = SiteFactory.Bll.UserManage.UserRole.GetRoleListNotInRole(adminid);
            return this.GetRoleTMListFromRoleInfoList(roleInfos);
        }

        /// <summary>
        /// Returns null when the first table of the summary DataSet has no rows.
        /// </summary>
        public SummaryStatInfoTM GetSummaryStatInfo()
        {
            DataSet dataset = dal.GetSummaryStatInfo();
            return SummaryStatInfoTMFromDataSet(dataset);
        }

        /// <summary>
        /// A null or empty input gives null rather than an empty list, so callers of every
        /// role-list method must check for null.
        /// </summary>
        private List<RoleTM> GetRoleTMListFromRoleInfoList(IList<SiteFactory.Model.UserManage.RoleInfo> roleInfos)
        {
            if ((roleInfos != null) && (roleInfos.Count > 0))
            {
                List<RoleTM> list = new List<RoleTM>();
                foreach (SiteFactory.Model.UserManage.RoleInfo info in roleInfos)
                {
                    RoleTM item = new RoleTM();
                    item.GetValueFromInstance(info);
                    list.Add(item);
                }
                return list;
            }
            return null;
        }

        /// <summary>
        /// Loads whichever id GetOneSuperAdminID returns and copies that record, including
        /// RndPassword, which GetAdministratorByAdminId does not copy.
        /// </summary>
        public AdministratorTM GetOneSuperAdminInfo()
        {
            int oneSuperAdminID = SiteFactory.Bll.UserManage.Administrators.GetOneSuperAdminID();
            SiteFactory.Model.UserManage.AdministratorInfo administratorByAdminId = SiteFactory.Bll.UserManage.Administrators.GetAdministratorByAdminId(oneSuperAdminID);
            return new AdministratorTM
            {
                AdminId = administratorByAdminId.AdminId,
                AdminName = administratorByAdminId.AdminName,
                AdminPassword = administratorByAdminId.AdminPassword,
                EnableModifyPassword = administratorByAdminId.EnableModifyPassword,
                EnableMultiLogOn = administratorByAdminId.EnableMultiLogOn,
                Hash = administratorByAdminId.Hash,
                IsLock = administratorByAdminId.IsLock,
                LastLogOffTime = administratorByAdminId.LastLogOffTime,
                RoleList = administratorByAdminId.RoleList,
                UserName = administratorByAdminId.UserName,
                RndPassword = administratorByAdminId.RndPassword
            };
        }

        /// <summary>
        /// Reports the SiteStatus flag that OpenSite and CloseSite write, where true means open.
        /// </summary>
        public bool GetStatus()
        {
            new SiteOption();
            return DradeZo.Framework.Components.SiteConfig.SiteOption.SiteStatus;
        }

        /// <summary>
        /// Flips IsLock instead of setting it. The same call locks an unlocked administrator and
        /// unlocks a locked one, so two calls leave the state unchanged. The result is whatever
        /// Update returns.
        /// </summary>
        public bool LockAdmin(int adminid)
        {
            SiteFactory.Model.UserManage.AdministratorInfo administratorByAdminId = SiteFactory.Bll.UserManage.Administrators.GetAdministratorByAdminId(adminid);
            administratorByAdminId.IsLock = !administratorByAdminId.IsLock;
            return SiteFactory.Bll.UserManage.Administrators.Update(administratorByAdminId);
        }

        public void OpenSite()
        {
            new SiteOption();
            SiteOption siteOption = DradeZo.Framework.Components.SiteConfig.SiteOption;
            siteOption.SiteStatus = true;
            SiteConfig.UpdateConfig<SiteOption>(siteOption);
        }

        /// <summary>
        /// Reads only the first row of the first table and converts four named columns with
        /// ObjectToInt32. Extra rows are ignored, and a DataSet with no tables throws on Tables[0].
        /// </summary>
        private static SummaryStatInfoTM SummaryStatInfoTMFromDataSet(DataSet ds)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                SummaryStatInfoTM info = new SummaryStatInfoTM();
                info.ArticleCount = DBHelper.ObjectToInt32(ds.Tables[0].Rows[0]["ArticleCount"]);
                info.TodayHitCount = DBHelper.ObjectToInt32(ds.Tables[0].Rows[0]["TodayHitCount"]);
                info.TotalView = DBHelper.ObjectToInt32(ds.Tables[0].Rows[0]["TotalView"]);
                info.UsersCount = DBHelper.ObjectToInt32(ds.Tables[0].Rows[0]["UsersCount"]);
                return info;
            }
            return null;
        }

        /// <summary>
        /// Loads the stored administrator by AdminId and overwrites its editable fields with the
        /// request. The user-name checks run only when UserName changes, so keeping the same
        /// front-end user skips both lookups.
        /// </summary>
        public bool UpdateAdmin(AdministratorTM AdminInfo, bool Purview, string BelongToRole, ref string ErrMess)
        {
            SiteFactory.Model.UserManage.AdministratorInfo administratorByAdminId = SiteFactory.Bll.UserManage.Administrators.GetAdministratorByAdminId(AdminInfo.AdminId);
            if (administratorByAdminId.IsNull)
            {
                ErrMess = "些管理员不存在！";
                return false;
            }
            if (administratorByAdminId.UserName != AdminInfo.UserName)
            {
                SiteFactory.Model.UserManage.UserInfo usersByUserName = SiteFactory.Bll.UserManage.Users.GetUsersByUserName(AdminInfo.UserName);
                if (usersByUserName.IsNull)
                {
                    ErrMess = "此前台用户名不存在！";
                    return false;
                }
                if (!SiteFactory.Bll.UserManage.Administrators.GetAdministratorByUserName(usersByUserName.UserName).IsNull)
                {
                    ErrMess = "此前台用户已经被添加为管理员了！";
                    return false;
                }
            }
            administratorByAdminId.AdminName = AdminInfo.AdminName;
            administratorByAdminId.UserName = AdminInfo.UserName;
            administratorByAdminId.IsLock = AdminInfo.IsLock;
            administratorByAdminId.EnableModifyPassword = AdminInfo.EnableModifyPassword;
            administratorByAdminId.AdminPassword = AdminInfo.AdminPassword;
            // The hash is recomputed from the supplied AdminPassword on every update, so the
            // request must carry the password to keep, because it replaces the stored one.
            administratorByAdminId.Hash = SiteFactory.Bll.UserManage.Administrators.GetAuthenticatePassHash(administratorByAdminId.AdminPassword);
            administratorByAdminId.EnableMultiLogOn = AdminInfo.EnableMultiLogOn;
            // As in AddAdmin, roles are reassigned only after a successful update and do not
            // change the returned true; with Purview set, "0" is sent as the role list.
            if (SiteFactory.Bll.UserManage.Administrators.Update(administratorByAdminId))
            {
                if (Purview)
                {
                    SiteFactory.Bll.UserManage.RoleMembers.AddMemberToRoles(AdminInfo.AdminId, "0");
                }
                else
                {
                    SiteFactory.Bll.UserManage.RoleMembers.AddMemberToRoles(AdminInfo.AdminId, BelongToRole);
                }
                return true;
            }
            ErrMess = "修改管理员失败！";
            return false;
        }
    }
}
