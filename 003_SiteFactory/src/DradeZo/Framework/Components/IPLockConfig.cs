using System;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// IP 访问限制设置
    /// </summary>
    [Serializable]
    public class IPLockConfig
    {
    }
}
