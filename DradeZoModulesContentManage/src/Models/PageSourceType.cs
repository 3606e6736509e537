using System.ComponentModel.DataAnnotations;


namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// Tells a page which screen opened it. Each Mold value is paired with the matching workbench
    /// or content-management page.
    /// </summary>
    public enum PageSourceType
    {
        /// <summary>
        /// 工作台
        /// </summary>
        MyWorkbench=0,

        /// <summary>
        /// 信息管理
        /// </summary>
        ContentManage=1,

        /// <summary>
        /// 工作台（Mold）
        /// </summary>
        MyWorkbenchMold=2,

        /// <summary>
        /// 信息管理（Mold）
        /// </summary>
        ContentManageMold=3

    }
}
