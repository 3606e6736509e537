/*
 * Rate-limits callers by client IP: a call is accepted only when the same IP has no accepted call
 * within the last five seconds. IsAccept reads the client IP and gets an IP-to-last-accepted-time
 * dictionary from the cache under a fixed key. It checks and updates that dictionary while locked
 * on the dictionary instance itself, so ClearExpiredData refills that same instance rather than
 * replacing it.
 */
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Web;
using Microsoft.Extensions.Logging;
using Exception = System.Exception;
using DateTime = System.DateTime;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Business
{
    public class RequestLimitHelper:IInjectedService
    {
        private const string ContentManageRequestCacheKey = "Power::ContentManage::RequestIpLog::Dict";
        /// <summary>
        /// Window length in seconds. With the last accepted time at 0 s, a call at 4.9 s is
        /// rejected (4.9 &lt; 5), and a call at 5 s is accepted.
        /// </summary>
        private const int Period = 5;

        private readonly IPowerCache powerCache;
        private readonly ILogger<RequestLimitHelper> logger;

        public RequestLimitHelper(IPowerCache powerCache, ILogger<RequestLimitHelper> logger)
        {
            this.powerCache = powerCache;
            this.logger = logger;
        }

        public bool IsAccept()
        {
            string clientIp = DradeZo.Foundation.Web.IPHelper.GetClientIP();
            if (string.IsNullOrEmpty(clientIp))
            {
                // A call whose client IP cannot be resolved is always rejected.
                return false;
            }

            DateTime requestTime = DateTime.Now;
            var requestDics = powerCache.GetOrCreate(ContentManageRequestCacheKey, () => new Dictionary<string, DateTime>());

            lock (requestDics)
            {
                // A rejected call leaves the stored time unchanged, so the window is counted from
                // the last accepted call, not the last attempt.
                if (requestDics.TryGetValue(clientIp, out var lastTime)
                    && requestTime.Subtract(lastTime).TotalSeconds < Period)
                {
                    return false;
                }

                try
                {
                    requestDics[clientIp] = requestTime;
                }
                catch
                {
                    // If storing the time throws, the dictionary is pruned and the call still
                    // returns true without recording this IP.
                    ClearExpiredData(requestDics);
                }
            }

            return true;
        }

        /// <summary>
        /// Keeps only entries stamped later than one minute ago. It clears and refills the same
        /// dictionary, so the cached instance and the lock taken on it stay shared. Any exception
        /// is logged and not rethrown.
        /// </summary>
        private void ClearExpiredData(Dictionary<string, DateTime> dict)
        {
            try
            {
                DateTime lastTime = DateTime.Now.AddMinutes(-1);

                var list = dict.Where(k => k.Value > lastTime).ToList();
                dict.Clear();
                list.ForEach(kv => dict[kv.Key] = kv.Value);
            }
            catch (Exception ex)
            {
                logger.AddFileLog(ex);
            }
        }
    }
}
