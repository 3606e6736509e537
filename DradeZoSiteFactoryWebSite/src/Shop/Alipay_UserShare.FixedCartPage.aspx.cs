/*
 * Checks the return from Alipay's shared login and then signs in or registers the Alipay user. It
 * rebuilds an MD5 signature from the query string and the key taken from the Alipay platform
 * record, and acts on the user_id only when that signature matches the incoming sign. A user_id
 * already tied to an account gets a one-day forms-authentication cookie, a session entry and a
 * redirect to the shopping cart. An unknown user_id becomes a new account built from the returned
 * profile fields, is optionally registered on the remote and UC interfaces, receives the
 * configured registration gifts, and is signed in only if no email or admin check leaves it
 * pending.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.SiteFactory.Web;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Model.Accessories;
using System.Text;
using DradeZo.SiteFactory.Bll;
using System.Net.Mail;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components.Enumerations;
using DradeZo.Api;
using DradeZo.Framework.Components.SmtpMail;
using DradeZo.Framework.Components.SmtpMail.Modules.DradeZo;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Bll.Crm;
namespace DradeZo.SiteFactory.WebSite.Shop
{
    /// <summary>
    /// Page whose only work happens in Page_Load, reading the query string Alipay redirects back
    /// with.
    /// </summary>
    public class Alipay_UserShare : DynamicPage
    {
        protected HtmlForm form1;

        /// <summary>
        /// The two regions run in order: the signature values are built first, and the sign-in or
        /// registration branch is reached only when mysign equals the sign parameter.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            #region (第一步) 由支付宝返回的参数获取




            #region 获取支付宝的返回参数


            PayPlatformInfo PayPlatformItems = PayPlatform.GetPayPlatformById(8);//AliPay的值为8
            
            // The platform record's MD5 field holds two values separated by '|'. Only the first
            // part becomes the signing key, so "k|p" gives the key "k".
            string partner = PayPlatformItems.MD5;
            string[] sch_mer1 = partner.Split('|');
            
            string key = string.Empty;

            // Any other number of parts, such as 1 or 3, leaves key empty and shows the not-opened
            // message pointing to the home page.
            if (sch_mer1.Length == 2)
            {
                key = sch_mer1[0].ToString();
            }
            else
            {
                WriteErrMsg(GetGlobalDynamicPage("Alipay_UserShare_UnOpen"), "~/Default.aspx");
            }

            //初始化

            String input_charset = "utf-8";


            #endregion


            #region 验证签名


            // !<--使用支付宝提供的签名验证方法 -->!

            System.Collections.Specialized.NameValueCollection coll;
            //获得返回的参数集合
            coll = Request.QueryString;
            //获得返回的参数集合数组
            String[] requestarr = coll.AllKeys;
            //进行排序
            string[] Sortedstr = AliPay.BubbleSort(requestarr);

            //构造待md5摘要字符串
            StringBuilder prestr = new StringBuilder();
            for (int i = 0; i < Sortedstr.Length; i++)
            {
                if (Request.QueryString[Sortedstr[i]] != "" && Sortedstr[i] != "sign" && Sortedstr[i] != "sign_type")
                {
                    if (prestr.Length > 0)
                    {
                        prestr.Append("&");
                    }
                    prestr.Append(Sortedstr[i] + "=" + Request.QueryString[Sortedstr[i]]);
                }
            }
            // The key is appended straight after the last pair with no separator, so the MD5 input
            // is the pairs followed by the key. GetMD5 then digests that string using the utf-8
            // charset set above.
            prestr.Append(key);

            // ! <--生成，参数的md5摘要 -->!
            string mysign = AliPay.GetMD5(prestr.ToString(), input_charset);

            // !<--获取，支付宝的反馈参数中sign并与本地的md5摘要作比较，验证通知是否为支付宝发出的合法消息 -->!

            string sign = Request.QueryString["sign"];

            #endregion

            #endregion


            #region (第二步) 登录或注册用户


            string real_name = string.Empty;
            string email = string.Empty;
            string province = string.Empty;
            string city = string.Empty;
            string address = string.Empty;
            string zip = string.Empty;
            string mobile = string.Empty;
            string phone = string.Empty;

            string user_id = Request.QueryString["user_id"];
            string notify_id =Request.QueryString["notify_id"];

            UserInfo info = new UserInfo();
            ContacterInfo contInfo = new ContacterInfo();
            UserConfig sc = SiteConfig.UserConfig;
            String RegMsg = "";
            // Each profile field is copied only when its parameter is present. A missing parameter
            // leaves the local as string.Empty, so the contact record gets empty strings rather
            // than null.
            if (Request.QueryString["real_name"] != null || !string.IsNullOrEmpty(Request.QueryString["real_name"]))
            {
                real_name = Request.QueryString["real_name"];
            }
            if (Request.QueryString["email"] != null || !string.IsNullOrEmpty(Request.QueryString["email"]))
            {
                email = Request.QueryString["email"];
            }
            if (Request.QueryString["province"] != null || !string.IsNullOrEmpty(Request.QueryString["province"]))
            {
                province = Request.QueryString["province"];
            }
            if (Request.QueryString["city"] != null || !string.IsNullOrEmpty(Request.QueryString["city"]))
            {
                city = Request.QueryString["city"];
            }
            if (Request.QueryString["address"] != null || !string.IsNullOrEmpty(Request.QueryString["address"]))
            {
                address = Request.QueryString["address"];
            }
            if (Request.QueryString["zip"] != null || !string.IsNullOrEmpty(Request.QueryString["zip"]))
            {
                zip = Request.QueryString["zip"];
            }
            if (Request.QueryString["mobile"] != null || !string.IsNullOrEmpty(Request.QueryString["mobile"]))
            {
                mobile = Request.QueryString["mobile"];
            }
            if (Request.QueryString["phone"] != null || !string.IsNullOrEmpty(Request.QueryString["phone"]))
            {
                phone = Request.QueryString["phone"];
            }

            // Plain string comparison of the local digest with the sign parameter. Login and
            // registration both depend on this match; otherwise the else branch shows the
            // failed-signature message.
            if (mysign == sign)
            {       
                // When the Alipay user_id is already stored on an account, the user is only signed
                // in, and no profile field from this request is written back.
                if (Users.ExistsAlipayUserID(user_id) == true)
                {
                    UserInfo u = Users.GetByAliapyUserID(user_id);

                    //上面把所有获取参数的关键代码写完了，下面是最关键的，登录方法。 
                    bool persist = false;//这个参数表示是否是永久性登录,如果是,则为true
                    DateTime issueDate = DateTime.Now; //现在登录的时间存入cookie
                    DateTime expiration = DateTime.Now;
                    persist = false;
                    Double _CookieTimeout = 1;//cookies超时时间，单位：天
                    // The ticket lives one day from issue, so a ticket issued at 10:00 expires at
                    // 10:00 the next day. persist stays false.
                    expiration = issueDate.AddDays(_CookieTimeout);

                    //创建用户票据子类 
                    UserPrincipal Holder = new UserPrincipal();
                    Holder.UserName = u.UserName;
                    Holder.UserCulture = u.UserCultureName;
                    Holder.LastPassword = u.LastPassword;
                    //设置用户票据 
                    FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(1, u.UserName, issueDate, expiration, persist, Holder.SerializeToString());
                    //创建登录用户的cookie 
                    ManageCookies.CreateUserCookie(ticket, persist, expiration);

                    // The user name is also kept in session before the redirect to the cart.
                    Session["UserName"] = u.UserName;


                    Page.Response.Redirect("~/Shop/ShoppingCart.aspx");
                }
                else
                {
                    // New account: both UserName and AlipayUserID are set to the Alipay user_id,
                    // and both password fields get empty strings. Status starts as Normal and may
                    // be overridden by the check settings further down.
                    info.Email = email;
                    info.UserName = user_id;
                    info.UserPassword = "";
                    info.Status = UserStatus.Normal;
                    info.RegTime = DateTime.Now;
                    info.JoinTime = DateTime.Now;
                    info.FaceWidth = 0;
                    info.FaceHeight = 0;
                    info.PrivacySetting = 0;       
                    info.GroupId = sc.GroupId;
                    info.JoinTime = DateTime.Now;
                    info.RegTime = DateTime.Now;
                    info.UserExp = (int)sc.PresentExp;
                    info.UserPoint = 0;
                    info.IsInheritGroupRole = true;
                    info.Status = UserStatus.Normal;
                    info.LastPassword = RegMsg;
                    info.AlipayUserID = user_id;
                    contInfo.TrueName = real_name;
                    contInfo.Province = province;
                    contInfo.City = city;
                    contInfo.Address = address;
                    contInfo.ZipCode = zip;
                    contInfo.HomePhone = phone;
                    contInfo.Mobile = mobile;
                    contInfo.Sex = (UserSexType)Enum.Parse(typeof(UserSexType), "0");
                    contInfo.Marriage = (UserMarriageType)Enum.Parse(typeof(UserMarriageType), "0");
                    contInfo.Income =-1;
                    contInfo.Education =-1;
                    contInfo.ClientId = 0;
                    contInfo.ParentId = 0;
                    contInfo.CreateTime = DateTime.Now;
                    contInfo.Owner ="";
                    contInfo.UserType =ContacterType.Personal;
                    contInfo.UpdateTime = DateTime.Now;
                    // The contact record's UserName is the returned email, not the user_id used as
                    // the account's user name.
                    contInfo.UserName = email;
                    contInfo.Birthday = null;
                    string returnStr = "";




                    #region 调用远程帝国接口

                    // When the remote interface is enabled, the user is registered there first.
                    // Any reply other than "true" is shown with an error text. returnStr is then
                    // replaced by the RegLogOn result, which is appended to the mail-sent messages
                    // later.
                    if (ApiData.IsAPiEnable())
                    {
                        returnStr = ApiFunction.RegUser(info.UserName, RegMsg, info.Question, info.Answer, info.Email, contInfo.TrueName, contInfo.Sex.ToString(), contInfo.Birthday.ToString(), contInfo.QQ, contInfo.Msn, contInfo.Mobile, contInfo.OfficePhone, contInfo.Province, contInfo.City, contInfo.Address, contInfo.ZipCode, contInfo.Homepage);
                        if (returnStr != "true")
                        {
                            WriteErrMsg(returnStr + GetGlobalDynamicPage("Shop_FastRegister_RegUser_ErrorMessage"));
                        }
                        returnStr = ApiFunction.RegLogOn(info.UserName, RegMsg, "1");
                    }

                    if (API_UC.IsAPiEnable())
                    {
                        // The UC registration result is converted with CLng. Values of zero or
                        // below map to messages: -1 to -3 give the user-name text, -4 to -6 the
                        // email text, and anything else a general failure.
                        int ucResult = DataConverter.CLng(API_UC_Client.uc_user_register(info.UserName, RegMsg, info.Email));
                        if (ucResult <= 0)
                        {
                            switch (ucResult)
                            {
                                case -1:
                                case -2:
                                case -3:
                                    WriteErrMsg(GetGlobalDynamicPage("User_Register_CheckUserName"));
                                    break;
                                case -4:
                                case -5:
                                case -6:
                                    WriteErrMsg("Email已存在或Email格式错误");
                                    break;
                                default:
                                    WriteErrMsg("注册失败,请联系管理员");
                                    break;
                            }
                        }
                    }
                    #endregion

                    // The last matching if wins. An email check alone gives EmailUnChecked, an
                    // admin check alone gives AdminUnChecked, both give UnChecked, and neither
                    // keeps Normal.
                    if (sc.EmailCheckReg)
                    {
                        info.Status = UserStatus.EmailUnChecked;
                        // The check number is 10 random characters drawn from lowercase letters,
                        // digits and underscore, and it is later placed in the verification mail.
                        info.CheckNum = DataSecurity.MakeRandomString("abcdefghijklmnopqrstuvwxyz0123456789_", 10);
                    }
                    if (sc.AdminCheckReg)
                    {
                        info.Status = UserStatus.AdminUnChecked;
                    }
                    if (sc.EmailCheckReg && sc.AdminCheckReg)
                    {
                        info.Status = UserStatus.UnChecked;
                    }
                    info.EndTime = DateTime.Now;
                    info.Balance = 0;

                    // Gifts, mail and sign-in run only when Users.Add reports success. Each gift
                    // call identifies the user by info.UserId converted to a string.
                    if (Users.Add(info,contInfo))
                    {
                        // 发放赠送的金钱
                        if (sc.PresentMoney != 0)
                        {
                            IEncourageStrategy<decimal> ieMoney = new DradeZo.SiteFactory.Bll.UserManage.UserMoney();

                            ieMoney.IncreaseForUsers(info.UserId.ToString(), (decimal)sc.PresentMoney, "注册时赠送的金钱", true, "注册时赠送的金钱");
                        }

                        // 发放赠送的有效期
                        if (sc.PresentValidNum != 0)
                        {
                            int presentValidNum = 0;
                            // A configured -1 becomes 9999. Otherwise the count is scaled by unit:
                            // 1 keeps it as is, 2 multiplies by 30, 3 multiplies by 365, and any
                            // other unit keeps it as is. For PresentValidNum 2 and unit 3 the
                            // result is 730.
                            if (sc.PresentValidNum == -1)
                            {
                                presentValidNum = 9999;
                            }
                            else
                            {
                                switch (sc.PresentValidUnit)
                                {
                                    case 1:
                                        presentValidNum = sc.PresentValidNum;
                                        break;
                                    case 2:
                                        presentValidNum = sc.PresentValidNum * 30;
                                        break;
                                    case 3:
                                        presentValidNum = sc.PresentValidNum * 365;
                                        break;
                                    default:
                                        presentValidNum = sc.PresentValidNum;
                                        break;
                                }
                            }
                            IEncourageStrategy<int> ieDate = new DradeZo.SiteFactory.Bll.UserManage.UserDate();
                            ieDate.IncreaseForUsers(info.UserId.ToString(), presentValidNum, "注册时赠送有效期", true, "注册时赠送有效期");
                        }

                        // 发放赠送的点券
                        if (sc.PresentPoint != 0)
                        {
                            IEncourageStrategy<int> iePoint = new DradeZo.SiteFactory.Bll.UserManage.UserPoint();
                            iePoint.IncreaseForUsers(info.UserId.ToString(), sc.PresentPoint, "注册时赠送点券", true, "注册时赠送点券");
                        }

                        if (sc.EmailCheckReg && !string.IsNullOrEmpty(info.Email))//如果开启了会员注册Email验证功能
                        {
                            SmtpMailSender SmtpMail = new SmtpMailSender();
                            SmtpMail.IsBodyHtml = true;
                            SmtpMail.FromName = SiteConfig.SiteInfo.SiteName;
                            SmtpMail.MailToAddressList.Add(new MailAddress(info.Email));
                            // In the template, {$CheckNum} becomes the check number and
                            // {$CheckUrl} becomes scheme and host, plus BasePath, plus the
                            // RegisterCheck page carrying the URL-encoded user name and the check
                            // number.
                            SmtpMail.MailBody = sc.EmailOfRegCheck.Replace("{$CheckNum}", info.CheckNum).Replace("{$CheckUrl}", Request.Url.GetLeftPart(UriPartial.Authority) + BasePath + "User/RegisterCheck.aspx?UserName=" + HttpUtility.UrlEncode(info.UserName) + "&CheckNum=" + info.CheckNum);
                            SmtpMail.Subject = SiteConfig.SiteInfo.SiteName + "网站会员注册验证码";
                            // Both outcomes call WriteSuccessMsg toward the home page. Only the
                            // message text differs, and returnStr is appended to it.
                            if (SmtpMail.Send() == MailState.Success)
                            {
                                WriteSuccessMsg(BasePage.GetGlobalDynamicPage("Shop_FastRegister_MailSend_OK_Message") + returnStr, "../Default.aspx");
                            }
                            else
                            {
                                WriteSuccessMsg(BasePage.GetGlobalDynamicPage("Shop_FastRegister_MailSend_Failure_Message") + returnStr, "../Default.aspx");
                            }
                        }
                        // Only an account the check settings left as Normal gets a ticket. The
                        // ticket is valid for 60 minutes, and the cookie is created with the
                        // current time as its expiration argument.
                        if (info.Status == UserStatus.Normal)//如果不需要Email验证或者管理员验证,则不需要重新登录，也不需要验证修改。
                        {
                            UserPrincipal Holder = new UserPrincipal();
                            Holder.UserName = info.UserName;
                            Holder.UserCulture = info.UserCultureName;
                            Holder.LastPassword = info.LastPassword;
                            //设置用户票据 
                            FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(1, info.UserName, DateTime.Now, DateTime.Now.AddMinutes(60), false, Holder.SerializeToString());
                            //创建登录用户的cookie 
                            ManageCookies.CreateUserCookie(ticket, false, DateTime.Now);
                        }
                        // Reached after the optional mail and ticket steps, whatever the status;
                        // this message points to the shopping cart.
                        WriteSuccessMsg("支付宝用户一站式登录成功!", "~/Shop/ShoppingCart.aspx");
                }
                }
            }
            else
            {
                // Reached when the local digest and the sign parameter differ.
                WriteErrMsg(GetGlobalDynamicPage("Aliapy_UserShare_FaildSign"), "~/Default.aspx");
            }
            
            #endregion

        }
    }
}
