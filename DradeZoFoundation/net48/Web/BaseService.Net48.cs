namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 实体的服务基类（.NET Framework 版）：与 <see cref="BaseLogic{T, TRepository}"/> 相同的读写
    /// </summary>
    public class BaseService<T, TRepository> : BaseLogic<T, TRepository> where T : class where TRepository : DradeZo.Foundation.Data.IGenericRepository<T>, new()
    {
    }
}
