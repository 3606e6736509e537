/*
 * Wraps a reminder data-access object in static business methods and sends reminder mail and SMS.
 * Most methods pass their arguments straight to one shared dal instance, and some clean string
 * input first. SendInfo loads a two-table DataSet in mode 2. It walks the creators in one table
 * and filters the other table's reminder rows by creator. It then sends each creator one SMS and
 * one HTML email with the matching contents.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using DradeZo.SiteFactory.IDal.Crm;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Accessories;

namespace DradeZo.SiteFactory.Bll.Crm
{
    public sealed class RemindItem
    {
        /// <summary>
        /// This is created once by the type initializer and shared by every static call, so all
        /// methods use the same data-access object.
        /// </summary>
        private static readonly DradeZo.SiteFactory.IDal.Crm.IRemindItem dal = DradeZo.SiteFactory.DalFactory.DataAccess.CreateRemindItem();

        /// <summary>
        /// The constructor is private, so the class cannot be instantiated and is used only through
        /// its static members.
        /// </summary>
        private RemindItem()
        { }

        #region 增删改查

        /// <summary>
        /// 增加一条提醒事件
        /// </summary>
        public static bool Add(DradeZo.SiteFactory.Model.Crm.RemindItemInfo info)
        {
            return dal.Add(info);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public static bool Update(DradeZo.SiteFactory.Model.Crm.RemindItemInfo info)
        {
            return dal.Update(info);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public static bool Delete(string remindId)
        {
            // The id is passed through StringHelper.RemoveXss before it reaches the data layer.
            return dal.Delete(StringHelper.RemoveXss(remindId));
        }

        /// <summary>
        /// 按用户RemindId得到实体
        /// </summary>
        /// <param name="remindId">用户remindId</param>
        public static DradeZo.SiteFactory.Model.Crm.RemindItemInfo GetInfoByRemindId(int remindId)
        {
            return dal.GetInfoByRemindId(remindId);
        }


        /// <summary>
        /// 得到所有内容(链表结构)
        /// </summary>
        public static IList<DradeZo.SiteFactory.Model.Crm.RemindItemInfo> GetInfoList(int startRowIndex, int maximumRows, int searchType, string keyword, string FieldValue, string Field)
        {           
            // The keyword is trimmed before filtering, so a null keyword throws a
            // NullReferenceException here.
            return dal.GetInfoList(startRowIndex, maximumRows, searchType, DataSecurity.FilterBadChar(keyword.Trim()), FieldValue, Field);
        }

        /// <summary>
        /// 搜索提醒事件列表
        /// </summary>
        public static IList<DradeZo.SiteFactory.Model.Crm.RemindItemInfo> GetInfoList(int startRowIndex, int maximumRows, int searchType, string keyword)
        {
            return dal.GetInfoList(startRowIndex, maximumRows, searchType, DataSecurity.FilterBadChar(keyword.Trim()));
        }

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public static int GetMaxId()
        {
            return dal.GetMaxId();
        }

        /// <summary>
        /// 得到数据总数
        /// </summary>
        public static int GetTotal(int startRowIndex, int maximumRows, int searchType, string keyword, string FieldValue, string Field)
        {
            return dal.GetTotal();
        }

        /// <summary>
        /// 搜索获取条数
        /// </summary>
        public static int GetTotal(int startRowIndex, int maximumRows, int searchType, string keyword)
        {
            return dal.GetTotal();
        }

        /// <summary>
        /// 获取条数
        /// </summary>
        public static int GetTotal()
        {
            return dal.GetTotal(); ;
        }

        /// <summary>
        /// 得到提醒事项的所有提前提醒时间
        /// </summary>
        public static DataTable GetRemindList(string condition)
        {
            return dal.GetRemindList(condition);
        }

        /// <summary>
        /// 设置状态
        /// </summary>
        public static void SetStatus(int remindId, bool value)
        {
            dal.SetStatus(remindId, value);
        }
        /// <summary>
        /// 得到提醒日期与提醒时间
        /// </summary>
        /// <param name="time">可执行时间参数模式 1 前三个月,2 24点</param>
        public static DataSet GetInfoList(int time)
        {
            // SendInfo calls this with time = 2 and relies on the result having at least two
            // tables.
            return dal.GetInfoList(time);
        }
        #endregion

        #region 发送提醒邮件

        /// <summary>
        /// 发送提醒邮件
        /// </summary>
        public static void SendInfo()
        {
            // Table 1 supplies one row per creator, and table 0 holds the reminder rows. The
            // method returns early when table 1 is empty, so nothing is sent.
            DataSet ds = GetInfoList(2);
            if (ds.Tables[1].Rows.Count < 1) return;
            // A single sender is reused for every creator, so its recipient list must be cleared
            // after each send.
            DradeZo.Framework.Components.SmtpMail.SmtpMailSender smtpmain = new DradeZo.Framework.Components.SmtpMail.SmtpMailSender();

            StringBuilder sb = new StringBuilder("");
            StringBuilder sbsum = new StringBuilder("");
            foreach (DataRow drs in ds.Tables[1].Rows)
            {
                DataView dv = ds.Tables[0].DefaultView;
                // Single quotes are doubled so the value stays a valid literal in the RowFilter
                // expression. For example, O'Neil becomes 'O''Neil'.
                dv.RowFilter = "CREATER='" + drs["creater"].ToString().Replace("'", "''") + "'";
                bool sendEmail = false;
                for (int i = 0; i < dv.Count; i++)
                {
                    //判断是否要发邮件提醒，或者短信
                    if (DataConverter.CBoolean(dv[i]["REMINDBYEMAIL"].ToString()))
                    {
                        // Email contents are joined with "</br>" because the body is sent as HTML.
                        sb.Append(dv[i]["REMINDCONTENT"]);
                        sb.Append("</br>");
                        sendEmail = true;
                    }
                    if (DataConverter.CBoolean(dv[i]["REMINDBYSMS"].ToString()))
                    {
                        // SMS contents are appended with no separator between reminders.
                        sbsum.Append(dv[i]["REMINDCONTENT"]);
                    }
                }

                // Contact columns are read from the first matching row, so at least one table 0
                // row must match each creator. The MOBILE number is preferred, and PHS is used
                // only when MOBILE is empty. No SMS is sent when the SMS text is empty.
                if (!string.IsNullOrEmpty(dv[0]["MOBILE"].ToString()) && !string.IsNullOrEmpty(sbsum.ToString()))
                {
                    SmsMessage.SendMessage(dv[0]["MOBILE"].ToString(), sbsum.ToString(), "0", DateTime.Now.ToString(), "Adminname");
                }
                else if (!string.IsNullOrEmpty(dv[0]["PHS"].ToString()) && !string.IsNullOrEmpty(sbsum.ToString()))
                {
                    SmsMessage.SendMessage(dv[0]["PHS"].ToString(), sbsum.ToString(), "0", DateTime.Now.ToString(), "Adminname");
                }
                // The SMS buffer is cleared after each creator so one creator's contents do not go
                // to the next.
                sbsum = new StringBuilder("");


                if (sendEmail)
                {
                    smtpmain.MailToAddressList.Add(new System.Net.Mail.MailAddress(dv[0]["EMAIL"].ToString()));
                    smtpmain.MailBody = sb.ToString();
                    smtpmain.Subject = "联系客户";
                    smtpmain.IsBodyHtml = true;
                    smtpmain.Send();
                    // The recipients are cleared so the next creator's email does not also go to
                    // this address.
                    smtpmain.MailToAddressList.Clear();
                    // Reset only after a send; when sendEmail is false the buffer is already empty.
                    sb = new StringBuilder("");
                }
            }
        }
        #endregion
    }
}
