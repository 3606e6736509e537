/*
 * Extension method that adds the module's front-end routes to a route builder and returns the
 * builder for chaining. It adds, in order, a node route, a content route and a conventional
 * area/controller/action route. All three share the builder's default handler, the
 * controller-namespace data token and one resolved inline constraint resolver.
 */
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.Routing.Template;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Mvc;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Route;
using DradeZo.Modules.ContentManage.ViewModel;
using System;
using System.Globalization;

namespace DradeZo.Modules.ContentManage
{
	public static class ModuleRouteRegistration
	{
		private const string ControllerNamespace = "DradeZo.Modules.ContentManage.Controllers";
		private const string AreaName = "ContentManage";
		public static IRouteBuilder MapContentManageRoute(this IRouteBuilder routeBuilder)
		{

			// Fails fast because every route added below uses the default handler as its target.
			if (routeBuilder.DefaultHandler == null)
			{
				throw new RouteCreationException(
					string.Format(CultureInfo.CurrentCulture, "A default handler must be set on the {0}.", "IRouteBuilder"));
			}

			// GetRequiredService throws when no resolver is registered, rather than returning
			// null.
			var _inlineConstraintResolver = routeBuilder.ServiceProvider.GetRequiredService<IInlineConstraintResolver>();
			routeBuilder.Routes.Add(new NodeRoute(
				target: routeBuilder.DefaultHandler,
				routeName: "Front.Dynamic.Node",
				defaults: new { controller = "Node", action = "Index", area = AreaName },
				dataTokens: new { Namespaces = new[] { ControllerNamespace }, Area = AreaName },
				inlineConstraintResolver: _inlineConstraintResolver
			));
			// Unlike the node route, its defaults name no controller, only the action and area.
			routeBuilder.Routes.Add(new ContentRoute(
				target: routeBuilder.DefaultHandler,
				routeName: "Front.Dynamic.Content",
				defaults: new { action = "Index", area = AreaName},
				dataTokens: new { Namespaces = new[] { ControllerNamespace }, Area = AreaName },
				inlineConstraintResolver: _inlineConstraintResolver
			));
			// Added last; a route collection is tried in order, so the dynamic node and content
			// routes get the first chance to match. The id segment is optional and checked by the
			// id inline constraint.
			routeBuilder.Routes.Add(new PowerRoute(
				target: routeBuilder.DefaultHandler,
				routeName: "Front.ContentManage.DefaultAction",
				routeTemplate: "{area:exists}/{controller}/{action}/{id:id?}",
				defaults: new { controller = "Home", action = "Index" },
				constraints: null,
				dataTokens: new { Namespaces = new[] { ControllerNamespace }, Area = AreaName },
				inlineConstraintResolver: _inlineConstraintResolver
			));

			return routeBuilder;
		}
	}
}
