using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Web;
using System;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Business;

/// <summary>
///  内容状态实用帮助类
/// </summary>
public class ContentStatusHelper<TModel> where TModel : class, IContent, new()
{
    /// <summary>
    /// 获取前台显示的状态的表达式.
    /// </summary>
    public static Expression<Func<TModel, bool>> GetShowOnFrontExpression()
    {
        // Builds x => (int)x.Status == (int)Status.Approve as an expression tree. The getter
        // comes from IContent, so one expression serves every content model and can go to a query
        // provider.
        var parameter = Expression.Parameter(typeof(TModel), "x");
        var propertyStatus = typeof(IContent).GetMethod("get_Status");
        var accessProperty = Expression.Property(parameter, propertyStatus);
        var convert = Expression.Convert(accessProperty, typeof(int));
        var equal = Expression.Equal(convert, Expression.Constant((int)Status.Approve, typeof(int)));
        return Expression.Lambda<Func<TModel, bool>>(equal, parameter);

    }

}
