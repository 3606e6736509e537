using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Crm;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.SqlServerDal.Crm
{
    /// <summary>
    /// 客户投诉记录（PE_ComplainItem）的数据访问
    /// </summary>
    public class Complain : IComplain
    {
        /// <summary>
        /// 投诉记录的字段（ItemID 之外）
        /// </summary>
        private const string Columns = "ClientID, ContacterID, ComplainMode, ComplainType, DateAndTime, Title, Content, MagnitudeOfExigence, FirstReceiver, CurrentOwner, Defendant, Process, Processor, Result, Feedback, EndTime, ConfirmTime, ConfirmCaller, ConfirmScore, ConfirmFeedback, Status, Remark";

        /// <summary>
        /// 上次查询的投诉总数
        /// </summary>
        private int m_Total;

        #region IComplain 成员

        /// <summary>
        /// 添加投诉记录，新ID写回 info
        /// </summary>
        public bool Add(ComplainItemInfo info)
        {
            info.ItemId = DBHelper.GetMaxId("PE_ComplainItem", "ItemID") + 1;
            string strSql = "INSERT INTO PE_ComplainItem (ItemID, " + Columns + ") VALUES (@ItemID, @" + Columns.Replace(", ", ", @") + ")";
            return DBHelper.ExecuteSql(strSql, GetParameters(info));
        }

        /// <summary>
        /// 更新投诉记录
        /// </summary>
        public bool Update(ComplainItemInfo info)
        {
            StringBuilder sb = new StringBuilder("UPDATE PE_ComplainItem SET ItemID = @ItemID");
            foreach (string column in Columns.Split(new string[] { ", " }, StringSplitOptions.None))
            {
                sb.Append(", ").Append(column).Append(" = @").Append(column);
            }
            sb.Append(" WHERE ItemID = @ItemID");
            return DBHelper.ExecuteSql(sb.ToString(), GetParameters(info));
        }

        /// <summary>
        /// 删除所选投诉记录
        /// </summary>
        public bool Delete(string itemIdList)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_ComplainItem WHERE ItemID IN (" + DBHelper.ToValidId(itemIdList) + ")");
        }

        /// <summary>
        /// 根据ID获取投诉记录，没有时 IsNull 为 true
        /// </summary>
        public ComplainItemInfo GetComplainById(int itemId)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT I.*, C.ShortedForm FROM PE_ComplainItem I LEFT JOIN PE_Client C ON C.ClientID = I.ClientID WHERE I.ItemID = @ItemID", new Parameters("@ItemID", DbType.Int32, itemId)))
            {
                if (rdr.Read())
                {
                    return ComplainFromrdr(rdr);
                }
            }
            return new ComplainItemInfo(true);
        }

        /// <summary>
        /// 投诉列表：type 4～7 为状态 0～3；field 0 按客户ID、3 按会员名、99 高级搜索
        /// </summary>
        public IList<ComplainItemInfo> GetList(int startRowIndex, int maximumRows, int searchType, int field, string keyword, int type)
        {
            Parameters parameters = new Parameters();
            StringBuilder sb = new StringBuilder("SELECT I.*, C.ShortedForm FROM PE_ComplainItem I LEFT JOIN PE_Client C ON C.ClientID = I.ClientID WHERE 1 = 1");
            if (type >= 4 && type <= 7)
            {
                sb.Append(" AND I.Status = ").Append(type - 4);
            }
            if (!string.IsNullOrEmpty(keyword))
            {
                switch (field)
                {
                    case 0:
                        sb.Append(" AND I.ClientID = @ClientID");
                        parameters.AddInParameter("@ClientID", DbType.Int32, DataConverter.CLng(keyword));
                        break;
                    case 3:
                        sb.Append(" AND I.ClientID IN (SELECT ClientID FROM PE_Users WHERE UserName = @UserName AND ClientID > 0)");
                        parameters.AddInParameter("@UserName", DbType.String, keyword);
                        break;
                    case 99:
                        AppendComplexSearch(sb, parameters, new Serialize<ComplainItemInfo>().DeserializeField(keyword));
                        break;
                }
            }
            sb.Append(" ORDER BY I.ItemID DESC");
            return PagedQuery.GetList(sb.ToString(), parameters, startRowIndex, maximumRows, ComplainFromrdr, out m_Total);
        }

        /// <summary>
        /// 上一次 GetList 的记录总数
        /// </summary>
        public int GetTotal()
        {
            return m_Total;
        }

        #endregion

        /// <summary>
        /// 高级搜索：文本条件为空、选项条件为负时不限；Remark 为“投诉起|投诉止|处理起|处理止|回访起|回访止”六个日期
        /// </summary>
        private static void AppendComplexSearch(StringBuilder sb, Parameters parameters, ComplainItemInfo info)
        {
            if (info == null)
            {
                return;
            }
            AppendLike(sb, parameters, "C.ShortedForm", info.ShortedForm);
            AppendLike(sb, parameters, "I.FirstReceiver", info.FirstReceiver);
            AppendLike(sb, parameters, "I.Processor", info.Processor);
            AppendLike(sb, parameters, "I.ConfirmCaller", info.ConfirmCaller);
            AppendLike(sb, parameters, "I.Title", info.Title);
            AppendEqual(sb, parameters, "I.Status", info.Status, -1);
            AppendEqual(sb, parameters, "I.ComplainType", info.ComplainType, 0);
            AppendEqual(sb, parameters, "I.ComplainMode", info.ComplainMode, 0);
            AppendEqual(sb, parameters, "I.MagnitudeOfExigence", info.MagnitudeOfExigence, 0);
            AppendEqual(sb, parameters, "I.ConfirmScore", info.ConfirmScore, 0);
            string[] dates = (info.Remark ?? string.Empty).Split('|');
            string[] columns = { "I.DateAndTime", "I.EndTime", "I.ConfirmTime" };
            for (int i = 0; i < dates.Length && i < 6; i++)
            {
                if (!string.IsNullOrEmpty(dates[i]))
                {
                    string name = "@Date" + i;
                    sb.Append(" AND ").Append(columns[i / 2]).Append(i % 2 == 0 ? " >= " : " < ").Append(name);
                    parameters.AddInParameter(name, DbType.DateTime, i % 2 == 0 ? DataConverter.CDate(dates[i]) : DataConverter.CDate(dates[i]).AddDays(1));
                }
            }
        }

        /// <summary>
        /// 值不为空时追加 LIKE 条件
        /// </summary>
        private static void AppendLike(StringBuilder sb, Parameters parameters, string column, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                string name = "@" + column.Substring(column.IndexOf('.') + 1);
                sb.Append(" AND ").Append(column).Append(" LIKE ").Append(name);
                parameters.AddInParameter(name, DbType.String, "%" + value + "%");
            }
        }

        /// <summary>
        /// 值大于 any（表示“所有”的值：状态为 -1，选项列表的第一项为 0）时追加相等条件
        /// </summary>
        private static void AppendEqual(StringBuilder sb, Parameters parameters, string column, int value, int any)
        {
            if (value > any)
            {
                string name = "@" + column.Substring(column.IndexOf('.') + 1);
                sb.Append(" AND ").Append(column).Append(" = ").Append(name);
                parameters.AddInParameter(name, DbType.Int32, value);
            }
        }

        /// <summary>
        /// 投诉实体的全部字段参数
        /// </summary>
        private static Parameters GetParameters(ComplainItemInfo info)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@ItemID", DbType.Int32, info.ItemId);
            parameters.AddInParameter("@ClientID", DbType.Int32, info.ClientId);
            parameters.AddInParameter("@ContacterID", DbType.Int32, info.ContacterId);
            parameters.AddInParameter("@ComplainMode", DbType.Int32, info.ComplainMode);
            parameters.AddInParameter("@ComplainType", DbType.Int32, info.ComplainType);
            parameters.AddInParameter("@DateAndTime", DbType.DateTime, info.DateAndTime);
            parameters.AddInParameter("@Title", DbType.String, info.Title);
            parameters.AddInParameter("@Content", DbType.String, info.Content);
            parameters.AddInParameter("@MagnitudeOfExigence", DbType.Int32, info.MagnitudeOfExigence);
            parameters.AddInParameter("@FirstReceiver", DbType.String, info.FirstReceiver);
            parameters.AddInParameter("@CurrentOwner", DbType.String, info.CurrentOwner);
            parameters.AddInParameter("@Defendant", DbType.String, info.Defendant);
            parameters.AddInParameter("@Process", DbType.String, info.Process);
            parameters.AddInParameter("@Processor", DbType.String, info.Processor);
            parameters.AddInParameter("@Result", DbType.String, info.Result);
            parameters.AddInParameter("@Feedback", DbType.String, info.Feedback);
            parameters.AddInParameter("@EndTime", DbType.DateTime, info.EndTime);
            parameters.AddInParameter("@ConfirmTime", DbType.DateTime, info.ConfirmTime);
            parameters.AddInParameter("@ConfirmCaller", DbType.String, info.ConfirmCaller);
            parameters.AddInParameter("@ConfirmScore", DbType.Int32, info.ConfirmScore);
            parameters.AddInParameter("@ConfirmFeedback", DbType.String, info.ConfirmFeedback);
            parameters.AddInParameter("@Status", DbType.Int32, info.Status);
            parameters.AddInParameter("@Remark", DbType.String, info.Remark);
            return parameters;
        }

        /// <summary>
        /// 从读取器生成投诉实体
        /// </summary>
        private static ComplainItemInfo ComplainFromrdr(NullableDataReader rdr)
        {
            ComplainItemInfo info = new ComplainItemInfo();
            info.ItemId = rdr.GetInt32("ItemID");
            info.ClientId = rdr.GetInt32("ClientID");
            info.ContacterId = rdr.GetInt32("ContacterID");
            info.ComplainMode = rdr.GetInt32("ComplainMode");
            info.ComplainType = rdr.GetInt32("ComplainType");
            info.DateAndTime = rdr.GetDateTime("DateAndTime");
            info.Title = rdr.GetString("Title");
            info.Content = rdr.GetString("Content");
            info.MagnitudeOfExigence = rdr.GetInt32("MagnitudeOfExigence");
            info.FirstReceiver = rdr.GetString("FirstReceiver");
            info.CurrentOwner = rdr.GetString("CurrentOwner");
            info.Defendant = rdr.GetString("Defendant");
            info.Process = rdr.GetString("Process");
            info.Processor = rdr.GetString("Processor");
            info.Result = rdr.GetString("Result");
            info.Feedback = rdr.GetString("Feedback");
            info.EndTime = rdr.GetNullableDateTime("EndTime");
            info.ConfirmTime = rdr.GetNullableDateTime("ConfirmTime");
            info.ConfirmCaller = rdr.GetString("ConfirmCaller");
            info.ConfirmScore = rdr.GetInt32("ConfirmScore");
            info.ConfirmFeedback = rdr.GetString("ConfirmFeedback");
            info.Status = rdr.GetInt32("Status");
            info.Remark = rdr.GetString("Remark");
            info.ShortedForm = rdr.GetString("ShortedForm");
            return info;
        }
    }
}
