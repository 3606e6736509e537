namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 文章服务（标记接口，没有调用方通过它调用成员）
    /// </summary>
    public interface IArticleService
    {
    }
}
