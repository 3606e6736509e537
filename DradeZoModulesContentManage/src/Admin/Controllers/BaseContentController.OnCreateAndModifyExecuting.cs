/*
 * Prepares the create and edit views of content items. InitMoldFields loads the extend fields of
 * the content node's mold. For an admin who is neither a site administrator nor a super admin, it
 * first hides fields using node and field permissions and removes restricted extend fields. It
 * then pushes the remaining extend fields into HttpContext, the content's extend object and
 * ViewData. OnCreateExecuting and OnModifyExecuting fill ViewBag and data sources. On mobile that
 * is a node tree; otherwise it is node view data. Create also adds specials, department, audit
 * step status and mold name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Infrastructure;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 内容管理控制器基类
    /// </summary>
    /// <typeparam name="TModel">实体类型</typeparam>
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> :
        AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        protected void InitMoldFields<TContentModel>(TContentModel model, out bool copyFromPermission)
        {
            // Starts true, so it stays true when the node is missing or the admin is a site
            // administrator or super admin; only a hidden CopyFrom field turns it false.
            copyFromPermission = true;

            // The cast throws if the model is not IContent, and NodeId.Value below throws when
            // NodeId is null.
            var content = (IContent)model;

            //初始化扩展字段
            var node = this.contentNodeLogic.GetEntity(content.NodeId.Value);
            // Without a node, no extend fields are loaded or injected at all.
            if (node == null)
            {
                return;
            }

            // PredicateBuilder.True matches every row; each And narrows it, first to the node's
            // mold.
            Expression<Func<ContentExtendField, bool>> filter = PredicateBuilder.True<ContentExtendField>();
            filter = filter.And(pi => pi.MoldId == node.MoldId);


            if (siteProvider.SiteAuthorize() != SiteUserIdentity.网站管理员 && !SiteContext.Current.Admin.IsSuperAdmin)
            {
                //获取当前登录管理员所属的所有节点权限组id

                List<int> nodePermissionSetIds = this.nodePermissionSetLogic.GetNodePermissionSetIds(content.NodeId.Value);
                var fieldPermissions = this.fieldPermissionLogic.GetFieldPermissions(node.MoldId.Value,
                    nodePermissionSetIds);
                // A field is hidden only when its permission record count equals the number of
                // permission sets. For example, with two sets, Title listed in both gives 2 == 2
                // and is hidden, while Summary listed once stays editable.
                var permissionFieldNames = fieldPermissions.GroupBy(a => new { a.FieldName })
                    .Select(g => new
                    {
                        FieldName = g.Select(o => o.FieldName).FirstOrDefault(),
                        Count = g.Count()
                    })
                    .Where(c => c.Count == nodePermissionSetIds.Count)
                    .Select(c => c.FieldName)
                    .ToList();
                foreach (var fieldName in permissionFieldNames)
                {
                    // Marks the property as not shown in the edit form.
                    InjectPropertyDynamicMetadata(fieldName, new DynamicPropertySetting() { ShowForEdit = false });
                }

                //隐藏复制地址
                if (permissionFieldNames.Contains("CopyFrom"))
                    copyFromPermission = false;

                // Unlike the hidden-field rule, any permission record with a positive
                // ExtendFieldId excludes that extend field, even if only one set lists it.
                if (fieldPermissions != null)
                {
                    var extendFieldIds = fieldPermissions.Where(pi => pi.ExtendFieldId > 0)
                        .Select(pi => pi.ExtendFieldId);

                    // extendFieldIds is a deferred LINQ query captured in the expression, so it is
                    // enumerated when GetMany evaluates the filter.
                    filter = filter.And(pi => !extendFieldIds.Contains(pi.ExtendFieldId));
                }
            }

            IEnumerable<ContentExtendField> extendFields = this.contentExtendFieldLogic.GetMany(filter);

            // The order matters: the field list goes into HttpContext, then stored ExtendContent
            // is loaded into the extend object for those fields, then their attributes go to
            // ViewData.
            this.contentExtendFieldLogic.InjectExtendFieldList(extendFields, this.HttpContext);

            content.ExtendContentObject.InitExtendContent(extendFields, content.ExtendContent);

            //注入扩展字段的属性
            this.contentExtendFieldLogic.InjectExtendFieldAttributeList(this.ViewData, extendFields);
        }



        /// <summary>
        /// 执行新建之前，注入需要的属性
        /// </summary>
        /// <param name="model">model</param>
        protected override void OnCreateExecuting(TModel model)
        {
            int nodeId = model.NodeId.Value;
            var currentNode = this.contentNodeLogic.GetEntity(nodeId);
            // A mold is looked up only when the node exists and has a MoldId; otherwise it stays
            // null.
            ContentMold currentContentMold = currentNode?.MoldId.HasValue == true
                ? this.ContentMoldLogic.GetEntity(currentNode.MoldId.Value)
                : null;
            // Falls back to the current site when the node is not found.
            int? siteId = currentNode == null ? SiteContext.Current.SiteId : currentNode.SiteId;


            InjectDataSource(s => s.Specials, specialLogic.GetSpecialListItems(siteId.Value));


            // Without a mold, the TModel class name must match a MoldType member, or Enum.Parse
            // throws ArgumentException.
            MoldType moldType = currentContentMold != null
                ? currentContentMold.MoldType
                : (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name);

            if (UserAgentHelper.GetDeviceType(HttpContextTemp.Current) == DeviceType.Mobile)
            {
                // Mobile views get a node tree for the current site and mold type as the NodeId
                // data source instead of the node view data.
                var nodes = this.nodeLogicHelper.GetTreeMoldNodesForContentAddMoveCopyToNode(
                    SiteContext.Current.SiteId,
                    moldType, true, "Edit", null,
                    currentNode != null ? currentNode.NodeId.ToString() : null, false, null);

                // Create adds a root node to the tree; the edit path below does not.
                nodes = AddRootNode(nodes);

                InjectDataSource(s => s.NodeId, nodes);
            }
            else
            {
                SetNodeViewBag(currentNode);
            }

            var currentDepartments = dispatchDepartmentLogic.GetCurrentDepartments();
            // Only non-site-administrators with at least one department get one preset, and the
            // first department is used for the model, the view and the tree names.
            if (currentDepartments.Any() && siteProvider.SiteAuthorize() != SiteUserIdentity.网站管理员)
            {
                //获取当前管理员主版块Id
                model.DepartmentId = currentDepartments.First().DepartmentId;
                this.ViewBag.NodeDepartment = currentDepartments.First().DepartmentId;
                this.ViewBag.DepartmentTreeNames =
                    this.GetDepartmentTreeNames(currentDepartments.First(), "");
            }
            //节点
            this.ViewBag.Node = currentNode;

            //节点步骤
            this.ViewBag.AuditProcessStepStatus = auditProcessStepLogic.GetAuditProcessStepStatus(nodeId);

            // Falls back to the display name of the MoldType member when no mold was found.
            this.ViewBag.MoldName = currentContentMold?.MoldName
                ?? typeof(MoldType).GetDisplayName(moldType.ToString());
        }

        /// <summary>
        /// 执行编辑之前，注入需要的属性
        /// </summary>
        /// <param name="model">model</param>
        protected override void OnModifyExecuting(TModel model)
        {
            // Defaults to 1 and is replaced by the node's SiteId only when the node exists with a
            // positive SiteId.
            int siteId = 1;
            var currentNode = this.contentNodeLogic.GetEntity(model.NodeId.Value);
            var currentContentMold = currentNode?.MoldId.HasValue == true
                ? this.ContentMoldLogic.GetEntity(currentNode.MoldId.Value)
                : null;
            if (currentNode != null && currentNode.SiteId > 0)
            {
                siteId = currentNode.SiteId;
            }

            // Lowercased for the view, and null when the request has no pagesourcetype value.
            string pageSourceType = Request.Get("pagesourcetype")?.ToLower();
            ViewBag.PageSourceType = pageSourceType;

            ViewBag.Status = model.Status;
            ViewBag.SourceType = model.SourceType;

            if (UserAgentHelper.GetDeviceType(HttpContextTemp.Current) == DeviceType.Mobile)
            {
                // Reads MoldType from the mold, falling back to the model type when the node has
                // no mold.
                var nodes = this.nodeLogicHelper.GetTreeMoldNodesForContentAddMoveCopyToNode(
                    SiteContext.Current.SiteId,
                    currentContentMold != null
                        ? currentContentMold.MoldType
                        : (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name), true, "Edit", null,
                    currentNode != null
                        ? currentNode.NodeId.ToString()
                        : null, false, null);
                InjectDataSource(s => s.NodeId, nodes);
            }
            else
            {
                SetNodeViewBag(currentNode);
            }
        }
    }
}
