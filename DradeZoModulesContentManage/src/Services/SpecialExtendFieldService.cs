using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 专题拓展字段服务
    /// </summary>
    public class SpecialExtendFieldService : CachedBaseService<SpecialExtendField, ContentManageDbContext>
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="powerCache"></param>
        public SpecialExtendFieldService(GenericCachedRepository<SpecialExtendField, ContentManageDbContext> repository, IPowerCache powerCache)
            : base(repository, powerCache)
        {
        }
    }
}
