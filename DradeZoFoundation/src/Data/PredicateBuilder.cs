/*
 * Builds boolean expression trees from smaller conditions: seeds, negation, and And/Or. Combining
 * rewrites the second lambda's parameter to the first one's, so the result is a single-parameter
 * lambda that a LINQ provider can translate instead of an Invoke of one lambda inside another.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace DradeZo.Foundation.Data
{
    /// <summary>
    /// 组合条件表达式：And/Or 把两个条件合成一个（第二个条件的参数换成第一个的），可由 EF Core 翻译
    /// </summary>
    public static class PredicateBuilder
    {
        /// <summary>
        /// 以 predicate 开始的条件
        /// </summary>
        public static Expression<Func<T, bool>> Create<T>(Expression<Func<T, bool>> predicate)
        {
            // Returns the predicate unchanged, giving a typed starting point for chained And/Or
            // calls.
            return predicate;
        }

        /// <summary>
        /// True is the neutral seed for a chain of And calls, and False is the neutral seed for a
        /// chain of Or calls.
        /// </summary>
        public static Expression<Func<T, bool>> True<T>()
        {
            return x => true;
        }

        public static Expression<Func<T, bool>> False<T>()
        {
            return x => false;
        }

        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> first, Expression<Func<T, bool>> second)
        {
            return Combine(first, second, Expression.AndAlso);
        }

        public static Expression<Func<T, bool>> Or<T>(this Expression<Func<T, bool>> first, Expression<Func<T, bool>> second)
        {
            return Combine(first, second, Expression.OrElse);
        }

        public static Expression<Func<T, bool>> Not<T>(this Expression<Func<T, bool>> expression)
        {
            // The negated body keeps the original parameters, so the lambda stays bound.
            return Expression.Lambda<Func<T, bool>>(Expression.Not(expression.Body), expression.Parameters);
        }

        private static Expression<Func<T, bool>> Combine<T>(Expression<Func<T, bool>> first, Expression<Func<T, bool>> second, Func<Expression, Expression, BinaryExpression> merge)
        {
            // A null side yields the other side unchanged, so conditions can be accumulated
            // starting from null.
            if (first == null)
            {
                return second;
            }
            if (second == null)
            {
                return first;
            }
            // Without rebinding, the second body would reference a parameter the new lambda does
            // not declare. For x => x.A > 1 and y => y.B, the result is x => x.A > 1 && x.B.
            var body = new ParameterReplacer(second.Parameters[0], first.Parameters[0]).Visit(second.Body);
            return Expression.Lambda<Func<T, bool>>(merge(first.Body, body), first.Parameters);
        }

        private class ParameterReplacer : ExpressionVisitor
        {
            private readonly ParameterExpression from;
            private readonly ParameterExpression to;

            public ParameterReplacer(ParameterExpression from, ParameterExpression to)
            {
                this.from = from;
                this.to = to;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                // Matches by reference, so only the exact parameter object of the second lambda is
                // replaced.
                return node == from ? to : base.VisitParameter(node);
            }
        }
    }
}
