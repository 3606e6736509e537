namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// 转到按分类列出的管理页时的路由参数
    /// </summary>
    public class PageParamCategoryId
    {
        public PageParamCategoryId(int categoryId)
        {
            CategoryId = categoryId;
        }

        /// <summary>
        /// 分类Id
        /// </summary>
        public int CategoryId { get; }
    }
}
