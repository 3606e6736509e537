/*
 * Exposes three API actions of the generic content controller for syncing content with external
 * site-group nodes. Each action first checks the interface id and the JSON map from source content
 * ids to node ids. When either check fails, it writes a file log and returns OK or an empty result
 * instead of an error status. SendToExternalSiteNodeData copies two source-node fields from the
 * posted model onto matching local contents. GetExternalSiteContentsMoldType resolves each
 * content's node to that node's mold type. CleanTargetContent passes its arguments to UpdateData
 * with the "Clean" mode.
 */
using HtmlAgilityPack;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Api
{
    /// <summary>
    /// 正文内容控制器的基类
    /// </summary>
    /// <typeparam name="TModel">该控制器所对应的正文模型</typeparam>
    /// <typeparam name="TLogic">该控制器所使用的业务逻辑类</typeparam>
    /// <typeparam name="THistory">该控制器所对应的历史记录表的类型。</typeparam>
    /// <typeparam name="THistoryLogic">该控制器所使用的历史记录管理的业务逻辑类</typeparam>
    public partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : BaseApiController
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        #region API

        /// <summary>
        /// 发送正文到外站群节点中显示
        /// </summary>
        /// <param name="model">正文模型的JSON对象。</param>
        /// <param name="siteInterfaceId">目标外站群节点，即外站群接口（DataExchangeInterface表的DataExchangeInterfaceId主键）</param>
        /// <param name="contentIdNodeIdsStr">新增内容到外站群节点的时候上传的。该参数的值为发布端的正文Id到发布端节点Id之间的映射，用于下次发布该正文的时候，能知道以前发布到了哪个节点上。</param>
        /// <returns></returns>
        [HttpPost, WebApiAuthorize, DisableValidateAntiForgeryToken]
        public virtual OkResult SendToExternalSiteNodeData([FromBody]TModel model, [FromQuery]int siteInterfaceId, [FromQuery]string contentIdNodeIdsStr)
        {
            // A non-positive interface id is logged and still answered with 200 OK, so the caller
            // sees no error.
            if (siteInterfaceId <= 0)
            {
                logger.AddFileLog("自动同步外站群的更改失败,报送出去的外站群接口Id无效！\r\n siteInterfaceId:" + siteInterfaceId);
                return Ok();
            }
            // The map must pass CheckContentIdNodeIdsJson before it is deserialized.
            var result = ContentApiValidationHelper.CheckContentIdNodeIdsJson(contentIdNodeIdsStr);
            if (!result.Result)
            {
                logger.AddFileLog("自动同步外站群的更改失败,内容Id无效！\r\n contentIdNodeIdsStr:" + contentIdNodeIdsStr);
                return Ok();
            }

            var siteInterface = DataExchangeInterfaceLogic.GetEntity(x => x.DataExchangeInterfaceId == siteInterfaceId);
            // Keys are source content ids and values are node ids. For example, {"15":3,"16":3}
            // gives sourceIds [15,16] and nodeIds [3,3].
            var dic = JsonConvert.DeserializeObject<Dictionary<int, int>>(contentIdNodeIdsStr);
            var sourceIds = dic?.Select(x => x.Key)?.ToList();
            var nodeIds = dic?.Select(x => x.Value)?.ToList();
            // Every condition must hold for the update to run. Otherwise nothing changes and OK is
            // still returned.
            if (model != null && !string.IsNullOrEmpty(contentIdNodeIdsStr) && dic != null && dic.Any() && siteInterface != null && sourceIds != null && sourceIds.Any() && nodeIds != null && nodeIds.Any())
            {
                // Enum.Parse throws if the type name is not a MoldType member. The model's runtime
                // type can differ from TModel, so both names are resolved and compared.
                var controllerMoldType = (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name);
                var modelMoldType = (MoldType)Enum.Parse(typeof(MoldType), model.GetType().Name);
                //类型一致，则是相同控制器在处理推送
                if (controllerMoldType == modelMoldType)
                {
                    // A local content matches when its SourceId is in the map and either its
                    // NodeId is one of the mapped nodes, or its SourceType is 1 or 2, its
                    // ExternalSiteId is this interface and it has no SourceSiteId. Only the
                    // ContentIds are kept for the batch update.
                    var pushContents = Logic.GetMany(x => sourceIds.Contains(x.SourceId) && (nodeIds.Contains(x.NodeId.Value) || (((int)x.SourceType == 2 || (int)x.SourceType == 1) && x.ExternalSiteId == siteInterface.DataExchangeInterfaceId && x.SourceSiteId == null)))?.Select(x => x.ContentId)?.ToList();
                    if (pushContents != null && pushContents.Any())
                    {
                        // Only SourceNodeDirectory and ExternalSourceNodeId are written, taken
                        // from the posted model. All other columns stay as they are.
                        Logic.BatchUpdate(m => pushContents.Contains(m.ContentId), m => new TModel { SourceNodeDirectory = model.SourceNodeDirectory, ExternalSourceNodeId = model.ExternalSourceNodeId });
                    }
                }
            }
            return Ok();
        }

        /// <summary>
        /// 根据内容id，目标外站群查询增量模式下，内容应该属于的栏目和栏目属于的模型
        /// </summary>
        /// <param name="siteInterfaceId">目标外站群</param>
        /// <param name="contentIdNodeIdsStr">内容id到栏目id的映射</param>
        /// <returns>内容应该属于的栏目和栏目的模型的类型，找不到返回空</returns>
        [WebApiAuthorize, DisableValidateAntiForgeryToken]
        public Dictionary<int, MoldType> GetExternalSiteContentsMoldType([FromQuery]int siteInterfaceId, [FromQuery]string contentIdNodeIdsStr)
        {
            // This empty dictionary is returned on any failed check or when nothing is resolved.
            var dic = new Dictionary<int, MoldType>();
            if (siteInterfaceId <= 0)
            {
                logger.AddFileLog("根据ContentId和NodeId获取对应的MoldType失败,报送出去的外站群接口Id无效！\r\n siteInterfaceId:" + siteInterfaceId);
                return dic;
            }
            var result = ContentApiValidationHelper.CheckContentIdNodeIdsJson(contentIdNodeIdsStr);
            if (!result.Result)
            {
                logger.AddFileLog("根据ContentId和NodeId获取对应的MoldType失败,内容Id无效！\r\n contentIdNodeIdsStr:" + contentIdNodeIdsStr);
                return dic;
            }
            // Deserialization happens only after the JSON check has passed.
            var contentIdNodeIds = JsonConvert.DeserializeObject<Dictionary<int, int>>(contentIdNodeIdsStr);

            var siteInterface = DataExchangeInterfaceLogic.GetEntity(x => x.DataExchangeInterfaceId == siteInterfaceId);
            if (!string.IsNullOrEmpty(contentIdNodeIdsStr) && contentIdNodeIds != null && contentIdNodeIds.Any() && siteInterface != null)
            {
                // All molds are loaded once, so each content needs a single node query.
                var moldLis = contentMoldLogic.GetAll()?.ToList();
                var contentIds = contentIdNodeIds?.Select(x => x.Key)?.ToList();
                foreach (var contentId in contentIds)
                {
                    // Dictionary keys are unique, so this finds the one node id mapped to the
                    // content.
                    var nodeId = contentIdNodeIds.FirstOrDefault(x => x.Key == contentId).Value;
                    var node = nodeLogic.GetEntity(nodeId);
                    // The node's MoldId selects the mold whose MoldType becomes this content's
                    // value.
                    var moldType = moldLis.FirstOrDefault(x => x.MoldId == node.MoldId).MoldType;
                    // Content ids come from the map's unique keys, so Add never meets a duplicate.
                    dic.Add(contentId, moldType);
                }

            }
            return dic;
        }

        /// <summary>
        /// 清空目标节点对象源节点无效的备份目录和对应的源节点
        /// </summary>
        /// <param name="contentId">内容的id</param>
        /// <param name="siteInterfaceId">外站群接口id</param>
        /// <returns></returns>
        [HttpPost, WebApiAuthorize, DisableValidateAntiForgeryToken]
        public OkResult CleanTargetContent([FromQuery]int contentId, [FromQuery]int siteInterfaceId)
        {
            // The "Clean" string selects the mode passed to UpdateData. The action returns OK
            // without reporting the outcome.
            UpdateData(contentId, siteInterfaceId, "Clean");
            return Ok();
        }

        #endregion API
    }
}
