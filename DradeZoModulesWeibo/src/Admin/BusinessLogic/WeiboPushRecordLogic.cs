/*
 * Gives uncached access to Weibo push records in the Weibo context. It implements IInjectedService
 * and inherits every operation.
 */
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Weibo.Data;
using DradeZo.Modules.Weibo.Models;

namespace DradeZo.Modules.Weibo.Admin.BusinessLogic
{
    /// <summary>
    /// 微博推送记录的业务逻辑
    /// </summary>
    public class WeiboPushRecordLogic : BaseLogic<WeiboPushRecord, GenericRepository<WeiboPushRecord, WeiboDbContext>>, IInjectedService
    {
        public WeiboPushRecordLogic(GenericRepository<WeiboPushRecord, WeiboDbContext> repository) : base(repository)
        {
        }
    }
}
