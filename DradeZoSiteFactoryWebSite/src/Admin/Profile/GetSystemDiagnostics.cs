/*
 * Exposes one script-callable web method that builds a fresh snapshot of server diagnostics (CPU
 * use, caches, runtime, script timeout, session count, start time, memory) on each call and
 * returns it for serialisation.
 */
using System;
using System.Web;
using System.Web.Services;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.Admin.Profile
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class GetSystemDiagnostics : System.Web.Services.WebService
    {
        [WebMethod]
        public SystemDiagnosticsInfo SystemDiagnostics()
        {
            var info = new SystemDiagnosticsInfo();
            // CpuUseRatio, Runtime, StartTime and Memory come from this new instance, while
            // Caches, ScriptTimeOut and SessionCount are read from static members of the type.
            var diagnostics = new WebSystemDiagnostics();
            info.CpuUseRatio = diagnostics.CpuUseRatio;
            info.Caches = WebSystemDiagnostics.Caches;
            info.Runtime = diagnostics.Runtime;
            info.ScriptTimeOut = WebSystemDiagnostics.ScriptTimeOut;
            info.SessionCount = WebSystemDiagnostics.SessionCount;
            info.StartTime = diagnostics.StartTime;
            info.Memory = diagnostics.Memory;
            return info;
        }
    }
}
