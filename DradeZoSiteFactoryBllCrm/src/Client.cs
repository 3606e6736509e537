using System;
using System.Collections.Generic;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Crm;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.Bll.Crm
{
    /// <summary>
    /// 客户
    /// </summary>
    public sealed class Client
    {
        private static readonly IClient dal = DataAccess.CreateClient();

        private Client()
        {
        }

        /// <summary>
        /// 上一次合并客户失败的原因
        /// </summary>
        public static string geterrMsg { get; private set; }

        /// <summary>
        /// 添加客户
        /// </summary>
        public static bool Add(ClientInfo clientInfo)
        {
            return dal.Add(clientInfo);
        }

        /// <summary>
        /// 更新客户资料
        /// </summary>
        public static bool Update(ClientInfo clientInfo)
        {
            return dal.Update(clientInfo);
        }

        /// <summary>
        /// 根据ID获取客户
        /// </summary>
        public static ClientInfo GetClientById(int clientId)
        {
            return dal.GetClientById(clientId);
        }

        /// <summary>
        /// 客户名称
        /// </summary>
        public static string GetClientNameById(int clientId)
        {
            return dal.GetClientNameById(clientId);
        }

        /// <summary>
        /// 新客户的编号：当前时间（年月日时分秒）
        /// </summary>
        public static string GetClientNum()
        {
            return DateTime.Now.ToString("yyyyMMddHHmmss");
        }

        /// <summary>
        /// 获取最大客户ID
        /// </summary>
        public static int GetMaxId()
        {
            return dal.GetMaxId();
        }

        /// <summary>
        /// 客户类别名称
        /// </summary>
        public static string GetClientTypeName(int clientType)
        {
            return clientType == (int)ClientType.Enterprise ? "企业客户" : "个人客户";
        }

        /// <summary>
        /// 客户组别名称（客户的“客户组别”选项）
        /// </summary>
        public static string GetClientGroupName(int groupId)
        {
            return Choiceset.GetDataText("PE_Client", "GroupID", groupId);
        }

        /// <summary>
        /// 客户名称或助记名称相同的客户
        /// </summary>
        public static IList<ClientInfo> CheckSameData(string fieldName, string value)
        {
            return dal.CheckSameData(fieldName, value);
        }

        /// <summary>
        /// 企业资料的电话或联系地址相同的客户
        /// </summary>
        public static IList<ClientInfo> CheckSameDataByEnterpriser(string fieldName, string value)
        {
            return dal.CheckSameDataByEnterpriser(fieldName, value);
        }

        /// <summary>
        /// 记下客户的原所有者
        /// </summary>
        public static bool SetOldOwner(int clientId, string oldOwner)
        {
            return dal.SetOldOwner(clientId, oldOwner);
        }

        /// <summary>
        /// 把所选客户设为公共客户
        /// </summary>
        public static bool SetPublic(string clientIdList)
        {
            return dal.SetPublic(clientIdList);
        }

        /// <summary>
        /// 释放一段时间没有联系的客户为公共客户：dateType 0 一周、1 半个月、2 一个月、3 两个月、4 三个月、5 半年、6 一年
        /// </summary>
        public static bool SetPublic(int dateType)
        {
            return SetPublic(dateType, null);
        }

        /// <summary>
        /// 释放某所有者一段时间没有联系的客户为公共客户
        /// </summary>
        public static bool SetPublic(int dateType, string owner)
        {
            DateTime now = DateTime.Now;
            DateTime[] times = { now.AddDays(-7), now.AddDays(-15), now.AddMonths(-1), now.AddMonths(-2), now.AddMonths(-3), now.AddMonths(-6), now.AddYears(-1) };
            if (dateType < 0 || dateType >= times.Length)
            {
                return false;
            }
            return dal.SetPublic(times[dateType], owner);
        }

        /// <summary>
        /// 把所选客户交给管理员负责
        /// </summary>
        public static bool AssociateClient(string clientIdList, string owner)
        {
            return dal.AssociateClient(clientIdList, owner);
        }

        /// <summary>
        /// 合并客户：从属客户的联系人、记录和余额归主客户，从属客户删除；失败时原因见 geterrMsg
        /// </summary>
        public static bool MergeClient(int principalId, int subordinateId, string mergeReason, string mergeUser)
        {
            geterrMsg = string.Empty;
            if (principalId == subordinateId)
            {
                geterrMsg = "主客户和被合并的客户不能是同一个客户！";
                return false;
            }
            if (GetClientById(principalId).IsNull || GetClientById(subordinateId).IsNull)
            {
                geterrMsg = "找不到要合并的客户！";
                return false;
            }
            if (!dal.MergeClient(principalId, subordinateId, mergeReason, mergeUser))
            {
                geterrMsg = "合并客户失败！";
                return false;
            }
            return true;
        }

        /// <summary>
        /// 客户交接：formerOwner 负责的客户全部交给 owner
        /// </summary>
        public static bool ShellOutClient(string formerOwner, string owner)
        {
            return dal.ShellOutClient(formerOwner, owner);
        }

        /// <summary>
        /// 更新最后联系时间
        /// </summary>
        public static bool UpdateLastContactedTime(int clientId, DateTime lastContactedTime)
        {
            return dal.UpdateLastContactedTime(clientId, lastContactedTime);
        }

        /// <summary>
        /// 客户其它收入
        /// </summary>
        public static bool Income(int clientId, decimal money, string remark, string inputer, string memo)
        {
            return dal.Income(clientId, money, remark, inputer, memo);
        }

        /// <summary>
        /// 客户支出
        /// </summary>
        public static bool Payment(int clientId, decimal money, string remark, string inputer, string memo)
        {
            return dal.Payment(clientId, money, remark, inputer, memo);
        }

        /// <summary>
        /// 客户银行汇款
        /// </summary>
        public static bool Remit(int clientId, decimal money, DateTime receiptDate, string bank, string remark, string inputer, string memo)
        {
            return dal.Remit(clientId, money, receiptDate, bank, remark, inputer, memo);
        }

        /// <summary>
        /// 客户列表
        /// </summary>
        public static IList<ClientInfo> GetList(int startRowIndexId, int maxNumberRows, int searchType, string keyword, int type)
        {
            return dal.GetList(startRowIndexId, maxNumberRows, searchType, keyword, type);
        }

        /// <summary>
        /// 客户列表的记录总数
        /// </summary>
        public static int GetTotalOfClient(int searchType, string keyword, int type)
        {
            return dal.GetTotalOfClient();
        }
    }
}
