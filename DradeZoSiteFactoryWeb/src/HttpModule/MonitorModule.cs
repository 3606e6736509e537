/*
 * Entry point registered as an ASP.NET module. Init creates one ModuleController per
 * HttpApplication instance and routes six pipeline events to it, then starts session watching, the
 * background jobs and the contact reminder timer. Dispose stops the jobs and releases the plug-ins
 * the controller holds.
 */
using System;
using System.Web;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Bll.StaticHtml;

#pragma warning disable 1591
namespace DradeZo.SiteFactory.Web.HttpModule
{
    public class MonitorModule : IHttpModule
    {
        private ModuleController  moduleController;

        public void Init(HttpApplication context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            moduleController = new ModuleController();
            context.BeginRequest += moduleController.ExecuteBeginRequest;
            context.EndRequest += moduleController.ExecuteEndRequest;
            context.AuthenticateRequest += moduleController.ExecuteAuthenticateRequest;
            context.PostAuthenticateRequest += moduleController.ExecutePostAuthenticateRequest;
            context.Error += moduleController.ExecuteError;
            context.PreRequestHandlerExecute += moduleController.ExecutePreRequestHandler;
            WebSystemDiagnostics.WatchSessions(context);
            Jobs.Instance().Start();            
            // The contact reminders' recurring timer (a cache entry that sends the due reminders when it expires).
            RemindManager.CacheRemind();
        }

        /// <summary>
        /// Dispose uses the controller that Init creates, so Init must have run first.
        /// </summary>
        public void Dispose()
        {
            Jobs.Instance().Stop();
            moduleController.Dispose();
        }
    }
}
