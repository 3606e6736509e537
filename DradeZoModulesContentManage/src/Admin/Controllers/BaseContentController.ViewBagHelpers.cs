/*
 * Fills the ViewBag for content admin pages, pushes edits of a content item to its copies on other
 * sites, and builds small view helpers. The node path, current URL and return URL helpers each
 * write their own ViewBag keys. The current URL helper encodes the URL as Base64, and the return
 * URL helper decodes a value in that same form. The sync helper finds external copies of an entity
 * and sends them one interface group at a time. The remaining helpers build a warning result, turn
 * mold lists into text/value pairs and attach grid formatting options to the Title column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Compatible;
using Newtonsoft.Json;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 内容管理控制器的基类
    /// </summary>
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// 已审核内容不可修改时的提示信息
        /// </summary>
        protected static readonly string UnEditableMessage = "请取消审核后再进行修改操作！";

        /// <summary>
        /// 设置栏目路径相关的ViewBag
        /// </summary>
        private void SetNodeViewBag(Node node)
        {
            // A null node or a NodeId of 0 means no node is selected, so the views still get
            // defined values: an empty path and zero ids.
            if (node == null || node.NodeId == 0)
            {
                ViewBag.SelectedNodesTree = "";
                ViewBag.SelectedNodesTreeParentNodeId = 0;
                ViewBag.SelectedNodesTreeNodeId = 0;
            }
            else
            {
                // Names come in the order GetNodeLevelDirectory returns them, joined with " >> "
                // and then prefixed with the site name. For example, nodes News and Local under
                // site Main give "Main >> News >> Local".
                IEnumerable<String> nodes = contentNodeLogic.GetNodeLevelDirectory(node).Select(x => x.NodeName);
                //包含有站点名称的内容筛选器（SelectedNodesTree将在节点树的区域中进行显示）
                String selectedNodesTree = string.Join(" >> ", nodes);
                var siteName = siteProvider.GetSiteName(SiteContext.Current.SiteId);
                selectedNodesTree = siteName + " >> " + selectedNodesTree;
                ViewBag.SelectedNodesTree = selectedNodesTree;
                ViewBag.SelectedNodesTreeParentNodeId = node.ParentId;
                ViewBag.SelectedNodesTreeNodeId = node.NodeId;
            }
        }

        /// <summary>
        /// 设置当前URL ViewBag
        /// </summary>
        private void SetCurrentUrlViewBag()
        {
            Byte[] bytes;
            // The URL is turned into bytes with Encoding.Default and then into Base64 so it can
            // travel as a query value. SetReturnUrlViewBag reverses this with the same encoding.
            bytes = System.Text.Encoding.Default.GetBytes(Request.GetUri().ToString());
            ViewBag.CurrentUrl = Convert.ToBase64String(bytes);
        }

        private void SetReturnUrlViewBag()
        {
            // The value must be Base64 in the form SetCurrentUrlViewBag produces, or
            // FromBase64String throws a FormatException. ReturnUrl is set only when the decoded
            // text is not blank.
            string returnurl = Request.Query("returnurl");
            if (!string.IsNullOrEmpty(returnurl))
            {
                Byte[] bytes = Convert.FromBase64String(returnurl);
                var decodedurl = System.Text.Encoding.Default.GetString(bytes);
                if (!string.IsNullOrWhiteSpace(decodedurl))
                {
                    ViewBag.ReturnUrl = decodedurl;
                }
            }
        }

        /// <summary>
        /// 发布完修改信息后同时修改源文章
        /// </summary>
        /// <param name="entity">当前发布的实体</param>
        /// <param name="node">内容一级目录</param>
        private void UpdateSourceNodeData(TModel entity, Node node)
        {
            // The mold type is parsed from TModel's type name, so Enum.Parse throws if no MoldType
            // member has that name.
            var currMoldType = (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name);

            List<TModel> pushExternalSiteContents = null;
            // Selects copies whose source is this content, pushed out with the current site as
            // external source, with no local source or belonging site, a positive target site, and
            // a matching or unset source mold type.
            pushExternalSiteContents =
                Logic.GetMany(x => x.SourceId == entity.ContentId
                    && x.SourceSiteId == null
                    && x.ExternalSourceSiteId == SiteContext.Current.SiteId
                    && x.BelongSiteId == null
                    && x.SiteInterfaceTargetSiteId > 0
                    && ((int?)x.SourceMoldType == (int?)currMoldType || x.SourceMoldType == null))
                    ?.ToList();

            List<int?> siteInterfaceIdList = pushExternalSiteContents.Select(x => x.SiteInterfaceId)
                ?.ToList();
            if (pushExternalSiteContents != null && pushExternalSiteContents.Any()
                && siteInterfaceIdList != null && siteInterfaceIdList.Any())
            {
                // The copies are sent per interface, each batch with its target nodes, through the
                // logic's node data sender.
                foreach (var siteInterfaceId in siteInterfaceIdList.Distinct())
                {
                    // Each distinct interface id, with null counted as one group, gets its own
                    // batch.
                    var copies = pushExternalSiteContents.Where(x => x.SiteInterfaceId == siteInterfaceId).ToList();
                    // Blocks until the sync task ends, so batches run one after another and any
                    // exception surfaces here, wrapped in an AggregateException.
                    System.Threading.Tasks.Task.Run(() => Logic.SyncToSiteApi(copies, currMoldType)).Wait();
                }
            }
        }

        private ActionResult DownloadImageWarningMessage(string displayName, string retrunUrl)
        {
            // With autoRedirect false, the page stays on the warning so the user can read which
            // images kept their original address.
            return WarningMessage("修改" + displayName + "成功，部分外链图片下载失败，图片保留原地址！", DownloadImageExceptionMessage, retrunUrl, autoRedirect: false);
        }

        private dynamic ConvertMoldList(IEnumerable<ContentMold> moldList)
        {
            // Null input gives null, not an empty list.
            if (moldList != null)
            {
                // Produces Text/Value pairs, with MoldId as a string, in the shape a dropdown list
                // takes.
                return moldList.Select(x => new
                {
                    Text = x.MoldName,
                    Value = x.MoldId.ToString()
                }).ToList();
            }
            return null;
        }        

        private void InjectFormatter(string functionName)
        {
            // The options are serialized to JSON, e.g.
            // {"baseLinkUrl":"Details","visited":"true","function":"f"}, and attached to the Title
            // property as GridColumn.FormatOptions.
            Dictionary<string, string> defaultFormatOptions = new Dictionary<string, string>();
            defaultFormatOptions.Add("baseLinkUrl", "Details");
            defaultFormatOptions.Add("visited", "true");
            defaultFormatOptions.Add("function", functionName);
            var optionStr = JsonConvert.SerializeObject(defaultFormatOptions);
            InjectPropertyDynamicMetadata(x => x.Title, new DynamicPropertySetting().AdditionalValue("GridColumn.FormatOptions", optionStr));
        }
    }
}
