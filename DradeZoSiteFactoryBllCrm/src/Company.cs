using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Crm;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.Bll.Crm
{
    /// <summary>
    /// 企业客户的企业资料
    /// </summary>
    public sealed class Company
    {
        private static readonly ICompany dal = DataAccess.CreateCompany();

        private Company()
        {
        }

        /// <summary>
        /// 添加企业资料
        /// </summary>
        public static bool Add(CompanyInfo companyInfo)
        {
            return dal.Add(companyInfo);
        }

        /// <summary>
        /// 更新企业资料
        /// </summary>
        public static bool Update(CompanyInfo companyInfo)
        {
            return dal.Update(companyInfo);
        }

        /// <summary>
        /// 客户的企业资料
        /// </summary>
        public static CompanyInfo GetCompanyByClientId(int clientId)
        {
            return dal.GetCompanyByClientId(clientId);
        }

        /// <summary>
        /// 企业资料，没有时 IsNull 为 true
        /// </summary>
        public static CompanyInfo GetCompanyById(int companyId)
        {
            return dal.GetCompanyById(companyId);
        }

        /// <summary>
        /// 别的企业是否已用此名称
        /// </summary>
        public static bool Exists(int companyId, string companyName)
        {
            return dal.Exists(companyId, companyName);
        }

        /// <summary>
        /// 保存企业模型的自定义字段
        /// </summary>
        public static bool AddCompanyOption(string tableName, CompanyInfo companyInfo)
        {
            return dal.AddCompanyOption(tableName, companyInfo);
        }

        /// <summary>
        /// 更新企业模型的自定义字段
        /// </summary>
        public static bool UpdateCompanyOption(string tableName, CompanyInfo companyInfo)
        {
            return dal.UpdateCompanyOption(tableName, companyInfo);
        }
    }
}
