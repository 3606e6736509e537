using System.Collections.Generic;

namespace DradeZo.Infrastructure.FulltextSearch.IndexManage
{
    /// <summary>
    /// 索引指令：内容新增、修改或删除后通知全文索引
    /// </summary>
    public interface IIndexInstructionProvider
    {
        /// <summary>
        /// 更新（或新增）一条内容的索引
        /// </summary>
        void AddUpdateInstruction(string indexContentProviderName, int id);

        /// <summary>
        /// 删除一条内容的索引
        /// </summary>
        void AddDeleteInstruction(string indexContentProviderName, int id);

        /// <summary>
        /// 批量更新索引
        /// </summary>
        void BatchAddUpdateInstruction(string indexContentProviderName, IEnumerable<int> ids);

        /// <summary>
        /// 批量删除索引：内容仍可在前台显示的不删除
        /// </summary>
        void BatchAddDeleteInstruction(string indexContentProviderName, IEnumerable<int> ids);

        /// <summary>
        /// 批量删除索引，不再核对内容
        /// </summary>
        void BatchAddDeleteInstructionByNotVerify(string indexContentProviderName, IEnumerable<int> ids);
    }
}
