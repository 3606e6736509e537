/*
 * Creates content nodes in bulk from an outline of lines, and supplies the node permission page
 * with a list of administrators. BatchCreate reads one node per line and treats leading hyphens as
 * depth. It checks each line, gives each node an identifier that does not clash with the site's,
 * and computes nested-set Left/Right values from a start position; a second pass then widens the
 * ranges of earlier nodes. When the site already has nodes, it shifts their Left/Right to open a
 * gap before inserting, then refreshes routes, clears caches and queues a static HTML task.
 * NodePurviewManage gathers administrator ids linked to the site's manage permission sets and
 * hands them to its view.
 */
using System;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Web;
using Microsoft.Extensions.DependencyInjection;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public partial class NodeController : AdminTreeSubordinateController<Node, NodeLogic>
    {
        /// <summary>
        /// Each non-blank line of model.NodeNames becomes one node, for example "A", "-B", "-C",
        /// "D", where B and C sit one level below A.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthorize("Edit")]
        [NotSiteConstraintDataPurview]
        public ActionResult BatchCreate([FromServices] IServiceScopeFactory serviceScopeFactory,BatchCreateNodeViewModel model)
        {
            ViewBag.EditState = EditState.Create;
            int siteId = SiteContext.Current.SiteId;
            bool batchnotsetcolunm = false;
            // The site's existing nodes decide whether Left/Right values must later be shifted,
            // and their identifiers seed the uniqueness check.
            var batchquerynodelist = Logic.GetMany(n => n.SiteId == siteId);

            int leftStartNum;
            var superiornode = model.ParentId != null ? Logic.GetEntity((int) model.ParentId) : null;
            var batchqueryslist = new List<string>();
            // Content molds of the public-information type need a department, and only those molds
            // copy model.DepartmentId onto the new nodes.
            var moldmodelList = contentMoldLogic.GetMany(m => m.MoldType == MoldType.PublicInformation).Select(m => m.MoldId).ToList();
            if (moldmodelList.Contains(model.MoldId) && model.DepartmentId == null)
            {
                return ErrorMessage("公开信息内容模型的发文部门必选");
            }

            var setdepartmentid = false;
            if (moldmodelList.Contains(model.MoldId))
            {
                setdepartmentid = true;
            }
            if (batchquerynodelist.Any())
            {
                batchnotsetcolunm = true;
                batchqueryslist = batchquerynodelist.Select(n => n.Identifier).ToList();
            }
            var textreader = new StringReader(model.NodeNames);
            int nodeCoumm = 1;

            // The new nodes start at the parent's Right, after the site's largest Right when there
            // is no parent, or at 0 when the site is empty. Last() cannot fail here because
            // batchnotsetcolunm is set only when nodes exist.
            if (superiornode != null)
            {
                leftStartNum = superiornode.Right;
            }
            else
            {
                if (batchnotsetcolunm)
                {
                    leftStartNum=Logic.GetAll().Where(n => n.SiteId == siteId).OrderBy(n => n.Right).Last().Right + 1;
                }
                else
                {
                    leftStartNum = 0;
                }

            }
            //用于判断是否越级插入
            int numerror = 0;
            var nodelist = new List<Node>();
            var node = new Node();
            // The length limit is read through reflection from the first CharacterTextAttribute on
            // Identifier, cast to StringAttribute, and is then applied to every name segment.
            var nodeNameProp = node.GetType().GetProperties().FirstOrDefault(n => n.Name == "Identifier");
            var maxlength =
                (((StringAttribute)
                    nodeNameProp.GetCustomAttributes(typeof(CharacterTextAttribute), false)[0])
                    .ColumnMaxLength);
            // The loop runs until Peek returns -1 at the end of the text, and blank lines are
            // skipped without using up a node number.
            while (textreader.Peek() > 0)
            {
                

                var  structure = textreader.ReadLine();
                if (string.IsNullOrWhiteSpace(structure.Trim()))
                {
                    continue;
                }
                int currentDepth = superiornode != null ? superiornode.Depth + 1 : 0;

                const string nodesplitsign = "-";
                // Splitting on "-" turns each leading hyphen into an empty segment, so "--C" gives
                // ["", "", "C"], a relative depth of 2 and the name "C".
                var nodesplit = structure.TrimEnd().Split(new[] { nodesplitsign }, StringSplitOptions.None);

                for (int i= 0; i <(nodesplit.Length - 1)+1; i++)
                {
                    if (nodesplit[i]==string.Empty)
                    {
                        continue;
                    }
                    if (nodesplit[i].Contains("-"))
                    {
                        return WarningMessage("节点名称中不能包含“-”号；");
                    }
                    // The level reported in the message is the segment index plus one.
                    if (nodesplit[i].Length > maxlength)
                    {
                        return WarningMessage((i+1) + "级节点名称字符长度不能超过" + maxlength + "个字符");
                    }
                    
                }
                
                var batchcolumm = nodesplit.Length - 1;
                //结构深度
                currentDepth = currentDepth + batchcolumm;
                // A line may be at most one level deeper than the line before it, which numerror
                // records. "A" followed by "--B" is rejected, because 2 - 1 > 0.
                if (nodeCoumm > 1)
                {
                    if (batchcolumm - 1 > numerror)
                    {
                        return WarningMessage("不可越级插入节点；");
                    }
                    else
                    {
                        numerror = batchcolumm;
                    }
                }
                else if (nodeCoumm == 1)
                {
                    // The first line must carry no hyphens, so the outline starts at the top
                    // level.
                    if (nodesplit.Length > 1)
                    {
                        return WarningMessage("节点名称中不能包含“-”号；");
                    }
                }
                // The identifier is built from the whole trimmed line, so any leading hyphens are
                // included.
                var nodeIdentifier = ChineseConverterHelper.GetInitial(structure.Trim());

                int suffix = 1;
                string initial = nodeIdentifier;
                // A number is appended until the identifier is new to both the site and this
                // batch: "abc" becomes "abc1", then "abc2" if "abc1" is taken.
                while (batchqueryslist.Any(n => n.Equals(nodeIdentifier)))
                {
                    nodeIdentifier = initial + suffix; 
                    suffix++;
                }

                batchqueryslist.Add(nodeIdentifier);
                var contentmobelentity = contentMoldLogic.GetEntity(model.MoldId);
                // If either view path is given, both mold defaults are replaced, so a missing one
                // becomes null.
                if (model.ContentViewPath != null || model.ListViewPath != null)
                {
                    contentmobelentity.DefaultContentViewPath = model.ContentViewPath;
                    contentmobelentity.DefaultListViewPath = model.ListViewPath;
                }
                if (superiornode != null)
                {
                    // With a parent, each node starts as a copy of the parent's fields and then
                    // gets its own position, name, identifier and view paths. SEO fields, image
                    // and column type are cleared.
                    var mapper = new AutoMapper.MapperConfiguration(n => n.CreateMap<Node, Node>()).CreateMapper();
                    node = mapper.Map<Node, Node>(superiornode);
                    node.SiteId = siteId;
                    node.NodeType = NodeType.Content;
                    node.ParentId = (int)model.ParentId;
                    // NodeId here holds the line's order number and is used only by the widening
                    // pass below to tell earlier nodes from later ones.
                    node.NodeId = nodeCoumm;
                    node.Depth = currentDepth;
                    node.NodeName = nodesplit.Last().Trim();
                    // Left = start + 2n - 2 - d and Right = start + 2n - 1 - d for line n at
                    // relative depth d. With start 0 the example gives A 0/1, B 1/2, C 3/4, D 6/7.
                    node.Left = leftStartNum + (nodeCoumm * 2 - 2 - (batchcolumm));
                    node.Right = leftStartNum + (nodeCoumm * 2 - 1 - (batchcolumm));
                    node.Identifier = nodeIdentifier;
                    node.MoldId = model.MoldId;

                    node.ListViewPath = contentmobelentity.DefaultListViewPath;
                    node.ContentViewPath = contentmobelentity.DefaultContentViewPath;
                    node.FeaturedImage = null;
                    node.Description = null;
                    node.MetaKeywords = null;
                    node.MetaDescription = null;
                    node.ColumnType = null;
                    node.DepartmentId = setdepartmentid == false ? null : model.DepartmentId;
                    nodelist.Add(node);
                }
                else
                {
                    // Without a parent, a fresh node is built with fixed display, paging and
                    // route-rule defaults, and no ParentId is set.
                    var newNode = new Node
                    {
                        NodeId = nodeCoumm,
                        Depth = currentDepth,
                        NodeName = nodesplit.Last().Trim(),
                        Left = leftStartNum + (nodeCoumm * 2 - 2 - (batchcolumm)),
                        Right = leftStartNum + (nodeCoumm * 2 - 1 - (batchcolumm)),
                        SiteId = siteId,
                        NodeMoldId = 1,
                        MoldId = model.MoldId,
                        NodeType = NodeType.Content,
                        ContentPageSize = 10,
                        ContentOrderType = OrderType.PublishTimeDesc,
                        ShowOnPath = true,
                        ShowOnMap = true,
                        ShowOnParentNodeList = true,
                        ShowOnMenu = true,
                        ContentOpenInNewTarget = true,
                        PhoneViewEnabled = false,
                        PadViewEnabled = false,
                        EnableAutoCompleteRelatedContent = true,
                        IsBlank = true,
                        RelatedContentCount = 10,
                        ListPageRouteRule = "{NestedIdentifier}{?_{pageid}}",
                        ContentPageRouteRule = "{NestedIdentifier}/content_{id}{?_{pageid}}",
                        ListViewPath = contentmobelentity.DefaultListViewPath,
                         ContentViewPath = contentmobelentity.DefaultContentViewPath,
                         Identifier = nodeIdentifier,
                         DepartmentId = setdepartmentid == false ? null : model.DepartmentId,
                    };
                    nodelist.Add(newNode);
                    node = newNode;
                }

                nodeCoumm++;
            }

            // Each earlier node whose Right reaches a later node's Left gains 2, and the change is
            // seen by later checks. In the example, A goes 1→3 at B and 3→5 at C, giving A 0/5,
            // which encloses B and C but not D.
            foreach (Node childNode in nodelist)
            {
                List<Node> descendantnodes = nodelist.FindAll(n => n.NodeId < childNode.NodeId & n.Right >= childNode.Left);
                foreach (Node descendantnode in descendantnodes)
                {
                    descendantnode.Right += 2;
                }
            }

            // Existing ranges at or after the start are pushed right by twice the batch size to
            // make room. Nothing is shifted when the site had no nodes.
            if (batchnotsetcolunm)
            {
                var ids = new { nodeCount = nodelist.Count };
                Logic.BatchUpdate(n => n.SiteId == siteId && n.Right >= leftStartNum,n => new Node { Right = n.Right + (2 * ids.nodeCount) });
                // Left is shifted only for nodes that lie fully after the start, so a parent's
                // Left stays put while its Right grows.
                Logic.BatchUpdate(n => n.SiteId == siteId && n.Left >= leftStartNum && n.Right >= leftStartNum,n => new Node { Left = n.Left + (2 * ids.nodeCount) });
            }
            
            Logic.BatchCreate(nodelist);

            Logic.UpdateSiteNodeRouteUrl(siteId);
            // Route URLs are rebuilt after the insert, and an untracked reload of all the site's
            // nodes is passed to the cache cleanup.
            var querysityenodelist = Logic.Repository.DbSet.AsNoTracking().Where(x => x.SiteId == siteId).ToList();
            // The smallest depth among the new nodes picks the top-level nodes of the batch for
            // cache deletion. An empty batch yields depth 0 and no matches.
            var nodedepth =
                nodelist.OrderBy(n => n.Depth).Select(n => n.Depth).FirstOrDefault();
                    
            var querynodelist = nodelist.Where(n => n.Depth == nodedepth);
            Logic.ClearCache();       
            nodeLogicHelper.DeleteNodeCache(querynodelist,querysityenodelist);
            siteLogicHelper.ClearSiteViewCache(SiteContext.Current.SiteId);
            var creator = SiteContext.Current.Admin.AdministratorName;
            // This call must come before the queued task, which captures isSuperAdmin and
            // administratorId.
            SetIsSuperAdminAndAdministratorId();
            asyncHelper.RunAsync<IStaticHtmlProvider>(staticHtmlProvider =>
            {
                staticHtmlProvider.AddSiteTask(siteId, creator, 300, true, isSuperAdmin, administratorId);
            });
            contentManageViewCacheManager.ClearAllCache();
            nodePermissionSetAllRelationLogic.ClearCache();
                           
            return CreateSuccessMessage();
        }

        /// <summary>
        /// Administrator ids come from relations between this site's content-manage permission sets
        /// and SuperordinateId; relations without an administrator are dropped before the select
        /// list is built.
        /// </summary>
        [HttpGet]
        public ActionResult NodePurviewManage()
        {
            var sitepermissionsetids = siteProvider.GetSitePermissionSetIds("ContentManage","BaseContent", "Manage");
            var sitepermissionsetrelationlist = siteProvider.GetSitePermissionSetRelationList(sitepermissionsetids, SuperordinateId);
            var adminId = sitepermissionsetrelationlist.Where(x => x.AdministratorId != null).Select(x => (int) x.AdministratorId);
            InjectDataSource("admins",managerProvider.GetAdministratorSelectListItems(adminId));
            return View();
        }
    }
}
