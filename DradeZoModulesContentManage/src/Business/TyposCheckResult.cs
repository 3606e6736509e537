using System.Collections.Generic;

namespace DradeZo.Modules.ContentManage.Business
{
    /// <summary>
    /// 内容校对的结果
    /// </summary>
    public class TyposCheckResult
    {
        /// <summary>
        /// 校对的内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 查出的错别字
        /// </summary>
        public IList<string> Typos { get; set; }
    }
}
