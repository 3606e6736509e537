using System.Collections.Generic;

namespace DradeZo.SiteFactory.IDal.Accessories
{
    /// <summary>
    /// 字符过滤和站内链接数据访问接口
    /// </summary>
    public interface IWordReplace
    {
        /// <summary>
        /// 启用的字符过滤项（ReplaceType 为 0）：要替换的字符和替换成的字符，按优先级排列
        /// </summary>
        IList<KeyValuePair<string, string>> GetFilterWords();
    }
}
