/*
 * Builds, for a node, a span whose data attributes carry the URL of the UpdateNodeHitCount action
 * on the Ajax controller in the ContentManage area, together with the node's id.
 */
using Microsoft.AspNetCore.Html;

using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Infrastructure;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.Routing;
using DradeZo.Foundation.Abstractions;
using DradeZo.Modules.ContentManage.Models;
using System;

namespace DradeZo.Modules.ContentManage.Services
{
    public class NodeInterfaceExtend : IInjectedService
    {
        readonly IUrlHelperFactory urlHelperFactory;
        readonly IActionContextAccessor actionContextAccessor;
        public NodeInterfaceExtend(IUrlHelperFactory urlHelperFactory, IActionContextAccessor actionContextAccessor )
        {
            this.urlHelperFactory = urlHelperFactory;
            this.actionContextAccessor = actionContextAccessor;
        }

        public IHtmlContent NodeHits(Node node)
        {
            // The URL helper is built from the current action context, so this only works while an
            // MVC action is executing.
            var helper = urlHelperFactory.GetUrlHelper(actionContextAccessor.ActionContext);
            var builder = new TagBuilder("span");
            builder.Attributes.Add("data-power-nodehits-action", helper.Action("UpdateNodeHitCount", "Ajax", new { area = "ContentManage" }));
            builder.Attributes.Add("data-power-nodehits-nodeid", node.NodeId.ToString());
            builder.Attributes.Add("display", "none");
            return builder;
        }
    }
}
