/*
 * Prepares a content item for the admin details view. The mold id is resolved from the item's
 * node, or failing that from the model type name, and drives both the extend-field loading and the
 * audit step status. The item's track and opinion lists are filled, the inputter's account name is
 * swapped for a nickname, and ViewBag flags are set for the view. The approve-cancel flag comes
 * from a plugin loaded by name and run synchronously.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;
using HtmlAgilityPack;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Routing;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public abstract partial class BaseContentPushController<TModel, TLogic, TBaseContentLogic> :
        AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>, ICustomSourceSiteIdConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentPushLogic<TModel>
        where TBaseContentLogic : BaseContentLogic<TModel>
    {
        /// <summary>查看详情时调用</summary>
        protected override void OnDetailsExecuting(TModel model)
        {
            // Uses the node's MoldId when NodeId is set and the node is found; otherwise
            // Enum.Parse maps the TModel type name to a MoldType member and throws if none
            // matches.
            var moldId =
                (int)((MoldType?)(model.NodeId.HasValue
                          ? contentNodeLogic.GetEntity(x => x.NodeId == model.NodeId.Value)
                          : null)?.MoldId ??
                      (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name));

            // The fields matching this mold are injected with the request context before they
            // initialise the model's extend content from its stored ExtendContent.
            var fields = ExtendFieldLogic.GetMany(x => x.MoldId == moldId);
            ExtendFieldLogic.InjectExtendFieldList(fields, HttpContext);
            model.ExtendContentObject.InitExtendContent(fields, model.ExtendContent);
            InjectDataSource(@"ExtendFieldList", fields);
            InjectDataSource(s => s.DepartmentId,
                dispatchDepartmentLogic.GetCurrentSiteGlobalDepartment().BuildTreeSetList(pi => pi.DepartmentName,
                    v => v.DepartmentId, null, null));

            model.ContentCollectionTrackList = Logic.GetContentCollectionTrack(model.ContentId);
            // For linked content (LinkUrl set) with no tracks, the empty list is hidden from
            // display.
            if (model.LinkUrl != null && !model.ContentCollectionTrackList.Any())
            {
                InjectPropertyDynamicMetadata(n => n.ContentCollectionTrackList,
                    new DynamicPropertySetting {ShowForDisplay = false});
            }

            model.ContentNotApproveOpinionList = Logic.GetContentNotApproveOpinionList(model);
            // Same rule as for the track list: linked content with no opinions hides the list.
            if (model.LinkUrl != null && !model.ContentNotApproveOpinionList.Any())
            {
                InjectPropertyDynamicMetadata(n => n.ContentNotApproveOpinionList,
                    new DynamicPropertySetting() {ShowForDisplay = false});
            }

            // When no administrator has this name, the stored inputter value is kept.
            var user = administratorLogic.GetEntity(a => a.AdministratorName == model.Inputter);


            if (user != null)
            {
                model.Inputter = user.NickName;
            }


            ViewBag.PushPermission = purviewHelper.SiteAuthorize(ModuleName, "BaseContentPush", @"*");

            ViewBag.SiteInterfaceList = Logic.IsHaveDataExchangeInterfaceList();

            // A bool that is true only when the current site id is 1, not a site id.
            ViewBag.DefaultSiteId = SiteContext.Current.SiteId == 1;

            ViewBag.AuditProcessStepStatus = auditProcessStepLogic.GetAuditProcessStepStatus(moldId);
            ViewBag.ContentDisplayStatus = Logic.GetStatusDisplayText(model);

            GetNodeAllowPush(model);
            // A missing TabId converts to 0 and a missing IsTabPage to false; non-numeric or
            // non-boolean text throws FormatException.
            ViewBag.TabId = Convert.ToInt32(Request.Get("TabId"));
            ViewBag.IsTabPage = Convert.ToBoolean(Request.Get("IsTabPage"));

            if (model.SiteInterfaceId != null)
            {
                Dictionary<int, bool> allowCancel = new Dictionary<int, bool>();
                // Wait blocks the request until the plugin finishes, and plugin errors surface
                // wrapped in AggregateException; allowCancel is captured and reassigned inside the
                // lambda.
                Task.Run(async () =>
                {
                    var dataInterfacePlugin =
                        new DataExchangeInterfacePluginHelper("DradeZo.Plugin.ExportApprove.App");
                    var type = dataInterfacePlugin.GetPluginType();
                    dynamic plugin = Activator.CreateInstance(type);
                    // If the plugin type has no GetPluginParam method, the null-conditional passes
                    // null to the mapper.
                    dynamic options = PropertyMapper.Map(
                        type.GetMethod(@"GetPluginParam")?.Invoke(plugin,
                            new object[] {model.SiteInterfaceId.Value, model.ContentId}), new object(), true);
                    allowCancel = await plugin.GetAllowCancel(options);
                    return allowCancel;
                }).Wait();
                // FirstOrDefault on an empty dictionary yields a default pair whose Value is
                // false.
                if (allowCancel != null)
                    ViewBag.ApproveAllowCancel = allowCancel.FirstOrDefault().Value;
                else
                    ViewBag.ApproveAllowCancel = false;
            }
            else
            {
                ViewBag.ApproveAllowCancel = false;
            }

            ViewBag.CreateTimeName = baseContentLogicTModel.GetCreateTimeName(model);

            // A lowercase "true" or "false" string, true when any data exchange interface is
            // enabled.
            ViewBag.HasDataexchangeinterface =
                dataExchangeInterfaceLogic.Exists(x => x.Enable).ToString().ToLower();
        }
    }
}
