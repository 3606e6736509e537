/*
 * Handles the return from an Alipay one-click sign-in. It rebuilds the signing string from the
 * query string, hashes it with the secret from pay platform 8 and compares the result with the
 * sign parameter. If the signature matches and the Alipay user_id is already bound to a local
 * account, it issues a forms-authentication cookie for that account and redirects to the shop cart
 * page. Otherwise it registers a new account from the Alipay profile fields with any enabled
 * external API and UC services, saves it with Users.Add and applies the configured registration
 * gifts. It then sends a verification mail if needed, signs in only accounts whose status is still
 * Normal, keeps the generated password in session and hands over to Alipay_UserReturn.aspx.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using Resources;
using DradeZo.Api;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Components.Enumerations;
using DradeZo.Framework.Components.SmtpMail;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Bll.Upgrade;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Shop
{
    /// <summary>
    /// Alipay_UserShare
    /// </summary>
    public partial class Alipay_UserShare : DynamicPage
    {        
        protected void Page_Load(object sender, EventArgs e)
        {
            // The platform record's MD5 field must split on '|' into exactly two parts. The first
            // part becomes the signing secret and the second is not used here. Any other number of
            // parts is answered with the Alipay_UserShare_UnOpen message.
            PayPlatformInfo nid = PayPlatform.GetPayPlatformById(8);
            string[] key = nid.MD5.Split('|');

            string str_key = string.Empty;
            if (key.Length == 2)
            {
                str_key = key[0].ToString();
            }
            else
            {
                WriteErrMsg(DynamicPageResources.Alipay_UserShare_UnOpen, "~/Default.aspx");
            }
            

            // Every key Alipay sent is collected so the signature covers exactly those parameters,
            // in the order AliPay.BubbleSort returns them.
            NameValueCollection coll;
            coll=Request.QueryString;
            String[] requestItem =coll.AllKeys;

            string[] sortedStr = AliPay.BubbleSort(requestItem);
            StringBuilder prestr = new StringBuilder();
            string input_charset = "utf-8";

            // Builds key=value pairs joined by '&', leaving out sign, sign_type and any key whose
            // value is empty. For example, a=1, b= and c=2 give "a=1&c=2". The values are the ones
            // ASP.NET has already URL-decoded.
            for (int i = 0; i < sortedStr.Length; i++)
            {
                if (Request.QueryString[sortedStr[i]] != "" && sortedStr[i] != "sign" && sortedStr[i] != "sign_type")
                {
                    if (prestr.Length > 0)
                    {
                        prestr.Append("&");
                    }
                    prestr.Append(sortedStr[i] + "=" + Request.QueryString[sortedStr[i]]);
                }
            }
            // 将确认真实性字符串
            prestr.Append(str_key);

            // The secret is appended with no separator, so "a=1&c=2" with secret K is hashed as
            // "a=1&c=2K". The string AliPay.GetMD5 returns must equal the sign parameter exactly,
            // because C# string inequality is an ordinal, case-sensitive comparison.
            string mysign = AliPay.GetMD5(prestr.ToString(), input_charset);
            string sign = Request.QueryString["sign"];

            //mysign与sign不等，跳转
            if (mysign != sign)
            {
                // A differing sign ends on the Aliapy_UserShare_FaildSign error with a link to the
                // home page. No profile field is read or stored until this check has passed.
                WriteErrMsg(DynamicPageResources.Aliapy_UserShare_FaildSign, "~/Default.aspx");
            }
            else
            {
                //个人信息
                string Personal_Name = string.Empty; //联系人
                string Personal_Email = string.Empty;//电子邮件
                string Personal_Province = string.Empty;//公司省份
                string  Personal_City= string.Empty;//公司城市
                string Personal_Address = string.Empty;//公司地址
                string Personal_Code = string.Empty;//公司邮编
                string Personal_Mobile = string.Empty; //手机
                string Personal_Phone = string.Empty;//联系电话


                // user_id is used below twice: to look up an existing binding and as the base of a
                // new local user name.
                string userId = Request.QueryString["user_id"];
                string notifyId = Request.QueryString["notify_id"];
                // Each optional profile field is copied whenever its key is present in the query
                // string. Otherwise the field keeps its empty-string start value, so an absent
                // field never reaches the contact record as null.
                if ((Request.QueryString["real_name"] !=null)
                    ||!string.IsNullOrEmpty(Request.QueryString["real_name"]))
                {
                    Personal_Name =Request.QueryString["real_name"];
                }

                if ((Request.QueryString["email"] != null)
                    || !string.IsNullOrEmpty(Request.QueryString["email"]))
                {
                    Personal_Email = Request.QueryString["email"];
                }

                if ((Request.QueryString["province"] != null)
                    || !string.IsNullOrEmpty(Request.QueryString["province"]))
                {
                    Personal_Province = Request.QueryString["province"];
                }

                if ((Request.QueryString["city"] != null)
                    || !string.IsNullOrEmpty(Request.QueryString["city"]))
                {
                    Personal_City = Request.QueryString["city"];
                }

                if ((Request.QueryString["address"] != null)
                    || !string.IsNullOrEmpty(Request.QueryString["address"]))
                {
                    Personal_Address = Request.QueryString["address"];
                }

                if ((Request.QueryString["zip"] != null)
                    || !string.IsNullOrEmpty(Request.QueryString["zip"]))
                {
                    Personal_Code = Request.QueryString["zip"];
                }

                if ((Request.QueryString["mobile"] != null)
                    || !string.IsNullOrEmpty(Request.QueryString["mobile"]))
                {
                    Personal_Mobile = Request.QueryString["mobile"];
                }

                if ((Request.QueryString["phone"] != null)
                    || !string.IsNullOrEmpty(Request.QueryString["phone"]))
                {
                    Personal_Phone = Request.QueryString["phone"];
                }

                //首先判断支付宝用户是否存在
                if (Users.ExistsAlipayUserID(userId))
                {
                    // An account already bound to this user_id is signed in without any password
                    // step. The signature check above is the only gate on this branch.
                    UserInfo theuser = Users.GetByAliapyUserID(userId);

                    //直接登录
                    bool forever = false;
                    DateTime issueDate = DateTime.Now;

                    DateTime validateDate = DateTime.Now;

                    forever = false;
                    // The validity passed to CreateUserCookie is one day after issue; a ticket
                    // issued at 10:00 today is valid until 10:00 tomorrow. The ticket itself is
                    // non-persistent and carries DateTime.MaxValue as its expiry.
                    validateDate = issueDate.AddDays(1); 

                    UserPrincipal user = new UserPrincipal();
                    user.UserName = theuser.UserName;
                    user.UserCulture = theuser.UserCultureName;
                    user.LastPassword = theuser.LastPassword;

                    // The ticket's user data is the serialized UserPrincipal, so the cookie
                    // carries the account's name, culture and LastPassword.
                    FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(1, theuser.UserName, issueDate, DateTime.MaxValue,
                        forever,
                        user.SerializeToString());

                    ManageCookies.CreateUserCookie(ticket, forever, validateDate);

                    Session["UserName"] = theuser.UserName;

                    // Session["UserName"] is set before the redirect to the configured cart page.
                    // The return stops a bound account from reaching the registration code below.
                    DynamicPage.DynamicResponseRedirect("~/Shop/"+SiteConfig.ShopConfig.ShoppingCartPage);
                    return;
                }

                //以下操作是关联账户操作,首先注册用户并绑定用户账户ID
                UserInfo info = new UserInfo();

                ContacterInfo contacterInfo = new ContacterInfo();

                UserConfig userConfig = SiteConfig.UserConfig;
                //判断用户名是否已经存在
                bool isExistsUserName = false;
                string userPwd = DataSecurity.MakeRandomString(8);

                string userPassword = userPwd;
                // The new user name is the Alipay user_id with single quotes removed. The string
                // from DataSecurity.MakeRandomString(8) is used as both UserPassword and
                // LastPassword, and is also sent to the external services.
                string userName = userId.Replace("'", "");
                string lastPassword = userPwd;


                info.Email = Personal_Email;

                //判断是否允许相同姓名
                info.UserName = userName;
                // When that name is already taken, "_PE" is appended (u123 becomes u123_PE).
                // isExistsUserName is set to true so the return page is told about the rename.
                if(Users.Exists(userName)){

                    info.UserName = userName + "_PE";
                    isExistsUserName = true;
                }


                info.UserPassword = userPwd;
                info.Status = UserStatus.Normal;
                info.RegTime = DateTime.Now;
                info.JoinTime = DateTime.Now;
                info.FaceWidth = 0;
                info.FaceHeight = 0;
                info.PrivacySetting = 0;
               
                info.GroupId = userConfig.GroupId;
                info.JoinTime = DateTime.Now;
                info.RegTime = DateTime.Now;
                info.UserPoint = 0;
                info.IsInheritGroupRole = true;
                info.Status = UserStatus.Normal;
                info.LastPassword = lastPassword;

                // AlipayUserID stores the same user_id that Users.ExistsAlipayUserID is queried
                // with at the top of this branch.
                info.AlipayUserID = userId;

               
                
                contacterInfo.TrueName = Personal_Name;
                contacterInfo.Province = Personal_Province;
                contacterInfo.City = Personal_City;
                contacterInfo.Address = Personal_Address; //公司地址
                contacterInfo.ZipCode = Personal_Code; //邮编
                contacterInfo.HomePhone = Personal_Phone;//支付宝电话
                contacterInfo.Mobile = Personal_Mobile;//支付宝手机

                // Enum.Parse accepts a numeric string, so Sex and Marriage get the members whose
                // value is 0 and UserType gets the member whose value is 1. Income and Education
                // are set to -1.
                contacterInfo.Sex = (UserSexType)Enum.Parse(typeof(UserSexType), "0");
                contacterInfo.Marriage = (UserMarriageType)Enum.Parse(typeof(UserMarriageType), "0");
                contacterInfo.Income = -1; 
                                contacterInfo.Education = -1;
                contacterInfo.ClientId = 0;
                contacterInfo.ParentId = 0;
                contacterInfo.CreateTime = DateTime.Now;
                contacterInfo.Owner = "";
                contacterInfo.UserType =(ContacterType) Enum.Parse(typeof(ContacterType), "1");
                contacterInfo.UpdateTime = DateTime.Now;
                 // The contact record's UserName is the Alipay email, not the local user name
                 // stored on info.
                 contacterInfo.UserName = Personal_Email;
                 contacterInfo.Birthday =null;


                string errString = "";

                #region API通信
                //判断是否启用API
                if (ApiData.IsAPiEnable())
                {
                    // When the external API is enabled, the user is registered there first, with
                    // the plain generated password. Any reply other than the exact string "true"
                    // is shown as an error, followed by the Shop_FastRegister_RegUser_ErrorMessage
                    // text.
                    errString = ApiFunction.RegUser(
                   info.UserName
                          , userPassword
                          , info.Question
                          , info.Answer
                          , info.Email
                          , contacterInfo.TrueName
                          , contacterInfo.Sex.ToString()
                          , contacterInfo.Birthday.ToString()
                          , contacterInfo.QQ
                          , contacterInfo.Msn
                          , contacterInfo.Mobile
                          , contacterInfo.OfficePhone
                          , contacterInfo.Province
                          , contacterInfo.City
                          , contacterInfo.Address
                          , contacterInfo.ZipCode
                          , contacterInfo.Homepage
                          );

                    if (errString != "true")
                    {
                        WriteErrMsg(errString + DynamicPageResources.Shop_FastRegister_RegUser_ErrorMessage);
                    }

                    // errString is then overwritten with the RegLogOn reply. That reply is what
                    // gets appended to the mail success messages further down.
                    errString = ApiFunction.RegLogOn(
                            info.UserName
                            , userPassword
                            , "1"
                            );

                }
                #endregion

                #region UC通信
                if (API_UC.IsAPiEnable())
                {
                    // DataConverter.CLng converts the UC reply, and a positive value counts as
                    // success. Values -1 to -3 give the user-name message, -4 to -6 the email
                    // message, and 0 or anything below -6 the generic failure text.
                    int ssoid = DataConverter.CLng(API_UC_Client.uc_user_register(info.UserName, userPassword, info.Email));
                    if (ssoid <= 0)
                    {
                        switch (ssoid)
                        {
                            case -3:
                            case -2:
                            case -1:
                                WriteErrMsg(DynamicPageResources.User_Register_CheckUserName);
                                break;
                            case -6:
                            case -5:
                            case -4:
                                WriteErrMsg("Email已存在或Email格式错误");
                                break;
                            default:
                                WriteErrMsg("注册失败,请联系管理员");
                                break;
                        }
                    }
                }
                #endregion

                //判断是否以发送验证邮件
                if (userConfig.EmailCheckReg)
                {
                    // Status starts as Normal, and these three checks override it in order. Email
                    // checking alone gives UnCheckForEmail plus a 10-character CheckNum drawn from
                    // the listed characters. Admin checking alone gives UnCheckForAdmin, and both
                    // together end as UnAudited.
                    info.Status = UserStatus.UnCheckForEmail;
                    info.CheckNum = DataSecurity.MakeRandomString("abcdefghijklmnopqrstuvwxyz0123456789_", 10);
                }
                if (userConfig.AdminCheckReg)
                {
                    info.Status = UserStatus.UnCheckForAdmin;
                }
                if (userConfig.EmailCheckReg && userConfig.AdminCheckReg)
                {
                    info.Status = UserStatus.UnAudited;
                }

                //开通时间
                info.EndTime = DateTime.Now;

                //初始化用户资金为0元
                info.Balance = 0;


                //注册新用户
                if (Users.Add(info, contacterInfo))
                {
                    //增加金钱
                    if (userConfig.PresentMoney != 0)
                    {
                        // Every gift runs only after Users.Add returns true, and uses info.UserId
                        // as it stands after that call. Money is skipped when PresentMoney is 0.
                        // If Add returns false, nothing else in this method runs.
                        IEncourageStrategy<decimal> encourageStrategy = new UserMoney();
                        encourageStrategy.IncreaseForUsers(info.UserId.ToString(), (decimal)userConfig.PresentMoney, "注册时赠送的金钱", true, "注册时赠送的金钱");
                    }

                    //增加有效期
                    if (userConfig.PresentValidNum != 0)
                    {
                        // A PresentValidNum of -1 becomes 9999. Otherwise PresentValidUnit scales
                        // it: unit 1 or any unknown unit keeps it as is, 2 multiplies by 30 and 3
                        // by 365. For example, 2 with unit 3 gives 730.
                        int increaseValidNum = 0;
                        if (userConfig.PresentValidNum == -1)
                        {
                            increaseValidNum = 9999;
                        }
                        else
                        {
                            switch (userConfig.PresentValidUnit)
                            {
                                case 1:
                                    increaseValidNum = userConfig.PresentValidNum;
                                    break;
                                case 2:
                                    increaseValidNum = userConfig.PresentValidNum * 30;
                                    break;
                                case 3:
                                    increaseValidNum = userConfig.PresentValidNum * 365;
                                    break;
                                default:
                                    increaseValidNum = userConfig.PresentValidNum;
                                    break;
                            }
                        }
                        IEncourageStrategy<int> encourageStrategy = new UserDate();
                        encourageStrategy.IncreaseForUsers(info.UserId.ToString(), increaseValidNum, "注册时赠送有效期", true, "注册时赠送有效期");
                    }

                    //增加点卷
                    if (userConfig.PresentPoint != 0)
                    {
                        // Points are granted only when PresentPoint is non-zero. The experience
                        // update below runs on every successful registration, even when PresentExp
                        // is 0.
                        IEncourageStrategy<int> encourageStrategy = new UserPoint();
                        encourageStrategy.IncreaseForUsers(info.UserId.ToString(), userConfig.PresentPoint, "注册时赠送点券", true, "注册时赠送点券");
                    }

                    //增加积分
                    int presentExp = (int)SiteConfig.UserConfig.PresentExp;
                    UserExpLogInfo userExpLogInfo = new UserExpLogInfo(presentExp, 1, info.UserName, "新会员注册赠送积分", false);
                    Users.UpdateUserExp(userExpLogInfo);

                    
                    //发送邮箱验证
                    if (userConfig.EmailCheckReg && !string.IsNullOrEmpty(info.Email))
                    {
                        // The mail is sent only when email checking is on and the Alipay email is
                        // non-empty. The template's {$CheckNum} and {$CheckUrl} placeholders are
                        // filled with the check code and a link. The link is built from the
                        // request's scheme and host, BasePath, User/RegisterCheck.aspx, the
                        // URL-encoded user name and the CheckNum.
                        SmtpMailSender ms = new SmtpMailSender
                        {
                            MailBody = userConfig.EmailOfRegCheck.ToString().Replace("{$CheckNum}", info.CheckNum).Replace("{$CheckUrl}", Request.Url.GetLeftPart(UriPartial.Authority) + BasePath + "User/RegisterCheck.aspx?UserName=" + HttpUtility.UrlEncode(info.UserName) + "&CheckNum=" + info.CheckNum),
                            FromName = SiteConfig.SiteInfo.SiteName,
                            IsBodyHtml = true,
                            Subject = SiteConfig.SiteInfo.SiteName + "网站会员注册验证码",
                            MailToAddressList = { new System.Net.Mail.MailAddress(info.Email) }
                        };

                        // The message shown depends on whether Send returned MailState.Success.
                        // Both versions append the RegLogOn reply held in errString.
                        if (ms.Send() == MailState.Success)
                        {
                            WriteSuccessMsg(DynamicPageResources.Shop_FastRegister_MailSend_OK_Message + errString, "../Default.aspx");
                        }
                        else
                        {
                            WriteSuccessMsg(DynamicPageResources.Shop_FastRegister_MailSend_Failure_Message + errString, "../Default.aspx");
                        }
                    }

                    // Here Status is still Normal only when neither review flag is set, and only
                    // then is a sign-in cookie issued. This cookie's validity argument is
                    // DateTime.Now, not the one day used for a bound account.
                    if (info.Status == UserStatus.Normal)
                    {
                        DradeZo.Framework.Components.UserPrincipal user = new DradeZo.Framework.Components.UserPrincipal();
                        user.UserName = info.UserName;
                        user.UserCulture = info.UserCultureName;
                        user.LastPassword = info.LastPassword;

                        FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(1, info.UserName, DateTime.Now, DateTime.MaxValue,
                            false,
                            user.SerializeToString());
                        ManageCookies.CreateUserCookie(ticket, false, DateTime.Now);

                    }

                    // The generated password is kept in Session["AlipayUserPassword"].
                    // Alipay_UserReturn.aspx receives the final user name and isExistsUserName,
                    // which bool formatting writes as True or False.
                    Session["AlipayUserPassword"] = info.UserPassword;
                    WriteSuccessMsg("支付宝用户一站式登录成功!", "~/PayOnline/Alipay_UserReturn.aspx?userName=" + info.UserName + "&isExistsUserName="+ isExistsUserName);
                    return;
                }
            }
        }
    }
}
