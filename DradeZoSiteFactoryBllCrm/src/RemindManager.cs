using System;
using System.Threading;
using System.Web;
using System.Web.Caching;
using DradeZo.Framework.Components.Logging;

namespace DradeZo.SiteFactory.Bll.Crm
{
    public static class RemindManager
    {
        private static Boolean m_RemindRemovedFromCache;
        private static DateTime now;

        static RemindManager()
        {
            m_RemindRemovedFromCache = false;
            now = DateTime.Now;
        }

        public static string GetRemind()
        {
            string remind;
            // Locking on the type serialises readers with CacheRemind, so only one caller
            // repopulates a missing entry.
            lock (typeof(RemindManager))
            {

                if (HttpContext.Current.Cache["ContactRemind"] != null)
                {
                    remind = (string)HttpRuntime.Cache["ContactRemind"];
                }
                else
                {
                    CacheRemind();
                    remind = (string)HttpRuntime.Cache["ContactRemind"];
                }
            }
            return remind;
        }

        public static void CacheRemind()
        {
            lock (typeof(RemindManager))
            {
                // Absolute expiry of about two minutes; the offset terms are small negative values
                // from the time since the last callback. On removal the callback sends reminders
                // and re-adds the entry, which makes this a recurring timer.
                HttpRuntime.Cache.Add("ContactRemind",
                CreateRemind(), null,
                DateTime.Now.Add(new TimeSpan(0, 0, 2, (now - System.DateTime.Now).Seconds, (now - System.DateTime.Now).Milliseconds)),
                Cache.NoSlidingExpiration,
                CacheItemPriority.Normal,
                new CacheItemRemovedCallback(RemindRemovedCallback));
            }
        }

        private static string CreateRemind()
        {

            return "CreateContactRemind" + m_RemindRemovedFromCache.ToString();
        }
        public static void RemindRemovedCallback(String key,
        Object value, CacheItemRemovedReason removedReason)
        {
            // The new time is recorded before sending, so the next expiry offset counts from here.
            now = DateTime.Now;
            m_RemindRemovedFromCache = true;

            // Mono calls this inside its cache's lock, which a re-add from the same thread releases twice and so ends
            // the process; the sending and the re-add run on the thread pool, and a failed sending is logged as the
            // cache logs a failing callback.
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    RemindItem.SendInfo();
                }
                catch (Exception ex)
                {
                    LogFactory.CreateLog().Add(new LogInfo { Category = LogCategory.Other, Timestamp = DateTime.Now, Title = "发送联系提醒失败！", Message = ex.Message });
                }

                // Re-adding the entry keeps the timer alive; without it reminders would stop after the
                // first expiry.
                CacheRemind();
            });
        }
    }
}
