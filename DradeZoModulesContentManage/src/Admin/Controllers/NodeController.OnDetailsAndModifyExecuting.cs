/*
 * Overrides that prepare the node details and node edit views before they render. The details hook
 * loads the nodes this node references and serializes them into the ViewBag as JSON. It also sets
 * the parent name and loads extension fields, and it controls which properties are shown depending
 * on admin rights and the sensitive-information setting. The edit hook makes the mold selector
 * read-only when the node already holds content of that mold type, and hides it for non-content
 * nodes. Both hooks finish by handing control to the shared metadata step or the base hook.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using AutoMapper;
using MediatR;
using Newtonsoft.Json;

#pragma warning disable 1591

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public partial class NodeController : AdminTreeSubordinateController<Node, NodeLogic>
    {
        protected override void OnDetailsExecuting(Node model)
        {
            // Relations are looked up only when the count is positive; otherwise
            // NodeReferenceRelationDisplay is never set on the ViewBag.
            if (model.NodeReferenceCount > 0)
            {
                // Two queries: relation rows give the referenced node ids, then those ids select
                // the nodes themselves.
                List<int> referenceNodeIds = nodeReferenceRelationLogic.GetMany(r => r.NodeId == model.NodeId).Select(s => s.ReferenceNodeId).ToList();
                List<Node> nodeList = Logic.GetMany(n => referenceNodeIds.Contains(n.NodeId)).ToList();

                // Each node becomes a Tuple, which Newtonsoft serializes with Item1 to Item4
                // properties: id, name, site name and the list of parent names.
                ViewBag.NodeReferenceRelationDisplay = JsonConvert.SerializeObject(nodeList.Select(n => new Tuple<int, string, string, List<string>>(n.NodeId, n.NodeName, n.Site.SiteName, GetParentNodeNames(n.NodeId))));
            }
            Node parentNode = Logic.GetParentNode(model.NodeId);
            // A node without a parent shows a fixed placeholder text instead of a name.
            ViewBag.ParentNode = parentNode == null ? "未设置" : parentNode.NodeName;
            //处理内容节点变化
            if (model.NodeType == NodeType.Content)
            {
                InitContentNodeValue();
            }
            SetContentChangelessDynamicMetadata(model);

            //节点管理-扩展字段
            model.NodeMoldId = 1;
            // NodeMoldId was just forced to 1, so the fields always come from mold 1, whatever
            // value the node had stored.
            var fieldList = nodeExtendFieldLogic.GetMany(x => x.MoldId == model.NodeMoldId);
            nodeExtendFieldLogic.InjectExtendFieldList(fieldList, HttpContext);
            // The field list is injected first and then filled from the stored ExtendContent.
            model.ExtendContentObject.InitExtendContent(fieldList, model.ExtendContent);
            // Only super admins see the reference relation on the details page.
            if (!SiteContext.Current.Admin.IsSuperAdmin)
            {
                InjectPropertyDynamicMetadata<string>(n => n.NodeReferenceRelation, new DynamicPropertySetting { ShowForDisplay = false });
            }
            //是否处置敏感信息
            if (SecurityConfig.Instance.SensitiveInformationFiltering)
            {
                InjectPropertyDynamicMetadata<bool>(n => n.IsCloseSensitiveInformationFiltering, new DynamicPropertySetting { ShowForDisplay = true });
            }

            //插入父节点数据源
            InjectDataSource(a => a.ParentId, Logic.GetTreeListItemsBySiteId(model.SiteId));

            //插入节点更换模型周期选择信息
            InjectNodeUpdateCycles();

            // Runs after all the injections above, so the settings they add are already
            // registered.
            SetDynamicMetadata(model);
        }

        protected override void OnModifyExecuting(Node model)
        {
            // Stays false unless a content node's mold already has content under this node.
            bool noProceedings=false;
            if (model.NodeType == NodeType.Content)
            {
                // A null or zero MoldId skips the lookup, so the mold stays editable.
                if (model.MoldId > 0)
                {
                    // 查看节点下是否已有该模型的内容
                    var mold =contentMoldLogic.GetEntity(model.MoldId.GetValueOrDefault());
                    if (mold != null)
                    {
                        // Mold types not listed here leave the flag false. For example, a Photo
                        // mold with one photo under this node makes the mold read-only.
                        switch (mold.MoldType)
                        {
                            case MoldType.Article:
                                noProceedings = articleLogic.Exists(x => x.NodeId == model.NodeId);
                                break;
                            case MoldType.Photo:
                                noProceedings = photoLogic.Exists(x => x.NodeId == model.NodeId);
                                break;
                            case MoldType.Video:
                                noProceedings = videoLogic.Exists(x => x.NodeId == model.NodeId);
                                break;
                            case MoldType.Content:
                                noProceedings = contentLogic.Exists(x => x.NodeId == model.NodeId);
                                break;
                            case MoldType.PublicInformation:
                                noProceedings = publicInformationLogic.Exists(x => x.NodeId == model.NodeId);
                                break;
                            case MoldType.Archive:
                                noProceedings = archiveLogic.Exists(x => x.NodeId == model.NodeId);
                                break;
                        }
                    }
                }
                //如果已有内容则禁止修改模型
                if (noProceedings)
                {
                    // The mold is made read-only rather than hidden, so the current mold is still
                    // shown.
                    InjectPropertyDynamicMetadata(n => n.MoldId, new DynamicPropertySetting { ReadOnly = true });
                }
            }
            else
            {
                //单页节点禁止选择模型
                InjectPropertyDynamicMetadata(n => n.MoldId, new DynamicPropertySetting { ShowForEdit = false });
            }

            //如果当前节点已经存档，显示存档时间属性
            if (model.Archived)
            {
                // The archive time is editable only for archived nodes.
                InjectPropertyDynamicMetadata(pi => pi.ArchivedTime, new DynamicPropertySetting { ShowForEdit = true });
            }

            InjectPropertyDynamicMetadata(n => n.Identifier, new DynamicPropertySetting { TemplateHint = "IdentifierText" });
            
            //多模式统一编辑器工具栏
            ViewBag.MultimodeUEditorToolBar =
                model.NodeType == NodeType.Single ? ToolBar.SinglePage : ToolBar.ContentNode;

            // The base hook is called after these settings have been injected.
            base.OnModifyExecuting(model);
        }
        
    }
}
