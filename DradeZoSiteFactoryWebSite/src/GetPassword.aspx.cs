/*
 * Runs a password-recovery wizard for either the login password or the pay password, showing one
 * PlaceHolder panel per step. A user first names the account; if it has a security question they
 * answer it with a validate code, otherwise they choose which password to recover and get an email
 * at once. Depending on UserGetPasswordType, a right answer either opens the reset panel on this
 * page and remembers the user in ViewState, or mails a link carrying username and sid while the
 * database keeps MD5(sid + "0" or "1") and a timestamp. Opening that link sends Page_Load through
 * CheckSafe to pick the reset panel, and both reset handlers check again through IsResetAllowed
 * before saving the new password and clearing the stored sid.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Components;
using DradeZo.Framework.Components.SmtpMail;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;
using Resources;

namespace DradeZo.SiteFactory.WebSite
{
    public partial class GetPassword : UserPage
    {
        /// <summary>
        /// Built again for every page instance, postbacks included, so each mail gets a fresh
        /// 10-character random string from the given alphabet; only its MD5 is ever used, as the
        /// sid placed in the link.
        /// </summary>
        protected string m_NewPassword = DataSecurity.MakeRandomString("abcdefghijklmnopqrstuvwxyz0123456789_*", 10);

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                Page.Title = DynamicPageResources.User_GetPassword_Page;
                PnlStep1.Visible = true;
                // With pay passwords turned off, the second item is removed from both radio lists,
                // so only the first option (value "0", the login-password path in both handlers)
                // is left to choose.
                if (!SiteConfig.ShopConfig.IsPayPassword)
                {
                    RadListPwdType.Items.RemoveAt(1);
                    RadPwdType.Items.RemoveAt(1);
                }

                string sid = RequestString("sid");
                string username = RequestString("username");
                // Both query values are needed to treat the request as an opened mail link; if
                // either is missing the page simply stays on step 1.
                if ((!string.IsNullOrEmpty(sid) && (!string.IsNullOrEmpty(username))))
                {
                    // CheckSafe runs twice here, and each call looks the user up and checks the
                    // hash again; -1 gives an error and sends the user back to the home page.
                    if (CheckSafe(sid, username) != -1)
                    {
                        PnlStep1.Visible = false;
                        if (CheckSafe(sid, username) == 0)
                        {
                            PnlStep3.Visible = true;
                            // The name goes into TxtUserName because BtnStep3_Click and
                            // btnChangePayPassword_Click read the account from that box, not from
                            // the query string.
                            TxtUserName.Text = username;
                        }
                        else
                        {
                            PalChangePayPassword.Visible = true;
                            TxtUserName.Text = username;
                        }
                    }
                    else
                    {
                        WriteErrMsg(DynamicPageResources.User_GetPassword_ErrMsg4, "../default.aspx");
                    }
                }
            }
        }

        /// <summary>
        /// 检查验证码是否安全，是否是通过正常渠道获得密码
        /// </summary>
        /// <param name="sid">安全字符串</param>
        /// <param name="username">用户名</param>
        /// <returns>-1=验证失败;0=正常的修改用户登录密码;1=正常的修改用户提现密码</returns>
        private int CheckSafe(string sid, string username)
        {
            // Returns -1 when the user is not found, has no request time, the request is older
            // than 7 whole days, or the sid matches neither suffix. Since elapsed.Days drops the
            // partial day, 7 days and 23 hours still passes. If the link carries S and the stored
            // value is MD5(S + "1"), the first compare fails and the second returns 1. Any
            // exception inside the try is swallowed and falls through to -1.
            UserInfo user = Users.GetUsersByUserName(username);
            // Because .Value is read below, GetPasswordTime is a nullable DateTime, and a nullable
            // with no value prints as an empty string, so this tests that a request time was
            // stored.
            if ((!user.IsNull) && (user.GetPasswordTime.ToString() != ""))
            {
                try
                {
                    TimeSpan requestTime = new TimeSpan(user.GetPasswordTime.Value.Ticks);
                    TimeSpan currentTime = new TimeSpan(DateTime.Now.Ticks);
                    // Duration makes the gap absolute, so a stored time ahead of the server clock
                    // is measured by its size the same way.
                    TimeSpan elapsed = currentTime.Subtract(requestTime).Duration();
                    if (elapsed.Days > 7)
                    {
                        return -1;
                    }
                    else if (string.Compare(user.GetPasswordSid, StringHelper.MD5(sid + "0"), StringComparison.Ordinal) == 0)
                    {
                        return 0;
                    }
                    else if (string.Compare(user.GetPasswordSid, StringHelper.MD5(sid + "1"), StringComparison.Ordinal) == 0)
                    {
                        return 1;
                    }
                }
                catch { }
            }
            return -1;
        }

        /// <summary>
        /// A user with both Question and Answer empty is sent to the email panel with no question
        /// asked; if either one is set, the question panel is shown.
        /// </summary>
        protected void BtnStep1_Click(object sender, EventArgs e)
        {
            PnlStep1.Visible = false;
            UserInfo user = Users.GetUsersByUserName(TxtUserName.Text);
            if (!user.IsNull)
            {
                if (string.IsNullOrEmpty(user.Question) && string.IsNullOrEmpty(user.Answer))
                {
                    PnlSendToEmail.Visible = true;
                }
                else
                {
                    LitQuestion.Text = user.Question;
                    PnlStep2.Visible = true;
                }
            }
            else
            {
                WriteErrMsg(DynamicPageResources.User_GetPassword_NoExistUser);
            }

        }

        protected void BtnStep2_Click(object sender, EventArgs e)
        {
            PnlStep1.Visible = false;
            PnlStep2.Visible = false;
            // The validate code is checked before the user lookup, so a wrong code ends the step
            // with only an error message and no database read.
            if (TxtValidateCode.Text == VcodeLogOn.ValidateCodeValue)
            {
                UserInfo user = Users.GetUsersByUserName(TxtUserName.Text);
                if (!user.IsNull)
                {
                    // The stored answer is held as a hash, so the typed answer is hashed with MD5
                    // first and then compared by ValidateMD5.
                    string Answer = StringHelper.MD5(TxtAnswer.Text);
                    if (RadListPwdType.SelectedValue == "0")
                    {
                        if (StringHelper.ValidateMD5(user.Answer, Answer))
                        {
                            // A UserGetPasswordType of 0 skips the mail and opens the reset panel
                            // straight away; any other value sends a link.
                            if (SiteConfig.UserConfig.UserGetPasswordType != 0)
                            {
                                // The link carries S = MD5(m_NewPassword) while the database
                                // stores MD5(S + "0"), so the stored value alone does not give
                                // back the link; the "0" suffix is what makes CheckSafe return 0.
                                string tempGetPasswordSid = StringHelper.MD5(m_NewPassword);//生成安全字符串
                                user.GetPasswordSid = StringHelper.MD5(tempGetPasswordSid + "0");	//写入用户数据库
                                user.GetPasswordTime = DateTime.Now;
                                string getPasswordUrl = SiteConfig.SiteInfo.SiteUrl + "/GetPassword.aspx?username="
                                                        + user.UserName + "&sid=" + tempGetPasswordSid; //拼接修改密码的链接

                                SmtpMailSender ms = new SmtpMailSender();
                                ms.FromName = SiteConfig.SiteInfo.WebmasterEmail;	//设置发信人名称及地址
                                ms.MailToAddressList.Add(new System.Net.Mail.MailAddress(user.Email)); //设置收信人
                                ms.MailBody = DynamicPageResources.User_GetPassword_PwdMsg.Replace("{$SiteName}",
                                                                                                   SiteConfig.SiteInfo.
                                                                                                       SiteName).
                                    Replace("{$SiteGetPasswordUrl}", getPasswordUrl);//邮件内容替换
                                ms.Subject = DynamicPageResources.User_GetPassword_NewPwdMsg; //设置邮件标题
                                ms.IsBodyHtml = true;//设置邮件类型

                                // The user row is updated only after the mail is sent, so if
                                // sending fails the stored sid and time stay as they were.
                                if (ms.Send() == MailState.Success) //发送成功
                                {
                                    if (Users.Update(user))
                                    {
                                        WriteSuccessMsg(DynamicPageResources.User_GetPassword_SuccessMsg, "../default.aspx");
                                    }
                                    else
                                    {
                                        WriteErrMsg(DynamicPageResources.User_GetPassword_ErrMsg, "../default.aspx");
                                    }
                                }
                                else
                                {
                                    WriteErrMsg(DynamicPageResources.User_GetPassword_ErrMsgPwd, "../default.aspx");
                                }

                            }
                            else
                            {
                                PnlStep3.Visible = true;
                                // The key suffix must match the type that BtnStep3_Click passes to
                                // IsResetAllowed, which accepts this name on the next postback.
                                ViewState["GetPasswordUser0"] = user.UserName;
                            }
                        }
                        else
                        {
                            WriteErrMsg(DynamicPageResources.User_GetPassword_ErrAnwserMsg);
                        }
                    }
                    else
                    {
                        // The pay-password branch returns early on a wrong answer instead of
                        // nesting, but otherwise mirrors the login branch above.
                        if (!StringHelper.ValidateMD5(user.Answer, Answer))
                        {
                            WriteErrMsg(DynamicPageResources.User_GetPassword_ErrAnwserMsg);
                            return;
                        }
                        if (SiteConfig.UserConfig.UserGetPasswordType != 0)
                        {
                            string tempGetPasswordSid = StringHelper.MD5(m_NewPassword);//生成安全字符串
                            // The "1" suffix marks this link as a pay-password reset, so CheckSafe
                            // returns 1 and Page_Load opens PalChangePayPassword.
                            user.GetPasswordSid = StringHelper.MD5(tempGetPasswordSid + "1");	//写入用户数据库
                            user.GetPasswordTime = DateTime.Now;
                            string getPasswordUrl = SiteConfig.SiteInfo.SiteUrl + "/GetPassword.aspx?username="
                                                   + user.UserName + "&sid=" + tempGetPasswordSid; //拼接修改密码的链接

                            SmtpMailSender ms = new SmtpMailSender();
                            ms.FromName = SiteConfig.SiteInfo.WebmasterEmail;	//设置发信人名称及地址
                            ms.MailToAddressList.Add(new System.Net.Mail.MailAddress(user.Email)); //设置收信人
                            ms.MailBody = DynamicPageResources.User_GetPassword_MailBody.Replace("{$SiteName}",
                                                                                                 SiteConfig.SiteInfo.
                                                                                                     SiteName).
                                Replace("{$SiteGetPasswordUrl}", getPasswordUrl);//邮件内容替换
                            ms.Subject = DynamicPageResources.User_GetPassword_Subject; //设置邮件标题
                            ms.IsBodyHtml = true;//设置邮件类型

                            if (ms.Send() == MailState.Success) //发送成功
                            {
                                if (Users.Update(user))
                                {
                                    WriteSuccessMsg(DynamicPageResources.User_GetPassword_SuccessMsg2, "../default.aspx");
                                }
                                else
                                {
                                    WriteErrMsg(DynamicPageResources.User_GetPassword_ErrMsg2, "../default.aspx");
                                }
                            }
                            else
                            {
                                WriteErrMsg(DynamicPageResources.User_GetPassword_ErrMsg3, "../default.aspx");
                            }

                        }
                        else
                        {
                            PalChangePayPassword.Visible = true;
                            ViewState["GetPasswordUser1"] = user.UserName;
                        }

                    }
                }
            }
            else
            {
                WriteErrMsg(DynamicPageResources.User_GetPassword_ErrvAlidate);
            }

        }
        /// <summary>
        /// Reached only from the email panel, for users without a security question, so no answer
        /// is checked; the account is read again from TxtUserName, which still holds the step-1
        /// name after the postback.
        /// </summary>
        protected void btnSendEmail_Click(object sender, EventArgs e)
        {
            UserInfo user = Users.GetUsersByUserName(TxtUserName.Text);
            // RadPwdType picks the suffix, mail text and messages exactly as RadListPwdType does
            // in BtnStep2_Click.
            if (RadPwdType.SelectedValue == "0")
            {
                string tempGetPasswordSid = StringHelper.MD5(m_NewPassword);//生成安全字符串
                user.GetPasswordSid = StringHelper.MD5(tempGetPasswordSid + "0");	//写入用户数据库
                user.GetPasswordTime = DateTime.Now;
                string getPasswordUrl = SiteConfig.SiteInfo.SiteUrl + "/GetPassword.aspx?username="
                                        + user.UserName + "&sid=" + tempGetPasswordSid; //拼接修改密码的链接


                SmtpMailSender ms = new SmtpMailSender();
                ms.FromName = SiteConfig.SiteInfo.WebmasterEmail;	//设置发信人名称及地址
                ms.MailToAddressList.Add(new System.Net.Mail.MailAddress(user.Email)); //设置收信人
                ms.MailBody = DynamicPageResources.User_GetPassword_PwdMsg.Replace("{$SiteName}",
                                                                                   SiteConfig.SiteInfo.SiteName).
                    Replace("{$SiteGetPasswordUrl}", getPasswordUrl);//邮件内容替换
                ms.Subject = DynamicPageResources.User_GetPassword_NewPwdMsg; //设置邮件标题
                ms.IsBodyHtml = true;//设置邮件类型

                if (ms.Send() == MailState.Success) //发送成功
                {
                    if (Users.Update(user))
                    {
                        WriteSuccessMsg(DynamicPageResources.User_GetPassword_SuccessMsg, "../default.aspx");
                    }
                    else
                    {
                        WriteErrMsg(DynamicPageResources.User_GetPassword_ErrMsg, "../default.aspx");
                    }
                }
                else
                {
                    WriteErrMsg(DynamicPageResources.User_GetPassword_ErrMsgPwd, "../default.aspx");
                }

            }
            else
            {
                string tempGetPasswordSid = StringHelper.MD5(m_NewPassword);//生成安全字符串
                user.GetPasswordSid = StringHelper.MD5(tempGetPasswordSid + "1");	//写入用户数据库
                user.GetPasswordTime = DateTime.Now;
                string getPasswordUrl = SiteConfig.SiteInfo.SiteUrl + "/GetPassword.aspx?username="
                                        + user.UserName + "&sid=" + tempGetPasswordSid; //拼接修改密码的链接


                SmtpMailSender ms = new SmtpMailSender();
                ms.FromName = SiteConfig.SiteInfo.WebmasterEmail;	//设置发信人名称及地址
                ms.MailToAddressList.Add(new System.Net.Mail.MailAddress(user.Email)); //设置收信人
                ms.MailBody = DynamicPageResources.User_GetPassword_MailBody.Replace("{$SiteName}",
                                                                                     SiteConfig.SiteInfo.SiteName).
                    Replace("{$SiteGetPasswordUrl}", getPasswordUrl);//邮件内容替换
                ms.Subject = DynamicPageResources.User_GetPassword_Subject; //设置邮件标题
                ms.IsBodyHtml = true;//设置邮件类型

                if (ms.Send() == MailState.Success) //发送成功
                {
                    if (Users.Update(user))
                    {
                        WriteSuccessMsg(DynamicPageResources.User_GetPassword_SuccessMsg2, "../default.aspx");
                    }
                    else
                    {
                        WriteErrMsg(DynamicPageResources.User_GetPassword_ErrMsg2, "../default.aspx");
                    }
                }
                else
                {
                    WriteErrMsg(DynamicPageResources.User_GetPassword_ErrMsg3, "../default.aspx");
                }

            }

        }

        /// <summary>
        /// Allows a reset when the sid in the request still checks out for this type through
        /// CheckSafe (the mail-link path) or when ViewState holds this user name under the matching
        /// key (the in-page path). The ViewState compare ignores case, so a stored "abc" allows
        /// "ABC".
        /// </summary>
        private bool IsResetAllowed(string userName, int type)
        {
            string sid = RequestString("sid");
            if (!string.IsNullOrEmpty(sid) && CheckSafe(sid, userName) == type)
            {
                return true;
            }
            return string.Equals(ViewState["GetPasswordUser" + type] as string, userName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// On success the sid is cleared; since a non-empty MD5 hash never equals an empty string,
        /// CheckSafe then returns -1 for the old link and it can't be used again.
        /// </summary>
        protected void BtnStep3_Click(object sender, EventArgs e)
        {
            if (!IsResetAllowed(TxtUserName.Text, 0))
            {
                WriteErrMsg(DynamicPageResources.User_GetPassword_ErrMsg4, "../default.aspx");
                return;
            }
            UserInfo user = Users.GetUsersByUserName(TxtUserName.Text);
            // Only the MD5 of the new password is saved locally, while the plain text is passed to
            // the external APIs below.
            user.UserPassword = StringHelper.MD5(TxtPassword.Text);
            user.GetPasswordSid = string.Empty;
            user.GetPasswordTime = DateTime.Now;
            //同步更新用户注册信息、积分交易记录表
            if (Api.ApiData.IsAPiEnable())
            {
                // Any reply other than the string "true" is shown as an error list item.
                var strResult = Api.ApiFunction.UpdateUser(user.UserName, TxtPassword.Text, null, null, null, null, null, null, null,
                                                           null, null, null, null, null, null);
                if (strResult != "true")
                {
                    WriteErrMsg("<li>" + strResult + "</li>");
                }
            }

            if (Api.API_UC.IsAPiEnable())
            {
                // The reply is converted with CLng; -1 to -3 give the user-name message, -4 to -6
                // the email message, and any other value of zero or below, 0 included, the generic
                // failure.
                var strUcResult = DataConverter.CLng(Api.API_UC_Client.uc_user_edit(user.UserName, "", TxtPassword.Text, 1, user.Email));
                if (strUcResult <= 0)
                {
                    switch (strUcResult)
                    {
                        case -1:
                        case -2:
                        case -3:
                            WriteErrMsg(DynamicPageResources.User_Register_CheckUserName);
                            break;
                        case -4:
                        case -5:
                        case -6:
                            WriteErrMsg("Email已存在或Email格式错误");
                            break;
                        default:
                            WriteErrMsg("<li>更新失败,请检查数据是否正确</li>");
                            break;
                    }
                }
            }

            // The local update runs after both external calls; a false result shows no message at
            // all.
            if (Users.Update(user))
            {
                WriteSuccessMsg(DynamicPageResources.User_GetPassword_SuccessModifyPwdMsg,
                                AppendUrl("default.aspx"));
            }

        }
        /// <summary>
        /// Works like BtnStep3_Click but for type 1, and changes only PayPassword, with no external
        /// API sync.
        /// </summary>
        protected void btnChangePayPassword_Click(object sender, EventArgs e)
        {
            if (!IsResetAllowed(TxtUserName.Text, 1))
            {
                WriteErrMsg(DynamicPageResources.User_GetPassword_ErrMsg4, "../default.aspx");
                return;
            }
            UserInfo user = Users.GetUsersByUserName(TxtUserName.Text);
            user.PayPassword = StringHelper.MD5(txtNewPayPassword.Text);
            user.GetPasswordSid = string.Empty;
            user.GetPasswordTime = DateTime.Now;
            if (Users.Update(user))
            {
                WriteSuccessMsg(DynamicPageResources.User_GetPassword_SuccessModifyPaymentPwdMsg,
                                AppendUrl("default.aspx"));
            }

        }
    }
}
