/*
 * Serves the member sign-in page. On first load it chooses one of two sign-in panels and also
 * offers a link-out to a payment gateway's authentication service. Each sign-in handler reads a
 * name and password and checks the optional validation code. It may then sign in through the UC
 * service, creating a local account for a UC user unknown here, and validates against the local
 * user store. On Normal status it optionally signs in to the ApiData platform, writes a
 * forms-authentication ticket through ManageCookies and keeps the name in session. It then
 * redirects by script to the URL from GetRedirectUrl, which IsPathOnSameServer limits to the
 * current host.
 */
using Resources;
using System;
using System.Collections;
using System.Diagnostics;
using System.Reflection;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using DradeZo.Api;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Components.Enumerations;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite
{
    /// <summary>
    /// 会员登录页面，处理如下：
    /// 1、添加是否是PririFen
    /// 2、如果请求参数：responseversion=true，则输出版本信息并停止页面执行
    /// 3、检查是否需要验证码，然后验证
    /// 
    /// </summary>
    public partial class UserLogOn : UserPage
    {
        /// <summary>
        /// Static, so it is read once per application domain from the executing assembly's file.
        /// Only the version reply in Page_Load uses it.
        /// </summary>
        private static FileVersionInfo FvInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
        /// <summary>
        /// Runs on every request, postbacks included. Only the title and panel choice are limited
        /// to the first load. The version reply, validation-code visibility, focus and Enter-key
        /// wiring are redone each time.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                Page.Title = DynamicPageResources.User_Login_Page;
                if (VersionHelper.IsPririFen)
                {
                    this.panPririFen.Visible = true;             //显示PririFen用户登录UI
                    this.panSiteFactory.Visible = false;        //隐藏SiteFactory用户登录UI
                }
                else
                {
                    this.panPririFen.Visible = false;            //隐藏PririFen用户登录UI
                    this.panSiteFactory.Visible = true;         //显示SiteFactory用户登录UI
                }
            }
            // The value is compared against lower-case literals. A match writes a single line of
            // product, edition and file version, and Response.End stops the page so nothing else
            // is rendered.
            string str = RequestStringToLower("responseversion");
            if (str == "true" || str == "sitefactory")
            {
                Response.Write(DynamicPageResources.User_Login_Edition + SiteConfig.SiteInfo.Product + "." + SiteConfig.SiteInfo.Edition + " " + FvInfo.ProductVersion);
                Response.End();
            }
            //如果需要验证码，则显示验证码控件
            if (SiteConfig.UserConfig.EnableCheckCodeOfLogOn)
            {
                // Both placeholders are shown because each sign-in form has its own code box, and
                // both handlers check the code against the same setting.
                PhValCode.Visible = true;
                PlaceHolder1.Visible = true;
            }

            SetFocus(TxtUserName);

            // The script turns Enter in a text box, but not in a textarea, into a click on the
            // button whose client id is passed in. It stops the event bubbling so no other default
            // submit fires as well.
            Page.ClientScript.RegisterStartupScript(typeof(Page), "DefaultButton",
                    @"<script type=""text/javascript"">  function DefaultButton(event, linkOpenType){
      if (event.keyCode == 13 && !(event.srcElement && (event.srcElement.tagName.toLowerCase() == 'textarea'))) {
          var defaultButton = document.getElementById(linkOpenType);
          if (defaultButton && typeof(defaultButton.click) != 'undefined') {
              defaultButton.click();
              event.cancelBubble = true;
              if (event.stopPropagation) 
                  event.stopPropagation();
              return false;
          }
      }
      return true;
  }</script>");
            // Enter in the gateway-name box clicks btnAlipayLogins. Enter in the second form's
            // code and password boxes clicks IbtnAlipayLogin. The first form's boxes get no such
            // handler.
            TxtAlipayUserName.Attributes.Add("onkeypress", "javascript:return DefaultButton(event,'" + btnAlipayLogins.ClientID + "');");
            TxtCode.Attributes.Add("onkeypress", "javascript:return DefaultButton(event,'" + IbtnAlipayLogin.ClientID + "');");
            TxtAlipayPass.Attributes.Add("onkeypress", "javascript:return DefaultButton(event,'" + IbtnAlipayLogin.ClientID + "');");
        }


        /// <summary>
        /// 用户登录
        /// 1、如果需要验证码则验证验证码
        /// 2、验证用户名密码是否合法
        /// 3、若合法则建立用户cookie
        /// </summary>
        protected void IbtnEnter_Click(object sender, ImageClickEventArgs e)
        {
            // Trimmed input is used for the local check. The UC and ApiData calls below, however,
            // receive the untrimmed TextBox text.
            UserInfo userInfo = new UserInfo();
            userInfo.UserName = TxtUserName.Text.Trim();
            userInfo.UserPassword = TxtPassword.Text.Trim();

            // The code comparison ignores case. No return follows WriteErrMsg here or at the later
            // checks, so whether processing continues is decided inside WriteErrMsg.
            if (SiteConfig.UserConfig.EnableCheckCodeOfLogOn && string.Compare(TxtValidateCode.Text.Trim(), VcodeLogOn.ValidateCodeValue, StringComparison.OrdinalIgnoreCase) != 0)
            {
                WriteErrMsg(DynamicPageResources.User_Login_ErrValidate);
            }
            #region UCChange

            // In the UC sign-in, a negative first element in the parsed reply means the
            // credentials were refused. Any exception in this block is swallowed, for example a
            // non-numeric id or a missing element, and sign-in continues with the local check
            // alone.
            if (API_UC.IsAPiEnable())
            {
                try
                {
                    Hashtable userInfoUC = new Hashtable();
                    string returnUC;
                    returnUC = DradeZo.Api.API_UC_Client.uc_user_login(TxtUserName.Text, TxtPassword.Text, false);
                    // The reply becomes a Hashtable read by position. Element 0 is the UC user id,
                    // parsed as an int and passed to synlogin; element 1 is the user name and
                    // element 3 the e-mail.
                    userInfoUC = API_UC_Function.xml_unserialize(returnUC);
                    if (int.Parse(userInfoUC[0].ToString()) < 0)
                    {
                        WriteErrMsg(DynamicPageResources.User_Login_Mistake);
                    }
                    else
                    {
                        UserInfo user = Users.GetUsersByUserName(userInfo.UserName);
                        string currentUserPassword = string.Empty;
                        //SiteFactory中无该会员
                        if (user.IsNull)
                        {
                            #region

                            // The new account gets a random question, a hashed random answer, a
                            // random last password and an MD5 of a random password. No password
                            // the user knows is stored locally.
                            var newUser = new UserInfo
                            {
                                Question = DataSecurity.MakeRandomString(10),
                                Answer = StringHelper.MD5(DataSecurity.MakeRandomString(10)),
                                Email = (string)userInfoUC[3],
                                LastPassword = DataSecurity.MakeRandomString(10),
                                UserName = Users.UserNamefilter((string)userInfoUC[1]),
                                UserPassword = StringHelper.MD5(DataSecurity.MakeRandomString(10)),
                                GroupId = SiteConfig.UserConfig.GroupId,
                                JoinTime = DateTime.Now,
                                RegTime = DateTime.Now,
                                UserPoint = 0,
                                IsInheritGroupRole = true,
                                Status = UserStatus.Normal,
                                EndTime = DateTime.Now,
                                Balance = 0M
                            };

                            var contacter = new ContacterInfo
                            {
                                TrueName = (string)userInfoUC[1],
                                Country = "",
                                Province = "",
                                City = "",
                                Address = "",
                                ZipCode = "",
                                OfficePhone = "",
                                HomePhone = "",
                                Mobile = "",
                                Fax = "",
                                Homepage = "",
                                Email = (string)userInfoUC[3],
                                QQ = "",
                                Msn = "",
                                Icq = "",
                                Yahoo = "",
                                UC = "",
                                Aim = "",
                                IdCard = "",
                                Sex = UserSexType.Male,
                                Marriage = UserMarriageType.Unmarried,
                                Income = -1,
                                Education = -1,
                                Company = "",
                                Department = "",
                                ClientId = 0,
                                ParentId = 0,
                                CreateTime = DateTime.Now,
                                Owner = "",
                                UserType = ContacterType.Contacter,
                                UpdateTime = DateTime.Now,
                                UserName = Users.UserNamefilter((string)userInfoUC[1]),
                                Phs = "",
                                Birthday = null,
                                Position = ""
                            };

                            // After a failed add an error is written, but the point award and the
                            // password copy below still run unless WriteErrMsg ends the request.
                            if (!Users.Add(newUser, contacter))
                            {
                                WriteErrMsg(DynamicPageResources.User_Login_Mistake);
                            }
                            // The configured welcome points are credited under newUser.UserName,
                            // the filtered UC name.
                            int presentExp = (int)SiteConfig.UserConfig.PresentExp;
                            Users.UpdateUserExp(new UserExpLogInfo(presentExp, 1, newUser.UserName, "新会员注册赠送积分", false));
                            currentUserPassword = newUser.UserPassword;
                            #endregion
                        }
                        // The typed password is swapped for the looked-up account's stored
                        // password before ValidateUser runs. When the lookup found nothing and
                        // that value is empty, the new account's generated hash is used, and the
                        // literal is used only if that is empty too.
                        userInfo.UserPassword = user.UserPassword;
                        if (string.IsNullOrEmpty(userInfo.UserPassword))
                        {
                            if (!string.IsNullOrEmpty(currentUserPassword))
                            {
                                userInfo.UserPassword = currentUserPassword;
                            }
                            else
                            {
                                userInfo.UserPassword = "DradeZo";
                            }
                        }
                        string synlogin;
                        // The synchronised sign-in string for the UC user id is written into the
                        // page, ahead of the redirect script written on success.
                        synlogin = API_UC_Client.uc_user_synlogin(int.Parse(userInfoUC[0].ToString()));
                        Response.Write(synlogin);
                    }
                }
                catch { }

            }

            #endregion

            // ValidateUser returns a UserStatus. Values of 100 and above count as failures and get
            // the generic message; the switch below then handles each status.
            UserStatus validateResult = Users.ValidateUser(userInfo);

            //验证结果 <100正常 >=100不正常
            if ((int)validateResult >= 100)
            {
                WriteErrMsg(DynamicPageResources.User_Login_Mistake);
            }

            switch (validateResult)
            {
                case UserStatus.Normal:
                    bool isCookiePersist = false;
                    DateTime now = DateTime.Now;

                    //设置过期时间
                    DateTime expiration = DateTime.Now;
                    // Persistence and lifetime come from DropExpiration. None gives a
                    // non-persistent cookie with a one-day value. Day, Month and Year give
                    // persistent cookies expiring one day, one calendar month or one year from
                    // now. Any other value gives a non-persistent cookie with a 20-minute value.
                    switch (DropExpiration.SelectedValue)
                    {
                        case "None":
                            isCookiePersist = false;
                            expiration = now.AddDays(1);
                            break;
                        case "Day":
                            isCookiePersist = true;
                            expiration = now.AddDays(1);
                            break;
                        case "Month":
                            isCookiePersist = true;
                            expiration = now.AddMonths(1);
                            break;
                        case "Year":
                            isCookiePersist = true;
                            expiration = now.AddYears(1);
                            break;
                        default:
                            isCookiePersist = false;
                            expiration = now.AddMinutes(20);
                            break;
                    }

                    #region Api external interface

                    if (ApiData.IsAPiEnable())
                    {
                        string apiCookieTime;
                        // The platform receives the lifetime as a string of days: -1 for None or
                        // any unknown value, otherwise 1, 30 or 365.
                        switch (DropExpiration.SelectedValue)
                        {
                            case "None":
                                apiCookieTime = "-1";
                                break;
                            case "Day":
                                apiCookieTime = "1";
                                break;
                            case "Month":
                                apiCookieTime = "30";
                                break;
                            case "Year":
                                apiCookieTime = "365";
                                break;
                            default:
                                apiCookieTime = "-1";
                                break;
                        }

                        // Any reply other than the exact string true is shown with the
                        // authentication message and ends the handler before a cookie is made. On
                        // success, RegLogOn's output is written into the page.
                        string apiResult = ApiFunction.LogOn(TxtUserName.Text, TxtPassword.Text, apiCookieTime);
                        if (apiResult != "true")
                        {
                            WriteErrMsg(apiResult + DynamicPageResources.User_Login_Authentication);
                            return;
                        }
                        apiResult = ApiFunction.RegLogOn(TxtUserName.Text, TxtPassword.Text, apiCookieTime);
                        Response.Write(apiResult);
                    }

                    #endregion

                    //建立用户cookie
                    UserPrincipal principal = new UserPrincipal();
                    // The principal carries name, culture and last password. Its serialised form
                    // becomes the ticket's user data.
                    principal.UserName = userInfo.UserName;
                    principal.UserCulture = userInfo.UserCultureName;
                    principal.LastPassword = userInfo.LastPassword;

                    // The ticket itself is given DateTime.MaxValue as its expiry. The chosen
                    // persistence and expiration are passed separately to
                    // ManageCookies.CreateUserCookie.
                    FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(
                        1,
                        userInfo.UserName,
                        now,
                        DateTime.MaxValue,
                        isCookiePersist,
                        principal.SerializeToString());

                    ManageCookies.CreateUserCookie(ticket, isCookiePersist, expiration);

                    // The name is also kept in session. The redirect is a script written into the
                    // page, so it follows any sync output already written to this response.
                    Session["UserName"] = userInfo.UserName;
                    Response.Write("<script language=\"JavaScript\">window.location='" + GetRedirectUrl() + "';</script>");

                    break;
                // The remaining statuses each map to their own message, and any status not listed
                // gets the generic one.
                case UserStatus.Locked:
                    WriteErrMsg(DynamicPageResources.User_Login_UserLocked);
                    break;
                case UserStatus.Unverified:
                    WriteErrMsg(DynamicPageResources.User_Login_UserWaitValidateByEmail);
                    break;
                case UserStatus.WaitValidateByManager:
                    WriteErrMsg(DynamicPageResources.User_Login_UserWaitValidateByAdmin);
                    break;
                case UserStatus.WaitValidateByMoblie:
                    WriteErrMsg(DynamicPageResources.User_Login_UserWaitValidateByMobile);
                    break;
                default:
                    WriteErrMsg(DynamicPageResources.User_Login_Mistake);
                    break;
            }
        }

        /// <summary>
        /// 用户登录
        /// 1、如果需要验证码则验证验证码
        /// 2、验证用户名密码是否合法
        /// 3、若合法则建立用户cookie
        /// </summary>
        protected void IbtnAlipayLogin_Click(object sender, ImageClickEventArgs e)
        {
            // Same flow as IbtnEnter_Click, bound to the second form's TxtAlipayUser,
            // TxtAlipayPass, TxtCode with valsCode, and dropCookie. Here the UC and ApiData calls
            // receive the trimmed text.
            UserInfo userInfo = new UserInfo();
            userInfo.UserName = TxtAlipayUser.Text.Trim();
            userInfo.UserPassword = TxtAlipayPass.Text.Trim();

            if (SiteConfig.UserConfig.EnableCheckCodeOfLogOn && string.Compare(TxtCode.Text.Trim(), valsCode.ValidateCodeValue, StringComparison.OrdinalIgnoreCase) != 0)
            {
                WriteErrMsg(DynamicPageResources.User_Login_ErrValidate);
            }
            #region UCChange

            if (API_UC.IsAPiEnable())
            {
                try
                {
                    Hashtable userInfoUC = new Hashtable();
                    string returnUC;
                    // The UC login receives trimmed values, the same ones later used for the local
                    // check.
                    returnUC = DradeZo.Api.API_UC_Client.uc_user_login(TxtAlipayUser.Text.Trim(), TxtAlipayPass.Text.Trim(), false);
                    userInfoUC = API_UC_Function.xml_unserialize(returnUC);
                    if (int.Parse(userInfoUC[0].ToString()) < 0)
                    {
                        WriteErrMsg(DynamicPageResources.User_Login_Mistake);
                    }
                    else
                    {
                        UserInfo user = Users.GetUsersByUserName(userInfo.UserName);
                        string currentUserPassword = string.Empty;
                        //SiteFactory中无该会员
                        if (user.IsNull)
                        {
                            #region

                            var newUser = new UserInfo
                            {
                                Question = DataSecurity.MakeRandomString(10),
                                Answer = StringHelper.MD5(DataSecurity.MakeRandomString(10)),
                                Email = (string)userInfoUC[3],
                                LastPassword = DataSecurity.MakeRandomString(10),
                                UserName = Users.UserNamefilter((string)userInfoUC[1]),
                                UserPassword = StringHelper.MD5(DataSecurity.MakeRandomString(10)),
                                GroupId = SiteConfig.UserConfig.GroupId,
                                JoinTime = DateTime.Now,
                                RegTime = DateTime.Now,
                                UserPoint = 0,
                                IsInheritGroupRole = true,
                                Status = UserStatus.Normal,
                                EndTime = DateTime.Now,
                                Balance = 0M
                            };

                            var contacter = new ContacterInfo
                            {
                                TrueName = (string)userInfoUC[1],
                                Country = "",
                                Province = "",
                                City = "",
                                Address = "",
                                ZipCode = "",
                                OfficePhone = "",
                                HomePhone = "",
                                Mobile = "",
                                Fax = "",
                                Homepage = "",
                                Email = (string)userInfoUC[3],
                                QQ = "",
                                Msn = "",
                                Icq = "",
                                Yahoo = "",
                                UC = "",
                                Aim = "",
                                IdCard = "",
                                Sex = UserSexType.Male,
                                Marriage = UserMarriageType.Unmarried,
                                Income = -1,
                                Education = -1,
                                Company = "",
                                Department = "",
                                ClientId = 0,
                                ParentId = 0,
                                CreateTime = DateTime.Now,
                                Owner = "",
                                UserType = ContacterType.Contacter,
                                UpdateTime = DateTime.Now,
                                UserName = Users.UserNamefilter((string)userInfoUC[1]),
                                Phs = "",
                                Birthday = null,
                                Position = ""
                            };

                            if (!Users.Add(newUser, contacter))
                            {
                                WriteErrMsg(DynamicPageResources.User_Login_Mistake);
                            }
                            // Here the welcome points are credited under the typed name
                            // userInfo.UserName, not under newUser.UserName.
                            Users.UpdateUserExp(new UserExpLogInfo((int)SiteConfig.UserConfig.PresentExp, 1, userInfo.UserName, "新会员注册赠送积分", false));
                            currentUserPassword = newUser.UserPassword;
                            #endregion
                        }
                        // As in the first handler, ValidateUser receives the stored or generated
                        // password rather than the typed one.
                        userInfo.UserPassword = user.UserPassword;
                        if (string.IsNullOrEmpty(userInfo.UserPassword))
                        {
                            if (!string.IsNullOrEmpty(currentUserPassword))
                            {
                                userInfo.UserPassword = currentUserPassword;
                            }
                            else
                            {
                                userInfo.UserPassword = "DradeZo";
                            }
                        }
                        string synlogin;
                        synlogin = API_UC_Client.uc_user_synlogin(int.Parse(userInfoUC[0].ToString()));
                        Response.Write(synlogin);
                    }
                }
                catch { }

            }

            #endregion

            UserStatus validateResult = Users.ValidateUser(userInfo);

            //验证结果 <100正常 >=100不正常
            if ((int)validateResult >= 100)
            {
                WriteErrMsg(DynamicPageResources.User_Login_Mistake);
            }

            switch (validateResult)
            {
                case UserStatus.Normal:
                    bool isCookiePersist = false;
                    DateTime now = DateTime.Now;

                    //设置过期时间
                    DateTime expiration = DateTime.Now;
                    // Same lifetime mapping as DropExpiration, read from dropCookie.
                    switch (dropCookie.SelectedValue)
                    {
                        case "None":
                            isCookiePersist = false;
                            expiration = now.AddDays(1);
                            break;
                        case "Day":
                            isCookiePersist = true;
                            expiration = now.AddDays(1);
                            break;
                        case "Month":
                            isCookiePersist = true;
                            expiration = now.AddMonths(1);
                            break;
                        case "Year":
                            isCookiePersist = true;
                            expiration = now.AddYears(1);
                            break;
                        default:
                            isCookiePersist = false;
                            expiration = now.AddMinutes(20);
                            break;
                    }

                    #region Api external interface

                    if (ApiData.IsAPiEnable())
                    {
                        string apiCookieTime;
                        // Same day-count strings as the first handler.
                        switch (dropCookie.SelectedValue)
                        {
                            case "None":
                                apiCookieTime = "-1";
                                break;
                            case "Day":
                                apiCookieTime = "1";
                                break;
                            case "Month":
                                apiCookieTime = "30";
                                break;
                            case "Year":
                                apiCookieTime = "365";
                                break;
                            default:
                                apiCookieTime = "-1";
                                break;
                        }

                        // The platform sign-in receives the trimmed name and password.
                        string apiResult = ApiFunction.LogOn(TxtAlipayUser.Text.Trim(), TxtAlipayPass.Text.Trim(), apiCookieTime);
                        if (apiResult != "true")
                        {
                            WriteErrMsg(apiResult + DynamicPageResources.User_Login_Authentication);
                            return;
                        }
                        apiResult = ApiFunction.RegLogOn(TxtAlipayUser.Text.Trim(), TxtAlipayPass.Text.Trim(), apiCookieTime);
                        Response.Write(apiResult);
                    }

                    #endregion

                    //建立用户cookie
                    UserPrincipal principal = new UserPrincipal();
                    principal.UserName = userInfo.UserName;
                    principal.UserCulture = userInfo.UserCultureName;
                    principal.LastPassword = userInfo.LastPassword;

                    FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(
                        1,
                        userInfo.UserName,
                        now,
                        DateTime.MaxValue,
                        isCookiePersist,
                        principal.SerializeToString());

                    ManageCookies.CreateUserCookie(ticket, isCookiePersist, expiration);

                    Session["UserName"] = userInfo.UserName;
                    Response.Write("<script language=\"JavaScript\">window.location='" + GetRedirectUrl() + "';</script>");

                    break;
                case UserStatus.Locked:
                    WriteErrMsg(DynamicPageResources.User_Login_UserLocked);
                    break;
                case UserStatus.Unverified:
                    WriteErrMsg(DynamicPageResources.User_Login_UserWaitValidateByEmail);
                    break;
                case UserStatus.WaitValidateByManager:
                    WriteErrMsg(DynamicPageResources.User_Login_UserWaitValidateByAdmin);
                    break;
                case UserStatus.WaitValidateByMoblie:
                    WriteErrMsg(DynamicPageResources.User_Login_UserWaitValidateByMobile);
                    break;
                default:
                    WriteErrMsg(DynamicPageResources.User_Login_Mistake);
                    break;
            }
        }

        /// <summary>
        /// Redirects the browser to the gateway's user_authentication service for the name typed in
        /// TxtAlipayUserName. The key and signature data come from the pay platform with id 8.
        /// </summary>
        protected void btnAlipayLogin_Click(object sender, ImageClickEventArgs e)
        {
            var platform = PayPlatform.GetPayPlatformById(8);
            string gatewayUrl = "https://www.alipay.com/cooperate/gateway.do?";
            string serviceName = "user_authentication";
            // The platform's MD5 field is split on the pipe character. Exactly two parts give the
            // partner id and the signing key; any other count leaves both empty, and the URL is
            // still built.
            string[] keyParts = platform.MD5.Split('|');
            string subjectId = TxtAlipayUserName.Text;
            string signType = "MD5";
            string partnerId = string.Empty;
            string signKey = string.Empty;
            if (keyParts.Length == 2)
            {
                partnerId = keyParts[0].ToString();
                signKey = keyParts[1].ToString();
            }
            string charset = "UTF-8";
            // The return page is PayOnline/Alipay_UserShare.aspx under the site's virtual path,
            // prefixed with the current host path.
            string returnPage = PEContext.Current.HostPath + Framework.Common.Utility.ConvertAbsolutePath(SiteConfig.SiteInfo.VirtualPath, "PayOnline/Alipay_UserShare.aspx");
            ResponseRedirect(DradeZo.SiteFactory.WebSite.Shop.AliPay.CreatUrl(gatewayUrl, serviceName, signKey, signType, subjectId, partnerId, returnPage, charset));
        }

        /// <summary>
        /// Builds the same gateway URL as the ImageClick overload, but only when a name was
        /// entered; with an empty box nothing happens.
        /// </summary>
        protected void btnAlipayLogin_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(TxtAlipayUserName.Text))
            {
                var model = PayPlatform.GetPayPlatformById(8);
                string gateway = "https://www.alipay.com/cooperate/gateway.do?";
                string service = "user_authentication";
                string[] sArray = model.MD5.Split('|');
                string subjectid = TxtAlipayUserName.Text;
                string signType = "MD5";
                string partner = string.Empty;
                string key = string.Empty;
                if (sArray.Length == 2)
                {
                    partner = sArray[0].ToString();
                    key = sArray[1].ToString();
                }
                string inputCharset = "UTF-8";
                string show_url = PEContext.Current.HostPath + Framework.Common.Utility.ConvertAbsolutePath(SiteConfig.SiteInfo.VirtualPath, "PayOnline/Alipay_UserShare.aspx");
                string url = DradeZo.SiteFactory.WebSite.Shop.AliPay.CreatUrl(gateway, service, key, signType, subjectid, partner, show_url, inputCharset);

                ResponseRedirect(url);
            }
        }
        /// <summary>
        /// A ReturnUrl in the query string takes precedence. The form field is read only when the
        /// query has none, and it is URL-decoded only when it contains a percent sign and no slash.
        /// For example, %2fUser%2fIndex.aspx becomes /User/Index.aspx.
        /// </summary>
        internal static string GetRedirectUrl()
        {
            HttpContext context = HttpContext.Current;
            string requestedUrl = context.Request.QueryString["ReturnUrl"];
            if (requestedUrl == null)
            {
                requestedUrl = context.Request.Form["ReturnUrl"];
                if (!String.IsNullOrEmpty(requestedUrl) && !requestedUrl.Contains("/") && requestedUrl.Contains("%"))
                {
                    requestedUrl = HttpUtility.UrlDecode(requestedUrl);
                }
            }
            // Unless cross-application redirects are enabled, a target that IsPathOnSameServer
            // rejects is dropped, and FormsAuthentication.DefaultUrl is returned instead.
            if (!String.IsNullOrEmpty(requestedUrl) && !FormsAuthentication.EnableCrossAppRedirects && !IsPathOnSameServer(requestedUrl, context.Request.Url))
            {
                requestedUrl = null;
            }
            // It's not safe to redirect to an external URL here because it may
            // allow possible spoofing of websites.
            if (requestedUrl == null)
            {
                return FormsAuthentication.DefaultUrl;
            }
            // The target is re-encoded with DataSecurity.UrlEncode. Each %26 is then turned back
            // into &, so query-string separators still split parameters.
            requestedUrl = DataSecurity.UrlEncode(requestedUrl);
            requestedUrl = requestedUrl.Replace("%26", "&");
            return requestedUrl;
        }
        /// <summary>
        /// Returns true for any string that is not an absolute URI, such as a relative path like
        /// /User/Index.aspx. It also returns true for a loopback host, or for an absolute URI whose
        /// host matches the request host, ignoring case.
        /// </summary>
        internal static bool IsPathOnSameServer(string absUriOrLocalPath, Uri currentRequestUri)
        {
            Uri uri;
            return !Uri.TryCreate(absUriOrLocalPath, UriKind.Absolute, out uri) || uri.IsLoopback || String.Equals(currentRequestUri.Host, uri.Host, StringComparison.OrdinalIgnoreCase);
        }
    }
}
