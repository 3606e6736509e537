namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 站点的节点变化后处理节点缓存
    /// </summary>
    public delegate bool NodeCacheHandler(int siteId);
}
