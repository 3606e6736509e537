/*
 * Base page for the user area that checks, during OnInit, whether the current user may open the
 * page and whether a required security code came with the request. Both checks read per-page rules
 * from the dradezo.web/UserSecurity configuration section, which the constructor loads into static
 * fields shared by all user pages. Access is decided from the user's purview and the page's
 * configured operate codes, and each failed check calls WriteErrMsg with a global error string. A
 * Refreshed event is turned into a CustomException.
 */
using System;
using System.Globalization;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Bll.AccessManage;
using System.Web.Configuration;
using DradeZo.Framework.Components.Enumerations;
using DradeZo.SiteFactory.Web.Configuration;

namespace DradeZo.SiteFactory.Web.UI
{
    /// <summary>
    /// 用户中心页
    /// </summary>
    public class UserPage : DynamicPage
    {

        /// <summary>
        /// Subscribes to Refreshed and loads the configuration so that OnInit finds the static
        /// elements set.
        /// </summary>
        public UserPage()
        {
            Refreshed += new EventHandler(UserPage_Refreshed);
            InitializeConfigElement();
        }
       
        #region 内部方法
        const string CustomConfigurationSection = "dradezo.web/UserSecurity";

        /// <summary>
        /// Static, so every UserPage shares them; both stay null if the section is absent.
        /// </summary>
        private static CheckSecurityCodeElement checkSecurityCodeElement;
        private static CheckPermissionsElement checkPermissionsElement;
        /// <summary>
        /// ViewStateUserKey must be set during Init, before view state is loaded; the permission
        /// check runs before the security code check.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            SetViewStateUserKey();
            CheckPagePermission();
            CheckPageSecurityCode();
        }

        private static void InitializeConfigElement()
        {
            // Reads the section only while either element is null; once both are set, later pages
            // skip the lookup.
            if (checkSecurityCodeElement == null || checkPermissionsElement == null)
            {
                SecuritySection section = WebConfigurationManager.GetSection(CustomConfigurationSection) as SecuritySection;
                if (section != null)
                {
                    checkSecurityCodeElement = section.CheckSecurityCode;
                    checkPermissionsElement = section.CheckPermissions;
                }
            }
        }

        /// <summary>
        /// 设置ViewState的用户密钥(防止伪造)
        /// </summary>
        private void SetViewStateUserKey()
        {
            // Binding view state to the session ID makes view state posted under another session
            // fail MAC validation; without a session the key stays unset.
            if (System.Web.HttpContext.Current.Session != null)
            {
                ViewStateUserKey = Session.SessionID;
            }
        }

        /// <summary>
        /// 检查页面安全验证码
        /// </summary>
        private void CheckPageSecurityCode()
        {
            bool isValidate = true;
            // Rules are keyed by the lowercased app-relative URL including the action, so config
            // keys must be lowercase to match.
            string pageNameKey = AppRelativePageurlWithAction.ToLower(CultureInfo.CurrentCulture);
            // Pages without an entry need no code and pass.
            SecurityCheckPageElement checkPageElement = checkSecurityCodeElement.Page[pageNameKey];
            if (checkPageElement != null)
            {
                // The sid request value must equal the code computed for this page key; the
                // comparison is ordinal, so case matters.
                if (WebUtility.GetSecurityCode(pageNameKey) != RequestString("sid"))
                {
                    isValidate = false;
                }
            }
            if (!isValidate)
            {
                WriteErrMsg(WebUtility.GetGlobalErrorString("PageSecurityCodeCheckFailure"), string.Empty);
            }
        }

        /// <summary>
        /// 检查页面访问权限
        /// </summary>
        private void CheckPagePermission()
        {
            bool isAccess = false;
            // The user is looked up by the current user name, and its purview drives every
            // CheckPurview call below.
            UserInfo info = Users.GetUsersByUserName(PEContext.Current.User.UserName);
            UserPurviewInfo userpurview = info.UserPurview;
            // Lowercasing first lets the ~/user/ prefix match any casing, e.g.
            // ~/User/Info/Edit.aspx becomes the key info/edit.aspx.
            string pageName = Request.AppRelativeCurrentExecutionFilePath.ToLower(CultureInfo.CurrentCulture).Replace("~/user/", string.Empty);

            PermissionsPageElement checkPageElement = checkPermissionsElement.Page[pageName];
            if (checkPageElement != null)
            {
                // "None" in any casing grants access without checking the purview.
                string operateCode = checkPageElement.OperateCode;
                //如果操作代码是None，说明对于此权限代码的用户可直接访问   

                if (string.Compare(operateCode, "None", StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    isAccess = true;
                }
                else if (operateCode.Contains(","))
                {
                    // Empty pieces are dropped, so "A,,B," gives A and B; a single code with a
                    // trailing comma still takes this branch.
                    string[] pageOperateCodeCollection = operateCode.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    string checkType = checkPageElement.CheckType;
                    // A missing check type means any one code is enough.
                    if (string.IsNullOrEmpty(checkType))
                    {
                        checkType = "or";
                    }
                    // The switch is case-sensitive: a value other than "or" or "and", such as
                    // "AND", leaves isAccess false and the page is refused.
                    switch (checkType)
                    {
                        case "or"://或
                            foreach (string pageOperateCode in pageOperateCodeCollection)
                            {
                                if (UserPermissions.CheckPurview((pageOperateCode), userpurview))
                                {
                                    isAccess = true;
                                    break;
                                }
                            }
                            break;
                        case "and"://且
                            // Starts as allowed and stops at the first code the user lacks.
                            isAccess = true;
                            foreach (string pageOperateCode in pageOperateCodeCollection)
                            {
                                if (!UserPermissions.CheckPurview((pageOperateCode), userpurview))
                                {
                                    isAccess = false;
                                    break;
                                }
                            }
                            break;
                        default:
                            break;
                    }

                }
                else
                {
                    // Single code without commas.
                    if (UserPermissions.CheckPurview((operateCode), userpurview))
                    {
                        isAccess = true;
                    }
                }
            }
            else
            {
                // Unlisted pages: Include mode refuses them, Exclude mode lets them through.
                if (checkPermissionsElement.Mode == PageModuleMode.Include)
                {
                    isAccess = false;
                }
                else
                {
                    isAccess = true;
                }
            }
            if (!isAccess)
            {
                WriteErrMsg(WebUtility.GetGlobalErrorString("DoNotAccessToThePage"), string.Empty);
            }
        }
        #endregion

        #region 当被调用时触发的事件

        /// <summary>
        /// Turns a Refreshed notification into a CustomException of type PageWillRefresh.
        /// </summary>
        private void UserPage_Refreshed(object sender, EventArgs e)
        {
            throw new CustomException(PEExceptionType.PageWillRefresh);
        }

        #endregion

        #region 方法重载
        /// <summary>
        /// new hides the inherited member of the same name; the result comes from
        /// WebUtility.AppendSecurityCode.
        /// </summary>
        public static new string AppendSecurityCode(string currenturl)
        {
            return WebUtility.AppendSecurityCode(currenturl);
        }

        #endregion
    }
}
