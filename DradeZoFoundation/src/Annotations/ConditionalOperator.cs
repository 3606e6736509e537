/*
 * Search operators as bit flags. Each member is a distinct power of two, so members combine; for
 * example, Equal | Contains is 17.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 搜索条件运算符
    /// </summary>
    [Flags]
    public enum ConditionalOperator
    {
        Equal = 1,
        NotEqual = 2,
        Like = 4,
        FullLike = 8,
        Contains = 16,
        ContainsText = 32,
        NotContains = 64,
        BeginsWith = 128,
        StartWith = 256,
        SurpportString = 512
    }
}
