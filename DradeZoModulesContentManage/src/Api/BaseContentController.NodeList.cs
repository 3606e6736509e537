using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Api
{
    public partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : BaseApiController
    where TModel : class, IContent, new()
    where TLogic : BaseContentLogic<TModel>
    where THistory : Foundation.History.BaseHistory, new()
    where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// api接口：发来请求的接口（本站群中Id为 targetDataExchangeInterfaceId）可以送稿的站点和栏目树（JSON）。
        /// 站点须允许所有站点报送，或允许申请报送且指定了该接口；已收到过来源内容 sourceId 的栏目不可选。
        /// </summary>
        [WebApiAuthorize, DisableValidateAntiForgeryToken]
        public string GetExternalSiteNodeListForBatch([FromQuery]int targetDataExchangeInterfaceId, [FromQuery]int dataExchangeInterfaceId, [FromQuery]string contentId, [FromQuery]string moldType, [FromQuery]int sourceType, [FromQuery]string sourceId, [FromQuery]string externalSourceSiteId)
        {
            var designatingSiteIds = siteAllowDesignatedSiteRelationLogic.GetMany(r => !r.IsSiteOrInterface && r.DesignatedSiteId == targetDataExchangeInterfaceId).Select(r => r.SiteId).ToList();
            var siteIds = siteLogic.GetMany(x => x.Enable && (x.OtherSiteSendPermissionType == OtherSiteSendPermissionType.AllowAllSiteSend
                    || (x.OtherSiteSendPermissionType == OtherSiteSendPermissionType.AllowApplySend && designatingSiteIds.Contains(x.SiteId))))
                .Select(x => x.SiteId).ToList();
            var tree = GetExternalSiteNodeTree(moldType, siteIds, targetDataExchangeInterfaceId, dataExchangeInterfaceId).ToList();
            if (int.TryParse(sourceId, out var source) && source > 0)
            {
                var receivedNodeIds = Logic.GetMany(x => x.SourceId == source && x.ExternalSiteId == targetDataExchangeInterfaceId && x.NodeId != null).Select(x => x.NodeId.Value).ToList();
                tree.Where(n => receivedNodeIds.Contains(n.TreeParentNodeId)).ToList().ForEach(n => n.Enable = false);
            }
            return JsonConvert.SerializeObject(tree);
        }
    }
}
