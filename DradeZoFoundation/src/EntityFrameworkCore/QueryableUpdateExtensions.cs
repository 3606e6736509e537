/*
 * Turns a member-initialisation lambda into an EF Core bulk update. Each property assignment in
 * the lambda becomes one SetProperty call inside ExecuteUpdate, so the matching rows are changed
 * in the database without being loaded.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Query;

namespace DradeZo.Foundation.EntityFrameworkCore
{
    public static class QueryableUpdateExtensions
    {
        /// <summary>
        /// 在数据库中直接更新查询到的行：update 为成员初始化表达式（x => new T { A = ..., B = x.B }），只更新它列出的列，返回行数
        /// </summary>
        public static int Update<T>(this IQueryable<T> query, Expression<Func<T, T>> update) where T : class
        {
            // Only a body such as new T { ... } lists the columns to set. Any other lambda is
            // rejected before a query is built.
            if (!(update.Body is MemberInitExpression init))
            {
                throw new ArgumentException("The update must be a member initialisation such as x => new T { Name = x.Name }.", nameof(update));
            }
            // The overload that takes an expression for the value is found by reflection, because
            // the property type is known only for each binding at run time. Single throws unless
            // exactly one overload matches.
            var setProperty = typeof(UpdateSettersBuilder<T>).GetMethods()
                .Single(m => m.Name == "SetProperty" && m.GetParameters()[1].ParameterType.IsGenericType
                    && m.GetParameters()[1].ParameterType.GetGenericTypeDefinition() == typeof(Expression<>));
            // Returns the number of rows that ExecuteUpdate reports as affected.
            return query.ExecuteUpdate(setters =>
            {
                // OfType keeps only plain assignments, so nested member or list bindings are
                // skipped.
                foreach (var binding in init.Bindings.OfType<MemberAssignment>())
                {
                    // Each binding must be a property, because the member is cast to PropertyInfo.
                    var type = ((PropertyInfo)binding.Member).PropertyType;
                    // Builds x => x.Prop on the lambda's own parameter, so the value expression
                    // and the property selector share one parameter.
                    var property = Expression.Lambda(Expression.Property(update.Parameters[0], (PropertyInfo)binding.Member), update.Parameters);
                    // The value is wrapped in a Convert only when its type differs from the
                    // property type. Both lambdas then agree on the TProperty that SetProperty
                    // needs.
                    var value = Expression.Lambda(binding.Expression.Type == type ? binding.Expression : Expression.Convert(binding.Expression, type), update.Parameters);
                    // Closes the generic method over the property type and adds one column to the
                    // update for each binding.
                    setProperty.MakeGenericMethod(type).Invoke(setters, new object[] { property, value });
                }
            });
        }
    }
}
