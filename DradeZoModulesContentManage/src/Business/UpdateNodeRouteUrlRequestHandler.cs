/*
 * Refreshes the stored route URLs of content after node routes change. UpdateNodeRouteUrlRequest
 * carries the affected nodes, the new node list and the site. The handler loads every content mold
 * once and groups the affected nodes by mold id. It then calls
 * BaseContentLogicHelper.UpdateContentRouteUrl once per group whose mold is found and has one of
 * six listed mold types.
 */
using MediatR;
using DradeZo.Foundation.Abstractions;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace DradeZo.Modules.ContentManage.Business
{
    public class UpdateNodeRouteUrlRequest: IRequest<bool>
    {
        /// <summary>
        /// The site is fixed at construction, while both node lists stay settable.
        /// </summary>
        public UpdateNodeRouteUrlRequest(List<Node> nodeList,
            List<Node> newNodeList,
            Site site)
        {
            Site = site;
            NodeList = nodeList;
            NewNodeList = newNodeList;
        }

        public Site Site { get; }

        public List<Node> NodeList { get; set; }

        public List<Node> NewNodeList { get; set; }
    }

    public class UpdateNodeRouteUrlRequestHandler : IRequestHandler<UpdateNodeRouteUrlRequest, bool>, IInjectedService
    {
        private readonly BaseContentLogicHelper baseContentLogicHelper;
        private readonly ContentMoldLogic contentMoldLogic;

        public UpdateNodeRouteUrlRequestHandler(
            ContentMoldLogic contentMoldLogic,
            Admin.BusinessLogic.BaseContentLogicHelper baseContentLogicHelper
            )
        {
            this.baseContentLogicHelper = baseContentLogicHelper;
            this.contentMoldLogic = contentMoldLogic;
        }

        /// <summary>
        /// Always completes with true, whether or not any group was updated.
        /// </summary>
        public Task<bool> Handle(UpdateNodeRouteUrlRequest request, CancellationToken cancellationToken)
        {
            var nodeList = request.NodeList;
            var site = request.Site;
            var newNodeList = request.NewNodeList;

            // All molds are read once here and searched in memory for each group, instead of being
            // queried once per group.
            var contentMoldList = contentMoldLogic.GetAll().ToList();

            // Nodes with a null or non-positive MoldId are left out. For example, nodes with
            // MoldId 3, 3 and 7 form two groups and lead to at most two update calls.
            var item = nodeList.Where(x => x.MoldId != null && x.MoldId > 0).GroupBy(x => x.MoldId);

            foreach (var nodeGroup in item)
            {
                var moldId = nodeGroup.Key;
                var model = contentMoldList.FirstOrDefault(n => n.MoldId == moldId);
                // A mold id with no matching mold is skipped silently.
                if (model != null)
                {
                    // Each listed mold type makes the same call with the group, the new node list
                    // and the site. Any mold type not listed is skipped.
                    switch (model.MoldType)
                    {
                        case MoldType.Article:
                            baseContentLogicHelper.UpdateContentRouteUrl(nodeGroup.ToList(), newNodeList, site);
                            break;
                        case MoldType.Photo:
                            baseContentLogicHelper.UpdateContentRouteUrl(nodeGroup.ToList(), newNodeList, site);
                            break;
                        case MoldType.Video:
                            baseContentLogicHelper.UpdateContentRouteUrl(nodeGroup.ToList(), newNodeList, site);
                            break;
                        case MoldType.Content:
                            baseContentLogicHelper.UpdateContentRouteUrl(nodeGroup.ToList(), newNodeList, site);
                            break;
                        case MoldType.PublicInformation:
                            baseContentLogicHelper.UpdateContentRouteUrl(nodeGroup.ToList(), newNodeList, site);
                            break;
                        case MoldType.Archive:
                            baseContentLogicHelper.UpdateContentRouteUrl(nodeGroup.ToList(), newNodeList, site);
                            break;
                    }
                }
            }

            return Task.FromResult(true);
        }
    }
}
