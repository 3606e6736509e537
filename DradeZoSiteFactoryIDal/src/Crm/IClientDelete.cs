namespace DradeZo.SiteFactory.IDal.Crm
{
    /// <summary>
    /// 删除客户的数据访问接口
    /// </summary>
    public interface IClientDelete
    {
        /// <summary>
        /// 删除客户的全部联系人
        /// </summary>
        void DelContacter(int clientId);

        /// <summary>
        /// 删除客户（clientIdList、groupIdList 为 null 时不按其限定），deleteInfo 为一并删除的相关信息，
        /// exclusion 为不删除的客户（Balance 有余额的、Owner 有所有者的）；返回删除的客户数
        /// </summary>
        int Delete(string clientIdList, string groupIdList, string deleteInfo, string exclusion);
    }
}
