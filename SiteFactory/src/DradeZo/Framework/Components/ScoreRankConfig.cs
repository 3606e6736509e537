using System;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 积分等级设置
    /// </summary>
    [Serializable]
    public class ScoreRankConfig
    {
    }
}
