namespace DradeZo.Modules.ContentManage.ViewModel
{
    /// <summary>
    /// 图集类
    /// </summary>
    public class PhotoViewModel:BaseContentViewModel
    {
        /// <summary>
        /// 附加属性
        /// </summary>
        public string Photos { get; set; }
    }
}
