using DradeZo.Modules.ContentManage.Models;
using System.ComponentModel;

namespace DradeZo.Modules.ContentManage.ViewModel
{
    /// <summary>
    /// 导入配置
    /// </summary>
    [DisplayName("导入配置")]
    public class ImportSettingViewModel
    {
        /// <summary>
        /// 批量导入操作的管理员id
        /// </summary>
        public int AdministratorId { get; set; }
        /// <summary>
        /// 支持导入文件的类型
        /// </summary>
        public string FileType { get; set; }
        /// <summary>
        /// 支持导入文件上传地址
        /// </summary>
        public string FileHost { get; set; }
    }
}
