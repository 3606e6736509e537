using System;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 不验证防伪令牌：管理后台的 POST 默认验证，有此标记的操作除外
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class DisableValidateAntiForgeryTokenAttribute : Attribute
    {
    }
}
