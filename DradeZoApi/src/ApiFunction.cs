/*
 * Static entry points that each run one user operation through ApiData. Most create a fresh
 * ApiData, fill the action, username, syskey and operation-specific rows, then call
 * PrepareXml(true) and SendPost, reporting failure as false or as ErrMsg text and success as true
 * or "true". RegLogOn and LogOff post nothing themselves: they produce script tags whose src
 * carries the values to each configured URL, so the visitor's browser makes those calls.
 */
using System;
using System.Globalization;
using System.Text;
using System.Web;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;

namespace DradeZo.Api
{
    public static class ApiFunction
    {
        /// <summary>
        /// 检测EMAIL.功能检测用户邮箱是否重复
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="email">用户EMAIL</param>
        public static bool CheckEmail(string userName, string email)
        {

            // Each call builds a new ApiData, which needs a current HTTP request and rereads the
            // cached config.
            var oApiData = new ApiData();

            oApiData.SpeItems[ApiData.Action, 1] = "checkemail";
            oApiData.SpeItems[ApiData.UserName, 1] = userName;
            oApiData.SpeItems[ApiData.Email, 1] = email;
            // PrepareXml writes this value into the document, and SendPost then recomputes it from
            // the username found there with the same formula.
            oApiData.SpeItems[ApiData.Syskey, 1] = StringHelper.MD5GB2312(userName + oApiData.ApiKey).Substring(8, 16);

            oApiData.PrepareXml(true);
            oApiData.SendPost();
            // False covers both a server that reported a non-zero status and an unreadable reply;
            // for a failure after the first URL, SendPost has already posted deletes to the
            // earlier ones.
            if (oApiData.FoundErr)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检测用户名.功能检测用户是否重复
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="email">用户EMAIL</param>
        public static bool CheckName(string userName, string email)
        {

            var oApiData = new ApiData();

            oApiData.SpeItems[ApiData.Action, 1] = "checkname";
            oApiData.SpeItems[ApiData.UserName, 1] = userName;
            // The email row is sent along with the name even for this check.
            oApiData.SpeItems[ApiData.Email, 1] = email;
            oApiData.SpeItems[ApiData.Syskey, 1] = StringHelper.MD5GB2312(userName + oApiData.ApiKey).Substring(8, 16);

            oApiData.PrepareXml(true);
            oApiData.SendPost();
            if (oApiData.FoundErr)
            {
                return false;
            }
            return true;
        }

        ///<summary>
        ///删除用户.功能删除指定用户
        ///</summary>
        ///<param name="userName">用户名</param>
        public static string DeleteUsers(string userName)
        {
            // 接受主域传递过来的username进行用户删除。
            userName = userName.Replace("'", "");

            // Single quotes are stripped first; a name that ends up empty returns "false" without
            // any request.
            if (string.IsNullOrEmpty(userName))
            {
                return "false";
            }

            var oApiData = new ApiData();

            oApiData.SpeItems[ApiData.Action, 1] = "delete";
            oApiData.SpeItems[ApiData.UserName, 1] = userName;
            oApiData.SpeItems[ApiData.Syskey, 1] = StringHelper.MD5GB2312(userName + oApiData.ApiKey).Substring(8, 16);

            oApiData.PrepareXml(true);
            oApiData.SendPost();
            if (oApiData.FoundErr)
            {
                // On failure the caller gets the ErrMsg text rather than "false", so only the
                // string "true" means success.
                return oApiData.ErrMsg;
            }
            return "true";
        }

        /// <summary>
        /// 锁定与解锁.功能锁定与解锁指定用户
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="userstatus">账户状态</param>
        public static bool LockUser(string userName, int userstatus)
        {

            var oApiData = new ApiData();

            oApiData.SpeItems[ApiData.Action, 1] = "lock";
            oApiData.SpeItems[ApiData.UserName, 1] = userName;
            // The account state travels in the status element, the same element whose reply value
            // "0" means success.
            oApiData.SpeItems[ApiData.Status, 1] = userstatus.ToString(CultureInfo.CurrentCulture);
            oApiData.SpeItems[ApiData.Syskey, 1] = StringHelper.MD5GB2312(userName + oApiData.ApiKey).Substring(8, 16);

            oApiData.PrepareXml(true);
            oApiData.SendPost();
            if (oApiData.FoundErr)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 登录.功能验证用户登录信息
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="password">密码</param>
        /// <param name="savecookie">登录状态</param>
        public static string LogOn(string userName, string password, string savecookie)
        {
            // 接受主域传递过来的username和password验证用户信息。
            // 接受主域传递过来的savecookie进行cookies设置。
            userName = userName.Replace("'", "");

            // LogOn returns "true", the empty-name message, or ErrMsg, so callers must compare
            // with "true" rather than test for a non-empty result.
            if (string.IsNullOrEmpty(userName))
            {
                return "用户名不能为空";
            }

            var oApiData = new ApiData();
            oApiData.SpeItems[ApiData.Action, 1] = "login";
            oApiData.SpeItems[ApiData.UserName, 1] = userName;
            oApiData.SpeItems[ApiData.Password, 1] = password;
            // savecookie is copied through as given, not checked or converted.
            oApiData.SpeItems[ApiData.Savecookie, 1] = savecookie;
            oApiData.SpeItems[ApiData.Syskey, 1] = StringHelper.MD5GB2312(userName + oApiData.ApiKey).Substring(8, 16);

            oApiData.PrepareXml(true);
            oApiData.SendPost();
            if (oApiData.FoundErr)
            {
                return oApiData.ErrMsg;
            }
            return "true";
        }

        /// <summary>
        /// Makes no request itself: returns one script tag per configured URL for the caller to
        /// write into a page. The password is replaced by its full MD5GB2312 digest and the
        /// username is URL-encoded as GB2312, while syskey, digest and loginday are appended as
        /// they are.
        /// </summary>
        public static string RegLogOn(string userName, string password, string loginday)
        {
            var oApiData = new ApiData();
            string strss = "";
            oApiData.SpeItems[ApiData.UserName, 1] = userName;
            oApiData.SpeItems[ApiData.Password, 1] = StringHelper.MD5GB2312(password);
            oApiData.SpeItems[ApiData.Syskey, 1] = StringHelper.MD5GB2312(userName + oApiData.ApiKey).Substring(8, 16);

            foreach (string url in oApiData.Urls)
            {
                strss = strss + "<script type=\"text/javascript\" language=\"JavaScript\" src=\"" + url + "?syskey=" + oApiData.SpeItems[ApiData.Syskey, 1] + "&username=" + HttpUtility.UrlEncode(oApiData.SpeItems[ApiData.UserName, 1], Encoding.GetEncoding("GB2312")) + "&password=" + oApiData.SpeItems[ApiData.Password, 1] + "&savecookie=" + loginday + "\"></script>";
            }
            return strss;
        }

        public static void LogOff(string userName)
        {

            // Same script-tag scheme as RegLogOn, but with only syskey and username, written
            // straight to the current response, so it must run while page output is still being
            // produced.
            var oApiData = new ApiData();
            oApiData.SpeItems[ApiData.UserName, 1] = userName;
            oApiData.SpeItems[ApiData.Syskey, 1] = StringHelper.MD5GB2312(userName + oApiData.ApiKey).Substring(8, 16);

            foreach (string url in oApiData.Urls)
            {
                HttpContext.Current.Response.Write("<script type=\"text/javascript\" language=\"JavaScript\" src=\"" + url + "?syskey=" + oApiData.SpeItems[ApiData.Syskey, 1] + "&username=" + HttpUtility.UrlEncode(userName, Encoding.GetEncoding("GB2312")) + "\"></script>");
            }
        }

        ///<summary>
        ///用户注册.功能接受用户注册信息
        ///</summary>
        public static string RegUser(string name, string password, string question, string answer, string email, string trueName, string sex, string birthday, string qq, string msn, string mobile, string officePhone, string province, string city, string address, string zipCode, string homePage)
        {
            // Userstatus is fixed at "0", jointime is the server's current time in the current
            // culture's default format, and the IP comes from the current request context.
            var oApiData = new ApiData();
            oApiData.SpeItems[ApiData.Action, 1] = "reguser";
            oApiData.SpeItems[ApiData.Syskey, 1] = StringHelper.MD5GB2312(name + oApiData.ApiKey).Substring(8, 16);

            oApiData.SpeItems[ApiData.UserName, 1] = name;
            oApiData.SpeItems[ApiData.Password, 1] = password;
            oApiData.SpeItems[ApiData.Question, 1] = question;
            oApiData.SpeItems[ApiData.Answer, 1] = answer;
            oApiData.SpeItems[ApiData.Email, 1] = email;
            oApiData.SpeItems[ApiData.Userstatus, 1] = "0";
            oApiData.SpeItems[ApiData.Jointime, 1] = DateTime.Now.ToString();
            oApiData.SpeItems[ApiData.Userip, 1] = PEContext.Current.UserHostAddress;
            oApiData.SpeItems[ApiData.Truename, 1] = trueName;
            // Gender goes into the sex row via ExchangeGender, so "1" becomes "1", "0" becomes "2"
            // and anything else "0"; the gender row stays empty and keeps the template's text.
            oApiData.SpeItems[ApiData.Sex, 1] = ApiData.ExchangeGender(sex).ToString(CultureInfo.CurrentCulture);
            oApiData.SpeItems[ApiData.Birthday, 1] = birthday;
            oApiData.SpeItems[ApiData.QQ, 1] = qq;
            oApiData.SpeItems[ApiData.Msn, 1] = msn;
            oApiData.SpeItems[ApiData.Mobile, 1] = mobile;
            oApiData.SpeItems[ApiData.Telephone, 1] = officePhone;
            oApiData.SpeItems[ApiData.Province, 1] = province;
            oApiData.SpeItems[ApiData.City, 1] = city;
            oApiData.SpeItems[ApiData.Address, 1] = address;
            oApiData.SpeItems[ApiData.Zipcode, 1] = zipCode;
            oApiData.SpeItems[ApiData.Homepage, 1] = homePage;

            oApiData.PrepareXml(true);
            oApiData.SendPost();
            if (oApiData.FoundErr)
            {
                return oApiData.ErrMsg;
            }
            return "true";
        }

        /// <summary>
        /// 接受用户更新信息
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="password">密码</param>
        /// <param name="email">EMAIL</param>
        /// <param name="question">验证问题</param>
        /// <param name="answer">验证答案</param>
        /// <param name="truename">真实姓名</param>
        /// <param name="sex">性别</param>
        /// <param name="birthday">出生</param>
        /// <param name="qq">QQ</param>
        /// <param name="msn">MSN</param>
        /// <param name="mobile">手机</param>
        /// <param name="telephone">办公室电话</param>
        /// <param name="address">地址</param>
        /// <param name="zipcode">邮政编码</param>
        /// <param name="homepage">主页</param>
        public static string UpdateUser(string userName, string password, string email, string question, string answer, string truename, string sex, string birthday, string qq, string msn, string mobile, string telephone, string address, string zipcode, string homepage)
        {
            // Sends the same rows as RegUser except province and city, and resets userstatus to
            // "0" and jointime to the current time on every update.
            var oApiData = new ApiData();
            oApiData.SpeItems[ApiData.Action, 1] = "update";
            oApiData.SpeItems[ApiData.Syskey, 1] = StringHelper.MD5GB2312(userName + oApiData.ApiKey).Substring(8, 16);

            oApiData.SpeItems[ApiData.UserName, 1] = userName;
            oApiData.SpeItems[ApiData.Password, 1] = password;
            oApiData.SpeItems[ApiData.Question, 1] = question;
            oApiData.SpeItems[ApiData.Answer, 1] = answer;
            oApiData.SpeItems[ApiData.Email, 1] = email;
            oApiData.SpeItems[ApiData.Userstatus, 1] = "0";
            oApiData.SpeItems[ApiData.Jointime, 1] = DateTime.Now.ToString();
            oApiData.SpeItems[ApiData.Userip, 1] = PEContext.Current.UserHostAddress;
            oApiData.SpeItems[ApiData.Truename, 1] = truename;
            // Unlike RegUser, this fills the gender row through GenderToDV ("Female" gives "0",
            // anything else "1") and leaves the sex row empty.
            oApiData.SpeItems[ApiData.Gender, 1] = ApiData.GenderToDV(sex).ToString(CultureInfo.CurrentCulture);
            oApiData.SpeItems[ApiData.Birthday, 1] = birthday;
            oApiData.SpeItems[ApiData.QQ, 1] = qq;
            oApiData.SpeItems[ApiData.Msn, 1] = msn;
            oApiData.SpeItems[ApiData.Mobile, 1] = mobile;
            oApiData.SpeItems[ApiData.Telephone, 1] = telephone;
            oApiData.SpeItems[ApiData.Address, 1] = address;
            oApiData.SpeItems[ApiData.Zipcode, 1] = zipcode;
            oApiData.SpeItems[ApiData.Homepage, 1] = homepage;

            oApiData.PrepareXml(true);
            oApiData.SendPost();
            if (oApiData.FoundErr)
            {
                return oApiData.ErrMsg;
            }
            return "true";
        }
    }
}
