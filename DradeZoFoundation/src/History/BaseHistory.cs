using System;
using System.ComponentModel.DataAnnotations;
using DradeZo.Foundation.Annotations;

namespace DradeZo.Foundation.History
{
    /// <summary>
    /// 历史记录：一次修改前后不同的字段（Details 为 {"NewData":{...},"OldData":{...}}）、修改人、IP和时间
    /// </summary>
    public abstract class BaseHistory
    {
        /// <summary>
        /// 历史记录Id
        /// </summary>
        [Key, Id]
        public int HistoryId { get; set; }

        /// <summary>
        /// 所记录的数据的Id
        /// </summary>
        [SuperordinateId]
        public int SourceId { get; set; }

        /// <summary>
        /// 修改的内容（JSON）
        /// </summary>
        [Text("修改内容")]
        public string Details { get; set; }

        /// <summary>
        /// 修改人
        /// </summary>
        [Text("修改人", 50)]
        public string UserName { get; set; }

        /// <summary>
        /// 修改人的IP
        /// </summary>
        [Text("IP地址", 50)]
        public string IpAddress { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime SubmitTime { get; set; }
    }
}
