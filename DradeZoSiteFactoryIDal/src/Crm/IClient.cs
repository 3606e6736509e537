using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.IDal.Crm
{
    /// <summary>
    /// 客户数据访问接口
    /// </summary>
    public interface IClient
    {
        /// <summary>
        /// 添加客户（ClientId 由调用方给出）
        /// </summary>
        bool Add(ClientInfo clientInfo);

        /// <summary>
        /// 更新客户资料
        /// </summary>
        bool Update(ClientInfo clientInfo);

        /// <summary>
        /// 根据ID获取客户，没有时 IsNull 为 true
        /// </summary>
        ClientInfo GetClientById(int clientId);

        /// <summary>
        /// 客户名称，没有此客户时为空字符串
        /// </summary>
        string GetClientNameById(int clientId);

        /// <summary>
        /// 获取最大客户ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 客户名称（ClientName）或助记名称（ShortedForm）等于 value 的客户
        /// </summary>
        IList<ClientInfo> CheckSameData(string fieldName, string value);

        /// <summary>
        /// 企业资料的电话（Phone）或联系地址（Address）等于 value 的客户
        /// </summary>
        IList<ClientInfo> CheckSameDataByEnterpriser(string fieldName, string value);

        /// <summary>
        /// 记下客户的原所有者
        /// </summary>
        bool SetOldOwner(int clientId, string oldOwner);

        /// <summary>
        /// 把所选客户设为公共客户（没有所有者）
        /// </summary>
        bool SetPublic(string clientIdList);

        /// <summary>
        /// 把最后联系时间早于 lastContactedTime 的客户设为公共客户；owner 不为空时只限该所有者的客户
        /// </summary>
        bool SetPublic(DateTime lastContactedTime, string owner);

        /// <summary>
        /// 把所选客户交给 owner 负责
        /// </summary>
        bool AssociateClient(string clientIdList, string owner);

        /// <summary>
        /// 把从属客户合并到主客户（存储过程 PR_Crm_Client_Merge），失败时返回 false
        /// </summary>
        bool MergeClient(int principalId, int subordinateId, string mergeReason, string mergeUser);

        /// <summary>
        /// 把 formerOwner 负责的客户全部交给 owner
        /// </summary>
        bool ShellOutClient(string formerOwner, string owner);

        /// <summary>
        /// 更新最后联系时间
        /// </summary>
        bool UpdateLastContactedTime(int clientId, DateTime lastContactedTime);

        /// <summary>
        /// 客户其它收入：余额增加，记一笔现金收入
        /// </summary>
        bool Income(int clientId, decimal money, string remark, string inputer, string memo);

        /// <summary>
        /// 客户支出：余额减少，记一笔余额支出
        /// </summary>
        bool Payment(int clientId, decimal money, string remark, string inputer, string memo);

        /// <summary>
        /// 客户银行汇款：余额增加，记一笔银行汇款
        /// </summary>
        bool Remit(int clientId, decimal money, DateTime receiptDate, string bank, string remark, string inputer, string memo);

        /// <summary>
        /// 客户列表：type 1 企业客户、2 个人客户；searchType 见实现
        /// </summary>
        IList<ClientInfo> GetList(int startRowIndex, int maximumRows, int searchType, string keyword, int type);

        /// <summary>
        /// 上一次 GetList 的记录总数
        /// </summary>
        int GetTotalOfClient();
    }
}
