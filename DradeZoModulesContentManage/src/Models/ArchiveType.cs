using System.ComponentModel.DataAnnotations;


namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// Plain values, not flags. PhysicalAndElectronic is its own value 2, not Physical combined
    /// with Electronic.
    /// </summary>
    public enum ArchiveType
    {
        /// <summary>
        /// 实体档案
        /// </summary>
        [Display(Name = "实体档案")] Physical = 0,

        /// <summary>
        /// 电子档案
        /// </summary>
        [Display(Name = "电子档案")] Electronic = 1,

        /// <summary>
        /// 实体和电子档案
        /// </summary>
        [Display(Name = "实体档案+电子档案")] PhysicalAndElectronic = 2
    }
}
