using Microsoft.Extensions.Configuration;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// “公共信息”审核记录Service
    /// </summary>
    public class PublicInformationAuditRecordService : CachedBaseService<PublicInformationAuditRecord, ContentManageDbContext>
    {

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="powerCache"></param>
        public PublicInformationAuditRecordService(Foundation.Data.GenericCachedRepository<PublicInformationAuditRecord, ContentManageDbContext> repository, IPowerCache powerCache)
            : base(repository, powerCache)
        {
        }
    }
}
