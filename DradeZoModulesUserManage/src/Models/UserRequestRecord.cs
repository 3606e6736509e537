/*
 * Entity for one user request, storing the client IP, session, operator, source page or API, time
 * and request type. Migration UpV2200_V3000 added the Operator and Source columns.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Logging;

namespace DradeZo.Modules.UserManage.Models
{
    public class UserRequestRecord:IUserRequestRecord
    {
        [Id("用户请求记录Id")]
        public int Id { get; set; }


        [ClientIPAddressAttribute("IP地址", ShowForEdit = false)]
        public string Ip { get; set; }

        [TextAttribute("SessionId")]
        public string SessionId { get; set; }

        /// <summary>
        /// The migration creates this column with a 100-character limit, but unlike Source no
        /// MaxLength is declared here.
        /// </summary>
        [TextAttribute("操作人")]
        public string Operator { get; set; }

        /// <summary>
        /// 来源可以是页面或者API地址。
        /// </summary>
        [Text("来源", MaxLength = 1000)]
        public string Source { get; set; }

        [DateTime("请求时间")]
        [Index]
        public DateTime RequestTime { get; set; }

        public RequestType Type { get; set; }
    }
}
