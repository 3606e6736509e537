using System.Collections;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 编辑一个不存于数据库的模型（如批量替换的条件）的控制器
    /// </summary>
    public abstract class AdminBaseModelController<TModel> : AdminBaseController where TModel : class, new()
    {
        /// <summary>
        /// 为视图提供数据源
        /// </summary>
        protected void InjectDataSource(string dataSourceName, IEnumerable dataSource)
        {
            ViewData[DataSourceHelper.GetDataSourceViewDataKey(dataSourceName)] = dataSource;
        }
    }
}
