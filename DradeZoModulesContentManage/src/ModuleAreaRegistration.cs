/*
 * Registers the module's MVC area, named by a public constant that other registrations reuse.
 */
using Microsoft.AspNetCore.Routing;
using DradeZo.Foundation.Mvc;

namespace DradeZo.Modules.ContentManage
{
	public class ModuleAreaRegistration : BaseAreaRegistration
	{
		public const string ModuleName = "ContentManage";
		public override string AreaName => ModuleName;
	}
}
