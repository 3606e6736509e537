namespace DradeZo.Foundation.Data
{
    /// <summary>
    /// 提供自定义筛选条件的业务逻辑（另实现 IAutomaticMatchingFilterConstraint&lt;T&gt; 给出各字段的条件）
    /// </summary>
    public interface IFilterConstraintProvider
    {
    }
}
