using System;
using System.Linq.Expressions;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 查询条件
    /// </summary>
    public class FindParam<T>
    {
        public FindParam(Expression<Func<T, bool>> where)
        {
            Where = where;
        }

        public Expression<Func<T, bool>> Where { get; }
    }
}
