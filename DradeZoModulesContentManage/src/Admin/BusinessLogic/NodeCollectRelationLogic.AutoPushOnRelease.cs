/*
 * Pushes a newly released content item to the nodes that collect the node it sits in. The one
 * method checks that the item belongs to a site and to an unarchived node, then loads that node.
 * It goes on only when the node is open, unarchived and collected by at least one other node. It
 * then marks the item as submitted, gathers push target info for the node, and hands the item,
 * cast to its concrete type, to the push helper along with the node's site id.
 */
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;
using DradeZo.Modules.DepartmentManage;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class NodeCollectRelationLogic : CachedBaseLogic<NodeCollectRelation, GenericCachedRepository<NodeCollectRelation, ContentManageDbContext>>
    {
        /// <summary>
        /// 发不内容时自动推送到对应系统
        /// </summary>
        private void AsynAutoPushContentOnContentReleased<T>(T model, IUrlHelper urlHelper, int administratorId, string administratorName, IServiceProvider serviceProvider = null) where T : class, IContent, new()
        {
            // Items without a site, without a node, archived, or with a node id of zero or less
            // are left alone and nothing is pushed.
            if (model.BelongSiteId != null && model.NodeId != null && !model.Archived && model.NodeId != null && model.NodeId > 0)
            {
                // When a service provider is passed, the node logic is resolved from it by the
                // runtime type of the injected instance, so the lookup uses that provider's scope.
                // If the provider is null or yields nothing, the injected instance is used.
                NodeLogic n = serviceProvider?.GetService(this.nodeLogic.GetType()) as NodeLogic ?? this.nodeLogic;
                Node node = n.GetEntity(x => x.NodeId == model.NodeId.Value);
                if (node != null && node.NodeStatus == NodeStatus.Open && !node.Archived)
                {
                    // A count of zero means no node collects this one, so there is no target to
                    // push to.
                    if (node.NodeCollectedByCount > 0)
                    {
                        // The model is changed before dispatch, so it is marked as submitted even
                        // when T matches none of the branches below.
                        model.SourceType = SourceType.Submit;
                        PushTargetInfoModel targetInfo = this.GetPushTargetInfoForCollectNode(model.NodeId.Value, serviceProvider);
                        // The helper is generic, so T is matched against six concrete types and
                        // the model is cast to each. Any other content type is not pushed.
                        if (typeof(T) == typeof(Article))
                        {
                            this.baseContentPushLogicHelper.SubmitContentForAutoPush<Article>(model as Article, targetInfo, urlHelper, administratorId, administratorName, node.SiteId, SourceType.Submit, true, serviceProvider);
                        }
                        else if (typeof(T) == typeof(Content))
                        {
                            this.baseContentPushLogicHelper.SubmitContentForAutoPush<Content>(model as Content, targetInfo, urlHelper, administratorId, administratorName, node.SiteId, SourceType.Submit, true, serviceProvider);
                        }
                        else if (typeof(T) == typeof(Photo))
                        {
                            this.baseContentPushLogicHelper.SubmitContentForAutoPush<Photo>(model as Photo, targetInfo, urlHelper, administratorId, administratorName, node.SiteId, SourceType.Submit, true, serviceProvider);

                        }
                        else if (typeof(T) == typeof(Video))
                        {
                            this.baseContentPushLogicHelper.SubmitContentForAutoPush<Video>(model as Video, targetInfo, urlHelper, administratorId, administratorName, node.SiteId, SourceType.Submit, true, serviceProvider);

                        }
                        else if (typeof(T) == typeof(PublicInformation))
                        {
                            this.baseContentPushLogicHelper.SubmitContentForAutoPush<PublicInformation>(model as PublicInformation, targetInfo, urlHelper, administratorId, administratorName, node.SiteId, SourceType.Submit, true, serviceProvider);

                        }
                        else if (typeof(T) == typeof(Archive))
                        {
                            this.baseContentPushLogicHelper.SubmitContentForAutoPush<Archive>(model as Archive, targetInfo, urlHelper, administratorId, administratorName, node.SiteId, SourceType.Submit, true, serviceProvider);

                        }
                    }
                }
            }
        }
    }
}
