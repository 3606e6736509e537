using System.ComponentModel.DataAnnotations.Schema;
using DradeZo.Infrastructure.ExtendMold;

namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 部门的扩展内容（由 ExtendContent 按部门模型的扩展字段读出）；只在 ASP.NET Core 版本中编译
    /// </summary>
    public partial class GlobalDepartment
    {
        private ExtendContent extendContentObject;

        /// <summary>
        /// 扩展内容
        /// </summary>
        [NotMapped]
        public ExtendContent ExtendContentObject => extendContentObject ?? (extendContentObject = new ExtendContent());
    }
}
