/*
 * Supplies the IP restriction string for an archive item. A model already stored in the current
 * HTTP context items under "ContetModel" takes precedence; otherwise the archive is loaded by id
 * through ArchiveLogic.
 */
using System.Collections.Generic;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.IPLimit;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Business.IPLimitProvider
{
    /// <summary>
    /// 归档 IP限制提供类
    /// </summary>
    public class ArchiveIPLimitProvider : IIPLimitProvider
    {
        private readonly ArchiveLogic archiveLogic;

        public ArchiveIPLimitProvider(ArchiveLogic archiveLogic)
        {
            this.archiveLogic = archiveLogic;
        }

        /// <summary>
        /// 获取内容 IP限制
        /// </summary>
        /// <param name="id">内容id</param>
        /// <returns></returns>
        public string GetIPLimit(int id)
        {
            //在编辑前台内容时不会存在此值,在审核时可能存在
            var contentModel = HttpContextTemp.Current.Items["ContetModel"];
            // When the context item exists but is not an Archive, the as-cast yields null and null
            // is returned without trying the lookup by id.
            if (contentModel != null)
                return (contentModel as Archive)?.IPLimit;

            var model = archiveLogic.GetEntity(id);
            return model?.IPLimit;
        }

        /// <summary>
        /// 获取内容父级IP限制
        /// </summary>
        /// <param name="id">内容id</param>
        /// <returns></returns>
        public IEnumerable<string> GetParentIPLimit(int id)
        {
            // No parent restrictions are produced for archives; callers get null, not an empty
            // sequence.
            return null;
        }
    }
}
