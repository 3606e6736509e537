/*
 * Counts a view of a content item and keeps its total, daily, weekly and monthly hit counters
 * current. UpdateHitsById loads the item's common info by id and passes it to UpdateHits.
 * UpdateHits counts only when the item's model has hit counting turned on and EnableRefreshHit
 * accepts the id for the current session. UpdateCommonHits then works out the new counters from
 * the item's last hit time and writes them through ContentManage.UpdateHits.
 */
using System;
using DradeZo.SiteFactory.Model;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.Bll.Contents
{
    /// <summary>
    /// 点击数
    /// </summary>
   public class UtilityHits
    {
        /// <summary>
        /// 更新点击数 提供给业务层
        /// </summary>
        /// <param name="commonInfo">常规内容模型Info</param>
        /// <param name="id">内容ID</param>
       public static void UpdateHits(CommonModelInfo commonInfo, int id)
       {
           // A null info means nothing is counted, and no error is raised.
           if (commonInfo != null)
           {
               var model = ModelManager.GetCacheModelById(commonInfo.ModelId);
               if (model == null)
               {
                   return;
               }
               // Hits are counted only for content whose model has IsCountHits set. A model
               // missing from the cache ends the call early.
               if (model.IsCountHits)
               {
                   // A new instance is made on each call, so the counter fields hold values for
                   // this one update only.
                   var utilityHits=new UtilityHits();
                   if (utilityHits.EnableRefreshHit(id))
                   {
                       utilityHits.UpdateCommonHits(commonInfo);
                   }
               }
           }
       }

       /// <summary>
       /// 更新点击数 供前台模版使用
       /// </summary>
       /// <param name="id">内容ID</param>
       public static void UpdateHitsById(int id)
       {
           if (id > 0)
           {
               var commonInfo = ContentManage.GetCommonModelInfoById(id);
               UpdateHits(commonInfo, id);
           }
       }
       /// <summary>
       /// 检查是否启用刷新点击动态统计
       /// </summary>
       /// <param name="id">内容ID</param>
       /// <returns>启用刷新点击动态统计返回true 不启用返回false</returns>
       private bool EnableRefreshHit(int id)
       {
           SiteOption siteOption = SiteConfig.SiteOption;
           bool flag = false;
           // With the EnableRefreshHits site option off, every call counts. With it on, the
           // session decides below.
           if (!siteOption.EnableRefreshHits)
           {
               return true;
           }
           // The session value has the form "count|id,id,...". A missing value is read as an empty
           // string.
           string text = PEContext.Current.Context.Session["EnableRefreshHitsId"] == null ? "" : PEContext.Current.Context.Session["EnableRefreshHitsId"].ToString();
           if (string.IsNullOrEmpty(text))
           {
               // Example: the first counted view in a session, of id 5, stores "1|5".
               PEContext.Current.Context.Session["EnableRefreshHitsId"] = "1" + "|" + id;
               flag = true;
           }
           else
           {
               string[] array = text.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
               int num = DataConverter.CLng(array[0]);
               // An id counts only if it is not yet recorded and the count is still 40 or less.
               // For example, "1|5" plus id 7 becomes "2|5,7". After the count reaches 41, no
               // further ids are counted in that session.
               if (!StringHelper.FoundCharInArr(id.ToString(), array[1]) && num <= 40)
               {
                   num++;
                   PEContext.Current.Context.Session["EnableRefreshHitsId"] = num + "|" + array[1] + "," + id;
                   flag = true;
               }
           }
           return flag;
       }
       /// <summary>
       /// 更新常规内容
       /// </summary>
       /// <param name="commonInfo">常规内容Info</param>
       private void UpdateCommonHits(CommonModelInfo commonInfo)
       {
           if (commonInfo.IsNull)
           {
               return;
           }
           DateTime time;
           DateTime? lastHitTime = commonInfo.LastHitTime;
           // Content never hit before is treated as last hit now, so the day, week and month
           // counters all go up from their stored values.
           if (!lastHitTime.HasValue)
           {
               time = DateTime.Now;
           }
           else
           {
               time = commonInfo.LastHitTime.Value;
           }
           this.hits = commonInfo.Hits + 1;
           this.dayHits = commonInfo.DayHits;
           this.weekHits = commonInfo.WeekHits;
           this.monthHits = commonInfo.MonthHits;
           DateTime now = DateTime.Now;
           // Same calendar day: the daily count goes up by one. Otherwise it restarts at 1.
           if (string.Compare(time.ToShortDateString(), DateTime.Now.ToShortDateString(), StringComparison.OrdinalIgnoreCase) == 0)
           {
               this.dayHits++;
           }
           else
           {
               this.dayHits = 1;
           }
           // The week starts at the latest Sunday at midnight. For example, on a Wednesday GetDays
           // returns 3, so the window runs from the Sunday before up to and including the next
           // Sunday at 00:00.
           DateTime dateTime = now.Date.AddDays((double)(-(double)this.GetDays(now.DayOfWeek)));
           DateTime dateTime2 = dateTime.AddDays(7.0);
           if (DateTime.Compare(time, dateTime) >= 0 && DateTime.Compare(time, dateTime2) <= 0)
           {
               this.weekHits++;
           }
           else
           {
               this.weekHits = 1;
           }
           // Year and month are both compared, so the same month in a different year restarts the
           // count at 1.
           if (string.Compare(time.Year.ToString(), now.Year.ToString(), StringComparison.Ordinal) == 0 && string.Compare(time.Month.ToString(), now.Month.ToString(), StringComparison.Ordinal) == 0)
           {
               this.monthHits++;
           }
           else
           {
               this.monthHits = 1;
           }
           // The stored last hit time becomes the current moment, not the earlier hit time.
           time = DateTime.Now;
           ContentManage.UpdateHits(commonInfo.GeneralId, this.hits, this.dayHits, this.weekHits, this.monthHits, time);
       }
       /// <summary>
       /// 获取星期几距周日的天数
       /// </summary>
       /// <param name="dy">星期几</param>
       /// <returns>距周日的天数</returns>
       private int GetDays(DayOfWeek dy)
       {
           // Gives the number of days since Sunday, from 0 for Sunday to 6 for Saturday.
           int result = 0;
           switch (dy)
           {
               case DayOfWeek.Sunday:
                   result = 0;
                   break;
               case DayOfWeek.Monday:
                   result = 1;
                   break;
               case DayOfWeek.Tuesday:
                   result = 2;
                   break;
               case DayOfWeek.Wednesday:
                   result = 3;
                   break;
               case DayOfWeek.Thursday:
                   result = 4;
                   break;
               case DayOfWeek.Friday:
                   result = 5;
                   break;
               case DayOfWeek.Saturday:
                   result = 6;
                   break;
           }
           return result;
       }

       #region 变量

        /// <summary>
        /// These hold the computed counters only between UpdateCommonHits and its
        /// ContentManage.UpdateHits call.
        /// </summary>
        private int hits;
        private int dayHits;
        private int weekHits;
        private int monthHits;

        #endregion
    }
}
