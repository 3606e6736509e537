/*
 * Pushes a content item to an external site's save endpoint. The content type comes from the mold
 * of the source item's node, and the target site comes from the interface named in the category
 * relation. It gets an access token, posts the item as JSON and, on any non-OK reply, posts once
 * more with a new token. The model's ExternalSiteId holds the target id only while it is sent and
 * is set back afterwards.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

using Newtonsoft.Json;

using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers {
    /// <summary>
    /// 平台共享数据控制器
    /// </summary>
    public partial class BasePlatformDataCenterController<TModel, TViewModel, TLogic> : BaseDataCenterController<TModel, TViewModel, TLogic> where TModel : class, IContent, new() where TViewModel : class, IViewContent, new() where TLogic : BaseContentLogic<TModel> {
        /// <summary>
        /// 同步到外站接口
        /// </summary>
        /// <param name="model">内容模型</param>
        /// <param name="externalCategoryRelation">外站接口设定</param>
        public virtual async Task UpdateToExternalSite(TModel model, ExternalCategoryRelation externalCategoryRelation) {
            var content = model;
            this.ReplaceFullPath(content);
            var sourceModel = this.Logic.GetEntity(a => a.ContentId == content.SourceId);
            var node = this.nodeLogic.GetEntity(sourceModel.NodeId.Value);
            // Null when the node has no mold or the mold is not found; a null type prints as
            // empty, so the route becomes "/ContentManage//Save".
            MoldType? type = node.MoldId.HasValue ? this.contentMoldLogic.GetEntity(node.MoldId.Value)?.MoldType : null;
            var api = this.webApiHelper;
            var siteInterfaceLogic = this.SiteInterfaceLogic;
            var siteInterface = siteInterfaceLogic.GetEntity(externalCategoryRelation.SiteInterfaceId.GetValueOrDefault());
            // Keeps the caller's ExternalSiteId, or 0 if it had none, so it can be put back at the
            // end.
            var relationId = 0;
            if (content.ExternalSiteId.HasValue) {
                relationId = content.ExternalSiteId.Value;
            }

            // Put in place before serializing, so the JSON sent carries the target interface id.
            content.ExternalSiteId = siteInterface.TargetDataExchangeInterfaceId;
            var url = new Uri(siteInterface.TargetInterfaceDomain).AbsoluteUri;
            // 获取访问token
            var externalSiteId = siteInterface.TargetDataExchangeInterfaceId.ToString();
            var accessToken = siteInterface.SecretKey;
            var token = await api.GetApiToken(externalSiteId, accessToken, siteInterface.TargetInterfaceDomain);
            var message = JsonConvert.SerializeObject(content);
            // The bytes are kept so the retry can wrap them in a new content object.
            var byteArray = Encoding.UTF8.GetBytes(message);
            var bodyContent = new ByteArrayContent(byteArray);
            bodyContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(mediaType: "application/json");
            var response = await api.PostRequest(token, url ?? "", $"/ContentManage/{type}/Save?categoryId={externalCategoryRelation.ExternalCategoryId}&externalSiteId={siteInterface.TargetDataExchangeInterfaceId}&submittingPerson={content.SubmittingPerson}", bodyContent);
            if (response.StatusCode != System.Net.HttpStatusCode.OK) {
                // Any non-OK status is taken as a possibly stale token, so the cached entry for
                // this site and key is removed before asking for a token again.
                powerCache.Remove($"{externalSiteId}_{accessToken}_AccessToken");
                token = await api.GetApiToken(externalSiteId, accessToken, siteInterface.TargetInterfaceDomain);
                var retryContent = new ByteArrayContent(byteArray);
                retryContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(mediaType: "application/json");
                // The retry's response is not checked.
                await api.PostRequest(token, url ?? "", $"/ContentManage/{type}/Save?categoryId={externalCategoryRelation.ExternalCategoryId}&externalSiteId={siteInterface.TargetDataExchangeInterfaceId}&submittingPerson={content.SubmittingPerson}", retryContent);
            }
            // Puts back the value kept earlier; a model that had no id now holds 0 rather than
            // null.
            content.ExternalSiteId = relationId;
        }
    }
}
