/*
 * Prepares a content item for the admin details view before it renders. It decides from the
 * "islink" request value and the item's LinkUrl whether body-related fields are shown. It then
 * loads the extend fields for the node's mold and parses the stored extend content against them.
 * Display names, audit opinion lists and permission flags are resolved into the model or ViewBag.
 * Finally it builds a map of node directories to CSS class names, listing where the item and its
 * copies are placed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Controllers;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Security;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    ///     基础信息中心控制器
    /// </summary>
    /// <typeparam name="TModel"></typeparam>
    /// <typeparam name="TViewModel"></typeparam>
    /// <typeparam name="TLogic"></typeparam>
    public partial class BaseInformationCenterController<TModel, TViewModel, TLogic>
        : AdminController<TModel, TLogic>
        where TModel : class, IContent, new()
        where TViewModel : class, IInformationCenter, new()
        where TLogic : BaseContentLogic<TModel>
    {
        protected override void OnDetailsExecuting(TModel model)
        {
            // With no "islink" value, link mode follows only whether LinkUrl has a value;
            // otherwise the parsed flag is ORed with it, so a set LinkUrl always means link mode,
            // e.g. islink=false with a LinkUrl still gives true.
            var bol = !Request.Get("islink").HasValue()
                ? model.LinkUrl.HasValue()
                : Convert.ToBoolean(Request.Get("islink")) || model.LinkUrl.HasValue();
            // Link items hide hits, view path and extend content, while plain items show them;
            // both branches set the visibility explicitly for this request.
            if (bol)
            {
                InjectPropertyDynamicMetadata<int>(n => n.Hits, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata<string>(n => n.ContentViewPath,
                    new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata<string>(n => n.ExtendContent,
                    new DynamicPropertySetting { ShowForDisplay = false });
            }
            else
            {
                InjectPropertyDynamicMetadata<int>(n => n.Hits, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata<string>(n => n.ContentViewPath,
                    new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata<string>(n => n.ExtendContent,
                    new DynamicPropertySetting { ShowForDisplay = true });
            }

            // The node's mold selects which extend fields apply; NodeId must be set, since casting
            // a null int? throws InvalidOperationException.
            var node = nodeLogic.GetEntity((int)model.NodeId);
            var extendFieldList = contentExtendFieldLogic.GetMany(x => x.MoldId == node.MoldId).ToList();
            // The list is prepared with the current HttpContext before InitExtendContent parses
            // model.ExtendContent against it, and the same list then goes to the view as
            // "ExtendFieldList".
            contentExtendFieldLogic.InjectExtendFieldList(extendFieldList, HttpContext);
            model.ExtendContentObject.InitExtendContent(extendFieldList, model.ExtendContent);
            InjectDataSource("ExtendFieldList", extendFieldList);

            // Audit and delete permissions are checked against the superordinate id read from the
            // model, which is not necessarily NodeId.
            var id = ModelTypeData.GetSuperordinateIdValue(model);
            ViewBag.ContentDisplayStatus = Logic.GetStatusDisplayText(model);
            ViewBag.IsAuthorizeAudit = nodeInformationPermissionHelper.AuthorizeByNodeId(id, "Audit");
            ViewBag.IsAuthorizeDelete = nodeInformationPermissionHelper.AuthorizeByNodeId(id, "Delete");
            InjectDataSource(s => s.DepartmentId,
                dispatchDepartmentLogic.GetCurrentSiteGlobalDepartment().BuildTreeSetList(pi => pi.DepartmentName,
                    v => v.DepartmentId));
            // Inputter holds an administrator name and is replaced by that administrator's
            // nickname only when a match is found; otherwise the raw name stays.
            var administrator =
                administratorLogic.GetEntity(a => a.AdministratorName == model.Inputter);
            if (administrator != null) model.Inputter = administrator.NickName;
            model.UserNickName = UserProvider.GetUserNickName(model.UserId);
            model.ContentCollectionTrackList = Logic.GetContentCollectionTrack(model.ContentId);
            model.ContentAuditProcessNotApproveOpinionList =
                Logic.GetContentAuditProcessNotApproveOpinionList(model);
            // The audit-process opinion list is hidden only when LinkUrl is non-null and the list
            // is empty.
            if (model.LinkUrl != null && !model.ContentAuditProcessNotApproveOpinionList.Any())
                InjectPropertyDynamicMetadata<List<ContentAuditProcessNotApproveOpinionViewModel>>(
                    n => n.ContentAuditProcessNotApproveOpinionList,
                    new DynamicPropertySetting { ShowForDisplay = false });
            model.ContentNotApproveOpinionList =
                Logic.GetContentNotApproveOpinionList(model);
            // The plain not-approve opinion list is hidden whenever it is empty, regardless of
            // LinkUrl.
            if (model.ContentNotApproveOpinionList.Count == 0)
                InjectPropertyDynamicMetadata<List<ContentNotApproveOpinionViewModel>>(
                    c => c.ContentNotApproveOpinionList, new DynamicPropertySetting { ShowForDisplay = false });
            // Passed to the view as a lowercased string.
            ViewBag.SecretTips = SecurityConfig.Instance.SecretTips.ToString().ToLower();
            ViewBag.CreateTimeName = Logic.GetCreateTimeName(model);
            #region 来源栏目

            // Keys are source node directories and values are CSS class names. Every directory
            // must be distinct, since Dictionary.Add throws ArgumentException on a repeated key.
            var dict = new Dictionary<string, string>();
            // A positive ActualContentId marks this item as a copy: its own node is red, the real
            // item's node is bold, and the real item's other copies are red.
            if (model.ActualContentId.HasValue && model.ActualContentId > 0)
            {
                dict.Add(nodeLogic.GetSourceNodeDirectory(model.NodeId.GetValueOrDefault()), "textRed");
                var entity = Logic.GetEntity((int)model.ActualContentId);
                // When the real content is not found, ActualContent keeps its previous value and,
                // when that is null, only the copy's own node is listed.
                if (entity != null) model.ActualContent = entity;
                if (model.ActualContent != null)
                {
                    dict.Add(nodeLogic.GetSourceNodeDirectory(model.ActualContent.NodeId.GetValueOrDefault()), "textBold");
                    var actualContent = Logic.GetVirtualContent(model.ActualContent.ContentId);
                    // Copies with the same ContentRouteUrl as this item are skipped so the node already
                    // added first is not added twice.
                    var vs = actualContent.Where(n => n.ContentRouteUrl != model.ContentRouteUrl).ToList();
                    foreach (var v in vs)
                        dict.Add(nodeLogic.GetSourceNodeDirectory(v.NodeId.GetValueOrDefault()),
                            "textRed");
                }
            }
            else
            {
                // An original item lists its own node in bold and each copy's node with no class.
                dict.Add(nodeLogic.GetSourceNodeDirectory(model.NodeId.GetValueOrDefault()), "textBold");
                var virtualContent = Logic.GetVirtualContent(model.ContentId);
                foreach (var v in virtualContent)
                    dict.Add(nodeLogic.GetSourceNodeDirectory(v.NodeId.GetValueOrDefault()),
                        string.Empty);
            }

            // The view reads this map to render the source node list in insertion order.
            ViewBag.NodeNameList = dict;

            #endregion
        }
    }
}
