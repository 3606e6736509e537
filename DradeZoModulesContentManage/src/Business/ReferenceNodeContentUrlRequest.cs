/*
 * Carries the inputs for one run that queues reference-node content URLs, sent through MediatR to
 * a handler that returns the number of task details added. All values are set once in the
 * constructor and are read-only.
 */
using MediatR;
using DradeZo.Foundation.MediatR;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;

namespace DradeZo.Modules.ContentManage.Business
{
    public class ReferenceNodeContentUrlRequest<T> : IRequest<int> where T : class, IContent, new()
    {
        public ReferenceNodeContentUrlRequest(Node node, List<int> referenceNodeIds, int priority, bool isDelete,
            int taskId, ActionType type)
        {
            Node = node;
            ReferenceNodeIds = referenceNodeIds;
            Priority = priority;
            IsDelete = isDelete;
            TaskId = taskId;
            Type = type;
        }
        public Node Node { get; }

        public List<int> ReferenceNodeIds { get; }

        public int Priority { get; }

        /// <summary>
        /// True selects deletion: no approval filter, .html is forced onto the URLs, and tasks are
        /// queued only when Type is Delete.
        /// </summary>
        public bool IsDelete { get; }

        public int TaskId { get; }

        public ActionType Type { get; }
    }
}
