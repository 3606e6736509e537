/*
 * Adds a constraint holding the controller's namespace to every action selector of every
 * controller. At request time the constraint accepts the action unless the matched route carries a
 * Namespaces data token that is a string array without that namespace.
 */
using System.Linq;
using Microsoft.AspNetCore.Mvc.ActionConstraints;
using Microsoft.AspNetCore.Mvc.ApplicationModels;

namespace DradeZo.Host
{
    /// <summary>
    /// 路由的数据标记 Namespaces 限定控制器所在的命名空间（模块的前台、后台和接口控制器同名）
    /// </summary>
    public class NamespaceActionConvention : IControllerModelConvention
    {
        public void Apply(ControllerModel controller)
        {
            var constraint = new NamespaceConstraint(controller.ControllerType.Namespace);
            foreach (var action in controller.Actions)
            {
                foreach (var selector in action.Selectors)
                {
                    selector.ActionConstraints.Add(constraint);
                }
            }
        }

        private class NamespaceConstraint : IActionConstraint
        {
            private readonly string controllerNamespace;

            public NamespaceConstraint(string controllerNamespace)
            {
                this.controllerNamespace = controllerNamespace;
            }

            public int Order => 0;

            public bool Accept(ActionConstraintContext context)
            {
                // Routes without the token, or whose token is not a string array, accept every
                // candidate. For example, a route limited to the admin controllers' namespace
                // rejects a same-named controller in the API namespace.
                return !(context.RouteContext.RouteData.DataTokens["Namespaces"] is string[] namespaces) || namespaces.Contains(controllerNamespace);
            }
        }
    }
}
