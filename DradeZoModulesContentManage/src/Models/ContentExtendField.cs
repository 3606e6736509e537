using System.Collections.Generic;
using System.ComponentModel;
using DradeZo.Foundation.Annotations;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.Common.Models;


namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 内容扩展字段
    /// </summary>
    [Grid(SortOrder.ById)]
    [DisplayName("扩展字段")]
    public class ContentExtendField : BaseExtendField<ContentMold>
    {
        /// <summary>
        /// 扩展字段权限
        /// </summary>
        [IgnoreValidation]
        public virtual ICollection<FieldPermission> FieldPermissions { get; set; }
    }
}
