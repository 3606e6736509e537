/*
 * Values are powers of two so verbs combine with |; for example, Get | Post is 3.
 */
using System;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// HTTP 请求方法
    /// </summary>
    [Flags]
    public enum HttpVerbs
    {
        Get = 1,
        Post = 2,
        Put = 4,
        Delete = 8,
        Head = 16,
        Patch = 32,
        Options = 64
    }
}
