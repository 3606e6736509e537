/*
 * Process-wide registry of per-module delete callbacks, keyed by module name; each Action takes a
 * content Id and a model type name.
 */
using System;
using System.Collections.Generic;

namespace DradeZo.Modules.Common.Business
{
    /// <summary>
    /// 删除内容时还要删除的其他模块的关联数据：键为模块名，值为按内容Id与模型类型名删除的方法（各模块启动时登记）
    /// </summary>
    public static class RelationDeleteManager
    {
        public static Dictionary<string, Action<int, string>> ContentRelations { get; } = new Dictionary<string, Action<int, string>>();
    }
}
