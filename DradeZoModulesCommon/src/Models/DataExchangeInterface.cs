using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 数据交换接口：与其他站点群交换内容的接口
    /// </summary>
    public class DataExchangeInterface
    {
        /// <summary>
        /// 接口Id
        /// </summary>
        [Key]
        public int DataExchangeInterfaceId { get; set; }

        /// <summary>
        /// 接口名称
        /// </summary>
        public string DataExchangeInterfaceName { get; set; }

        /// <summary>
        /// 对方接口的地址
        /// </summary>
        public string TargetInterfaceDomain { get; set; }

        /// <summary>
        /// 对方接口中本站群的接口Id（客户端Id）
        /// </summary>
        public int TargetDataExchangeInterfaceId { get; set; }

        /// <summary>
        /// 密钥
        /// </summary>
        public string SecretKey { get; set; }

        /// <summary>
        /// 是否允许推送
        /// </summary>
        public bool AllowPush { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool Enable { get; set; }

        /// <summary>
        /// 推送到外部站群的内容审核通过后是否允许修改
        /// </summary>
        public bool PushToOutSiteApproveAllowModify { get; set; }
    }
}
