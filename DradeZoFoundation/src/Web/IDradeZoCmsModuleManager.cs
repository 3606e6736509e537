/*
 * Supplies the ICmsModule implementations that callers iterate over.
 */
using System.Collections.Generic;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 已加载的内容模块
    /// </summary>
    public interface IDradeZoCmsModuleManager
    {
        IEnumerable<ICmsModule> GetModules();
    }
}
