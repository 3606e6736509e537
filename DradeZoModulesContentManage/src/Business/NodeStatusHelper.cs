/*
 * Builds the query filter for nodes shown on the front end: only those whose status is Open.
 */
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Business
{
    internal class NodeStatusHelper
    {
        internal static Expression<Func<Node, bool>> GetShowOnFrontExpression()
        {
            return x => x.NodeStatus == NodeStatus.Open;
        }
    }
}
