using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Crm;

namespace DradeZo.SiteFactory.Bll.Crm
{
    /// <summary>
    /// 按条件删除客户：全部客户、所选组别的客户或所列ID的客户，除去排除的客户
    /// </summary>
    public class ClientDelete
    {
        private static readonly IClientDelete dal = DataAccess.CreateClientDelete();

        /// <summary>
        /// 要删除的客户ID，以逗号分隔（CheckClientType 为 None 时用）
        /// </summary>
        public string ClientIdList { get; set; }

        /// <summary>
        /// 删除哪些客户
        /// </summary>
        public CheckClientType CheckClientType { get; set; }

        /// <summary>
        /// 一并删除的相关信息：Contacter、ClientAnnal、ServiceItem、ComplainItem、RemindItem、ClientHistory，以逗号分隔
        /// </summary>
        public string DeleteInfo { get; set; }

        /// <summary>
        /// 不删除的客户：Balance 资金余额不为零的、Owner 有所有者的，以逗号分隔
        /// </summary>
        public string Exclusion { get; set; }

        /// <summary>
        /// 要删除的客户组别，以逗号分隔（CheckClientType 为 Group 时用）
        /// </summary>
        public string GroupIdList { get; set; }

        /// <summary>
        /// 上一次 Delete 删除的客户数
        /// </summary>
        public int Count { get; private set; }

        /// <summary>
        /// 删除客户
        /// </summary>
        public void Delete()
        {
            string clientIdList = CheckClientType == CheckClientType.None ? ClientIdList ?? string.Empty : null;
            string groupIdList = CheckClientType == CheckClientType.Group ? GroupIdList ?? string.Empty : null;
            Count = dal.Delete(clientIdList, groupIdList, DeleteInfo, Exclusion);
        }
    }

    /// <summary>
    /// 删除客户的范围
    /// </summary>
    public enum CheckClientType
    {
        /// <summary>
        /// 全部客户
        /// </summary>
        All,

        /// <summary>
        /// 所选组别的客户
        /// </summary>
        Group,

        /// <summary>
        /// 所列ID的客户
        /// </summary>
        None
    }
}
