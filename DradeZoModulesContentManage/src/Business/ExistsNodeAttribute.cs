/*
 * Rejects requests whose "nodeId" parameter names a node that is missing or that belongs to a site
 * other than the one in SiteContext. Ajax requests get a MessageResult with the error tip, other
 * requests get an ErrorResult; setting Result stops the pipeline before the action runs. Requests
 * without a nodeId pass through.
 */
using Microsoft.AspNetCore.Mvc.Filters;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using System;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using Microsoft.Extensions.DependencyInjection;

namespace DradeZo.Modules.ContentManage.Business;

/// <summary>
/// 判断当前站点下是否存在指定节点
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
public sealed class ExistsNodeAttribute : ActionFilterAttribute, IAuthorizationFilter
{
    /// <summary>
    /// 错误消息
    /// </summary>
    public const string ErrorTip = "不能操作此节点，当前站点下不存在该节点！";



    public ExistsNodeAttribute()
    {
        Order = 1; //设置顺序，使得该拦截器优先执行
    }

    public void OnAuthorization(AuthorizationFilterContext filterContext)
    {
        var nodeId = filterContext.HttpContext.Request.Get("nodeId");
        // With no nodeId there is nothing to check, so the request continues.
        if (string.IsNullOrEmpty(nodeId))
        {
            return;
        }

        //无权限跳转到无权限页面
        var result = filterContext.HttpContext.RequestServices.GetService<NodeLogic>()
       .GetEntity(n => n.NodeId == Convert.ToInt32(nodeId));
        // A node from another site is treated the same as a missing one.
        if (result == null || result.SiteId != SiteContext.Current.SiteId)
        {
            //Ajax请求
            if (filterContext.HttpContext.Request.IsAjaxRequest())
            {
                filterContext.Result = new MessageResult(MessageType.Error, ErrorTip, "");
            }
            else
            {
                filterContext.Result = new ErrorResult(ErrorTip);
            }
        }
    }
}
