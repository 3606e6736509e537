using System;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 政务设置
    /// </summary>
    [Serializable]
    public class GVConfig
    {
        /// <summary>
        /// 依申请公开的办理时限（天）
        /// </summary>
        public int ApplicationFormTimeLimit { get; set; }
    }
}
