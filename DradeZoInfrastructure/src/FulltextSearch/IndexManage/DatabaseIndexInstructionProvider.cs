/*
 * Carries out index instructions at once against the shared full-text index. Each update asks the
 * content provider registered under the given name for the item's index content. It writes that
 * content through IndexManage, or deletes the entry when the provider returns null. Content
 * providers are resolved lazily and looked up by name on every call. The batch methods treat a
 * null id list as empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Infrastructure.FulltextSearch.IndexManage
{
    /// <summary>
    /// 立即执行的索引指令：更新时向内容提供者取索引内容写入全文索引，内容已不应进入索引时删除
    /// </summary>
    public class DatabaseIndexInstructionProvider : IIndexInstructionProvider
    {
        private readonly Lazy<IEnumerable<IIndexContentProvider>> indexContentProviders;
        private readonly IndexManage indexManage;

        public DatabaseIndexInstructionProvider(Lazy<IEnumerable<IIndexContentProvider>> indexContentProviders, IndexManage indexManage)
        {
            this.indexContentProviders = indexContentProviders;
            this.indexManage = indexManage;
        }

        private IIndexContentProvider GetProvider(string indexContentProviderName)
        {
            // Takes the first provider whose name matches with ordinal string equality, or null
            // when none matches.
            return indexContentProviders.Value.FirstOrDefault(p => p.IndexContentProviderName == indexContentProviderName);
        }

        public void AddUpdateInstruction(string indexContentProviderName, int id)
        {
            var provider = GetProvider(indexContentProviderName);
            if (provider == null)
            {
                // An unknown provider name makes the update a silent no-op, and an existing index
                // entry is left in place.
                return;
            }
            var content = provider.GetIndexContent(id);
            if (content == null)
            {
                indexManage.DeleteIndex(indexContentProviderName, id);
            }
            else
            {
                indexManage.UpdateIndex(provider, id, content);
            }
        }

        public void AddDeleteInstruction(string indexContentProviderName, int id)
        {
            // Deletes without checking the content; IndexManage rewrites the file only when an
            // entry was really removed.
            indexManage.DeleteIndex(indexContentProviderName, id);
        }

        public void BatchAddUpdateInstruction(string indexContentProviderName, IEnumerable<int> ids)
        {
            foreach (var id in ids ?? Enumerable.Empty<int>())
            {
                // Each id takes the single-item path, so each id makes its own provider lookup and
                // content fetch.
                AddUpdateInstruction(indexContentProviderName, id);
            }
        }

        public void BatchAddDeleteInstruction(string indexContentProviderName, IEnumerable<int> ids)
        {
            // Looked up once before the loop. A missing provider means every id is deleted without
            // checking.
            var provider = GetProvider(indexContentProviderName);
            foreach (var id in ids ?? Enumerable.Empty<int>())
            {
                // 内容仍可在前台显示时保留其索引
                if (provider == null || provider.GetIndexContent(id) == null)
                {
                    indexManage.DeleteIndex(indexContentProviderName, id);
                }
            }
        }

        public void BatchAddDeleteInstructionByNotVerify(string indexContentProviderName, IEnumerable<int> ids)
        {
            foreach (var id in ids ?? Enumerable.Empty<int>())
            {
                indexManage.DeleteIndex(indexContentProviderName, id);
            }
        }
    }
}
