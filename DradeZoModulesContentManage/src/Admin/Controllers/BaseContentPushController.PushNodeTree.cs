/*
 * Builds the node tree that the admin UI shows before a content item is pushed through a
 * data-exchange interface. The action loads the content and collects the ids of copies already
 * made from it for the current site on that interface. It asks the logic layer for the remote node
 * list, unwraps that string into ExternalTreeParentNode objects and, on a re-push, checks the
 * stored target node. A failed call or an empty list comes back as one disabled placeholder node
 * instead of an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;

namespace DradeZo.Modules.ContentManage.Admin.Controllers;

public abstract partial class BaseContentPushController<TModel, TLogic, TBaseContentLogic>
    : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>, ICustomSourceSiteIdConstraint<TModel>
    where TModel : class, IContent, new()
    where TLogic : BaseContentPushLogic<TModel>
    where TBaseContentLogic : BaseContentLogic<TModel>
{
    #region 推送

    /// <summary>
    /// 推送文章前获得推送节点树
    /// </summary>
    /// <returns></returns>
    public async Task<JsonResult> PushNodeTree(int contentId, string moldType, int dataExchangeInterfaceId, int sourceType, bool isRePush)
    {
        // When dataExchangeInterfaceId is 0 the interface is never called, so this stays empty and
        // still takes the parsing branch below rather than the placeholder.
        string result = string.Empty;

        int nodeId = 0;

        List<ExternalTreeParentNode>? externalTreeParentNodeList = null;

        if (dataExchangeInterfaceId != 0)
        {
            TModel dbModel = Logic.GetEntity(contentId);

            if (isRePush)
            {
                // The node stored from the earlier push; 0 leaves every node unchecked.
                nodeId = dbModel.SiteInterfaceTargetNodeId ?? 0;
            }

            // Matches rows with no node or site binding whose SourceId is this content and whose
            // ExternalSourceSiteId is the current site on this interface.
            IQueryable<TModel> dbModels = Logic.GetMany(x => x.NodeId == null && x.ExternalSiteId == null && x.SourceId == contentId && x.BelongSiteId == null && x.SourceSiteId == null && x.ExternalSourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId == dataExchangeInterfaceId);

            // Sent as "0" when no such rows exist, so the interface never receives an empty id
            // list.
            string externalSourceIds = "0";

            if (dbModels.Any())
            {
                IQueryable<int> contentIds =
                    from x in dbModels
                    select x.ContentId;

                // For example, ids 12 and 15 become "12,15".
                externalSourceIds = string.Join(",", contentIds);
            }
            try
            {
                result = await Logic.GetDataExchangeInterfaceNodeList(dataExchangeInterfaceId,
                                                                      externalSourceIds,
                                                                      moldType,
                                                                      sourceType,
                                                                      dbModel.SourceId,
                                                                      dbModel.ExternalSourceSiteId ?? 0);
            }
            catch (Exception ex)
            {
                // result is still empty here because the interface call threw before assigning it.
                logger.AddFileLogByAsync(ex, result);

                externalTreeParentNodeList = new List<ExternalTreeParentNode>
                {
                    new ExternalTreeParentNode
                    {
                        Enable = false,
                        Name = $"配置的接口无法正常访问：{ex.Message}",
                        ParentId = null,
                        TreeParentNodeId = -1,
                        DisabledClick = true,
                        nocheck = true,
                        IconSkin = "pushsite"
                    }
                };

                return Json(externalTreeParentNodeList);
            }
        }

        // The interface returns the array as a quoted JSON string, so the literal "\"[]\"" means
        // no nodes.
        if (result != "\"[]\"")
        {
            // These three replacements strip the surrounding quotes and escape backslashes,
            // turning "[{\"Name\":\"A\"}]" wrapped in quotes into [{"Name":"A"}].
            result = result.Replace("\"[{", "[{");
            result = result.Replace("}]\"", "}]");
            result = result.Replace("\\", string.Empty);

            externalTreeParentNodeList = JsonConvert.DeserializeObject<IEnumerable<ExternalTreeParentNode>>(result)?.ToList();

            if (nodeId > 0)
            {
                // Checks every node whose TreeParentNodeId equals the stored target, so a re-push
                // opens with that node already selected.
                foreach (ExternalTreeParentNode item in externalTreeParentNodeList!) //循环出重推文章初始节点
                {
                    if (item.TreeParentNodeId == nodeId)
                    {
                        item.Checked = true;
                    }
                }
            }

            return Json(externalTreeParentNodeList);
        }

        // TreeParentNodeId -1 with nocheck and DisabledClick set gives a node the user can neither
        // check nor click.
        externalTreeParentNodeList = new List<ExternalTreeParentNode>
        {
            new ExternalTreeParentNode
            {
                Enable = false,
                Name = "没有可选的节点",
                ParentId = null,
                TreeParentNodeId = -1,
                DisabledClick = true,
                nocheck = true,
                IconSkin = "pushsite"
            }
        };

        return Json(externalTreeParentNodeList);
    }

    #endregion
}
