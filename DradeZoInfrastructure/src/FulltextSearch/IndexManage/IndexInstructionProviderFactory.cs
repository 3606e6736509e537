/*
 * Hands out index instruction providers that share this factory's lazily resolved content
 * providers and its IndexManage instance. Only the Database implementation type is supported, and
 * any other value throws NotSupportedException. Because the list arrives as a Lazy, no content
 * provider is built until an instruction first looks one up.
 */
using System;
using System.Collections.Generic;
using DradeZo.Foundation.Abstractions;

namespace DradeZo.Infrastructure.FulltextSearch.IndexManage
{
    /// <summary>
    /// 索引指令提供者工厂：指令交给请求中的全部内容提供者与全文索引执行。
    /// 内容提供者在首次使用时才取出：它们所用的逻辑类又要用本工厂。
    /// </summary>
    public class IndexInstructionProviderFactory : IIndexInstructionProviderFactory, IInjectedService
    {
        private readonly Lazy<IEnumerable<IIndexContentProvider>> indexContentProviders;
        private readonly IndexManage indexManage;

        public IndexInstructionProviderFactory(Lazy<IEnumerable<IIndexContentProvider>> indexContentProviders, IndexManage indexManage)
        {
            this.indexContentProviders = indexContentProviders;
            this.indexManage = indexManage;
        }

        public IIndexInstructionProvider CreateProvider(IndexInstructionProviderImplementationType implementationType = IndexInstructionProviderImplementationType.Database)
        {
            switch (implementationType)
            {
                case IndexInstructionProviderImplementationType.Database:
                    // Each call returns a new provider, but all of them wrap the same Lazy, so the
                    // provider list is resolved once per factory.
                    return new DatabaseIndexInstructionProvider(indexContentProviders, indexManage);
                default:
                    throw new NotSupportedException("不支持的索引指令实现方式：" + implementationType);
            }
        }
    }
}
