using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.IDal.Crm
{
    /// <summary>
    /// 企业资料数据访问接口
    /// </summary>
    public interface ICompany
    {
        /// <summary>
        /// 添加企业资料，新ID写回 companyInfo
        /// </summary>
        bool Add(CompanyInfo companyInfo);

        /// <summary>
        /// 更新企业资料
        /// </summary>
        bool Update(CompanyInfo companyInfo);

        /// <summary>
        /// 客户的企业资料，没有时 IsNull 为 true
        /// </summary>
        CompanyInfo GetCompanyByClientId(int clientId);

        /// <summary>
        /// 企业资料，没有时 IsNull 为 true
        /// </summary>
        CompanyInfo GetCompanyById(int companyId);

        /// <summary>
        /// 别的企业是否已用此名称
        /// </summary>
        bool Exists(int companyId, string companyName);

        /// <summary>
        /// 把企业模型的自定义字段写入模型表 tableName
        /// </summary>
        bool AddCompanyOption(string tableName, CompanyInfo companyInfo);

        /// <summary>
        /// 更新模型表 tableName 中企业的自定义字段，没有时添加
        /// </summary>
        bool UpdateCompanyOption(string tableName, CompanyInfo companyInfo);
    }
}
