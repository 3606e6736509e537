/*
 * Kinds of template path, numbered implicitly from Default = 0.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 模板路径类型
    /// </summary>
    public enum ViewPathType
    {
        Default,
        ViewsPath,
        Content,
        ContentView,
        ListView,
        File,
        Id
    }
}
