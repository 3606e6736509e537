/*
 * Builds the tree of target nodes that chosen contents can be pushed to through a data exchange
 * interface, and returns it as JSON. The action gathers the source and external-site ids of the
 * chosen contents and finds copies already pushed from the current site through the same
 * interface. It passes both to the push logic, which returns the node tree as a quoted JSON string
 * that is then unwrapped and deserialized. An interface failure or an empty tree is answered with
 * a single disabled, uncheckable placeholder node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Data;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Mvc;
using Newtonsoft.Json;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public abstract partial class BaseContentPushController<TModel, TLogic, TBaseContentLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSourceSiteIdConstraint<TModel>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentPushLogic<TModel>
        where TBaseContentLogic : BaseContentLogic<TModel>
    {
        public async Task<JsonResult> ExchangeInterfaceValidation(string moldType, int dataExchangeInterfaceId, ICollection<int> contentIds, int sourceType)
        {
            var htmlJson = string.Empty;

            // With an id of 0 the text stays empty, which is not the quoted empty array, so it
            // goes to the deserialization branch rather than the no-nodes reply.
            if (dataExchangeInterfaceId != 0)
            {
                // One query feeds both joined lists, so the n-th source id and the n-th external
                // site id belong to the same content.
                var idAndExIdSelect = Logic.GetMany(t => contentIds.Contains(t.ContentId)).
               Select(t => new { t.SourceId, t.ExternalSourceSiteId }).ToList();

                string ids = string.Join(",", idAndExIdSelect.Select(t => t.SourceId).ToList()); //主站源

                string exIds = string.Join(",", idAndExIdSelect.Select(t => t.ExternalSourceSiteId).ToList()); //外部站

                // "0" is sent when nothing has been pushed yet.
                var idStr = "0";
                // A pushed copy is a record with no node, site or source site, whose source id is
                // a chosen content and whose external source site is the current site on this
                // interface.
                var alreadyPushedcontents = Logic.GetMany(t => t.NodeId == null && t.ExternalSiteId == null && contentIds.Contains(t.SourceId) &&
                 t.BelongSiteId == null && t.SourceSiteId == null && t.ExternalSourceSiteId == SiteContext.Current.SiteId && t.SiteInterfaceId == dataExchangeInterfaceId);
                if (alreadyPushedcontents.Any())
                {
                    var containIds = alreadyPushedcontents.Select(x => x.ContentId);
                    idStr = string.Join(",", containIds);
                }
                try
                {
                    htmlJson = await Logic.GetDataExchangeInterfaceNodeList(dataExchangeInterfaceId, idStr, moldType, sourceType, ids, exIds, true);
                }
                catch (Exception ex)
                {
                    // The exception message goes into the name of the placeholder node, so it
                    // appears in the tree itself.
                    var erro = new List<ExternalTreeParentNode>(){
                       new ExternalTreeParentNode(){ Enable= false,
                                                    Name= "配置的接口无法正常访问："+ex.Message,
                                                    ParentId=null,
                                                    TreeParentNodeId=-1,
                                                    DisabledClick=true,
                                                    nocheck=true,
                                                    IconSkin="pushsite"}
                    };
                    return Json(erro);
                }

            }
            // The logic returns the array serialized once more as a string, so an empty tree
            // arrives as the quoted text "[]".
            if (htmlJson != "\"[]\"")
            {
                // For example "[{\"Name\":\"a\"}]" wrapped in quotes becomes [{"Name":"a"}]: the
                // quotes around the array are dropped and every backslash is removed.
                htmlJson = htmlJson.Replace("\"[{", "[{");
                htmlJson = htmlJson.Replace("}]\"", "}]");
                htmlJson = htmlJson.Replace("\\", string.Empty);

                var jsonModel = JsonConvert.DeserializeObject<IEnumerable<ExternalTreeParentNode>>(htmlJson)?.ToList();
                return Json(jsonModel);
            }
            else
            {
                var erro = new List<ExternalTreeParentNode>(){
                       new ExternalTreeParentNode(){ Enable= false,
                                                    Name= "没有可选的节点",
                                                    ParentId=null,
                                                    TreeParentNodeId=-1,
                                                    DisabledClick=true,
                                                    nocheck=true,
                                                    IconSkin="pushsite"}
                };
                return Json(erro);
            }
        }
    }
}
