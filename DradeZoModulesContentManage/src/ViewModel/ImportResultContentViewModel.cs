using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.ViewModel
{
    /// <summary>
    /// 导入后的数据
    /// </summary>
    public class ImportResultContentViewModel
    {
        /// <summary>
        /// 导入Excel定义的模型ID
        /// </summary>
        public int? MoldId { get; set; }

        /// <summary>
        /// 导入Excel定义的内容ID
        /// </summary>
        public int ContentId { get; set; }

        /// <summary>
        /// 导入Excel定义的原始ID
        /// </summary>
        public int OriginalId { get; set; }

        /// <summary>
        /// 导入Excel定义的栏目ID
        /// </summary>
        public int NodeId { get; set; }
    }
}
