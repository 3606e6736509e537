/*
 * Rebuilds the stored title hash of content items in batches of 20, one batch per web-service
 * call, and reports progress back to the caller. UpdateProgress wraps ContentHashKeyProgress. That
 * method reads one page of items through ContentManage.GetSearchContentList, writes a hash of each
 * title back with ContentManage.UpdateTitleHashKey, and fills an UpdateProgressInfo. The result
 * holds an HTML list of outcomes, the next batch index, the running completed count, the total and
 * a percentage. Nothing is kept between calls: the batch index and completed count arrive as
 * arguments and leave in the result, matching the arguments of the next request. Any exception is
 * logged and becomes Status 1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Web.Script.Services;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Components.Logging;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.WebSite.Admin.Contents
{
    /// <summary>
    /// 标题加密进度WebService接口
    /// </summary> 
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    [ScriptService]
    public class GetHashKeyProgressService : System.Web.Services.WebService
    {

        #region DradeZo.SiteFactory.WebSite.Admin.Contents.getHashKeyProgressService 方法

        /// <summary>
        /// 重建标题加密索引进程
        /// </summary>
        [WebMethod]
        public UpdateProgressInfo UpdateProgress(int startRowIndexId, int completed, int count, bool isStop, string isBeingHase)
        {
            // Created before the try so the catch block can still return it, filled with Status 1
            // and an error message.
            UpdateProgressInfo updateProgressInfo = new UpdateProgressInfo();
            try
            {
                // All batch work happens in ContentHashKeyProgress, which fills in and returns the
                // same instance it was given.
                return updateProgressInfo = ContentHashKeyProgress(updateProgressInfo, startRowIndexId, completed, count,
                                                                   isStop, isBeingHase);
            }
            catch (Exception ex)
            {
                // Failures go to the application log with high priority; the caller only sees the
                // generic message set further down.
                ILog log = LogFactory.CreateLog();
                LogInfo logInfo = new LogInfo();
                logInfo.Category = LogCategory.Application;
                logInfo.Priority = LogPriority.High;
                logInfo.Message = ex.Message;
                // HttpContext.Current can be null outside a request, so the raw URL is used only
                // when it exists; otherwise a fixed label marks the entry.
                if (HttpContext.Current != null)
                {
                    logInfo.ScriptName = HttpContext.Current.Request.RawUrl;
                }
                else
                {
                    logInfo.ScriptName = "WEB服务访问！";
                }
                logInfo.Source = ex.Source;
                logInfo.Timestamp = DateTime.Now;
                logInfo.Title = "重建标题索引错误";
                // The client address is read from PEContext only under the same null check on the
                // HTTP context.
                if (HttpContext.Current != null)
                {
                    logInfo.UserIP = PEContext.Current.UserHostAddress;
                }
                else
                {
                    logInfo.UserIP = ""; //未知
                }
                logInfo.UserName = "system";
                log.Add(logInfo);
                // Status 1 means the update failed; every other field of the result keeps its
                // default.
                updateProgressInfo.Status = 1;
                updateProgressInfo.ErrorMessage = "发生未知错误，详情请查看日志！";

                return updateProgressInfo;
            }
        }

        /// <summary>
        /// 标题索引重建。
        /// </summary>
        /// <param name="count">总记录数</param>
        private UpdateProgressInfo ContentHashKeyProgress(UpdateProgressInfo updateProgressInfo, int startRowIndexId, int completed, int count, bool isStop, string isBeingHase)
        {
            // The checks run in a fixed order. A stop request wins with Status 4 even if work
            // remains, then completion is checked, and only then is one more batch processed.
            if (isStop)
            {
                updateProgressInfo.Status = 4;
            }
            else
            {
                // The run counts as finished once the completed count reaches the count the caller
                // passed in; the bar is set to 100 without reading any rows.
                if (count <= completed)
                {
                    updateProgressInfo.Status = 3;
                    updateProgressInfo.ProgressBar = 100;
                }
                else
                {
                    IList<CommonModelInfo> cmiList = new List<CommonModelInfo>();
                    // startRowIndexId counts batches, not rows: batch 3 starts at row 60 and reads
                    // up to 20 rows, 60 to 79.
                    int startRowIndex = startRowIndexId * 20;
                    cmiList = this.GetSearchContentList(startRowIndex, 20, isBeingHase);
                    // An empty page leaves Status at 0 and sets IsNull instead, which covers
                    // reaching the end of the data before count is reached.
                    if (cmiList.Count > 0)
                    {
                        // The total is read again on every batch, so the returned Count can differ
                        // from the count passed in if content changes between calls.
                        updateProgressInfo.Count = GetTotalOfCommonModelInfo();
                        updateProgressInfo.Status = 2;
                        StringBuilder sb = new StringBuilder();
                        int indexNumber = 0;
                        // Each row yields one list item with its zero-based overall position, its
                        // GeneralId, its title cut to 50 characters and HTML-encoded, and whether
                        // the hash update succeeded; a failed row does not stop the others.
                        for (int i = 0; i < cmiList.Count; i++)
                        {
                            indexNumber = startRowIndex + i;
                            sb.Append("<li>第");
                            sb.Append(indexNumber.ToString());
                            sb.Append("条信息。  ID：");
                            sb.Append(cmiList[i].GeneralId.ToString());
                            sb.Append(" 标题： 【");
                            sb.Append(HttpUtility.HtmlEncode(StringHelper.SubString(cmiList[i].Title, 50, "...")));
                            // The hash is computed from the full, uncut title with
                            // FilterOptions.All and stored as a string against GeneralId.
                            if (ContentManage.UpdateTitleHashKey(StringHelper.GetHashKey(cmiList[i].Title, FilterOptions.All).ToString(), cmiList[i].GeneralId))
                            {
                                sb.Append("】 更新成功</li>");
                            }
                            else
                            {
                                sb.Append("】 更新失败</li>");
                            }
                        }
                        updateProgressInfo.Message = sb.ToString();
                        // Advances to the next batch index and adds this batch's actual row count,
                        // which can be fewer than 20 on the last page.
                        updateProgressInfo.StartRowIndexId = startRowIndexId + 1;//当前批次
                        updateProgressInfo.Completed = completed + cmiList.Count;//累加已完成条数
                        // The percentage is completed divided by total, times 100, floored: 45
                        // completed of 200 gives 22.5, reported as 22.
                        updateProgressInfo.ProgressBar =
                            DataConverter.CLng(
                                Math.Floor(
                                    (float.Parse(updateProgressInfo.Completed.ToString()) /
                                     float.Parse(updateProgressInfo.Count.ToString())) * 100));
                    }
                    else
                    {
                        updateProgressInfo.IsNull = true;
                    }
                }
            }
            return updateProgressInfo;
        }

        /// <summary>
        /// 获取搜索模型数据。
        /// </summary>
        /// <param name="startRowIndexId">起始行。</param>
        /// <param name="maxNumberRows">最大一次行数。</param>
        /// <param name="isBeingHase">是否只重建那些没有建立标题索引的。</param>
        /// <returns>返回数据集:搜索模型数据集。</returns>
        private IList<CommonModelInfo> GetSearchContentList(int startRowIndexId, int maxNumberRows, string isBeingHase)
        {
            // Items are read ordered by date, with the field name IsBeingHase and the caller's
            // string passed through unchanged as a name/value pair; the offset received here is
            // already a row index, not a batch index.
            return ContentManage.GetSearchContentList(startRowIndexId, maxNumberRows, 0, 0, ContentSortType.OrderByDate, 100, "IsBeingHase", isBeingHase, false, 0);
        }

        private int GetTotalOfCommonModelInfo()
        {
            // Counts with the same date ordering and the same 100 argument as the list query, but
            // without passing the IsBeingHase name or value.
            return ContentManage.GetTotalOfCommonModelInfo(0, ContentSortType.OrderByDate, 100, 0);
        }
        #endregion 
    }

    #region UpdateProgressInfo
    /// <summary>
    /// 更新进度条参数
    /// </summary>
    [Serializable]
    public class UpdateProgressInfo
    {
        //更新进度条状态，1—更新失败.2—正在更新.3—更新完成.4-停止
        private int m_Status;
        //更新总批次
        private int m_Count;
        //完成批次
        private int m_Completed;
        //当前批次
        private int m_StartRowIndexId;
        //进度条
        private int m_ProgressBar;
        //搜索关键字
        private string m_KeyWords;
        //消息,每次的更新标题成功的条数。
        private string m_Message;
        //错误消息
        private string m_ErrorMessage;
        //消息数据集是否为空
        private bool m_IsNull;
        /// <summary>
        /// 信息集合是否为空。
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
            set { m_IsNull = value; }
        }
        /// <summary>
        /// 进度条
        /// </summary>
        public int ProgressBar
        {
            get { return m_ProgressBar; }
            set { m_ProgressBar = value; }
        }
        /// <summary>
        /// 搜索关键字
        /// </summary>
        public string KeyWords
        {
            get { return m_KeyWords; }
            set { m_KeyWords = value; }
        }
        /// <summary>
        /// 完成批次
        /// </summary>
        public int Completed
        {
            // Set to the running number of rows processed, which is the dividend of ProgressBar.
            get { return m_Completed; }
            set { m_Completed = value; }
        }
        /// <summary>
        /// 当前批次
        /// </summary>
        public int StartRowIndexId
        {
            // Holds the index of the next batch to read, already advanced by one.
            get { return m_StartRowIndexId; }
            set { m_StartRowIndexId = value; }
        }
        /// <summary>
        /// 更新进度条状态，1—更新失败.2—正在更新.3—更新完成.4-停止
        /// </summary>
        public int Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }
        /// <summary>
        /// 更新总批次
        /// </summary>
        public int Count
        {
            // Filled from the total item count and used as the divisor of ProgressBar.
            get { return m_Count; }
            set { m_Count = value; }
        }
        /// <summary>
        /// 消息,每次的更新标题成功的条数。
        /// </summary>
        public string Message
        {
            get { return m_Message; }
            set
            {
                // Null or empty input is stored as an empty string, so once set Message never
                // returns null.
                if (string.IsNullOrEmpty(value))
                {
                    m_Message = "";
                }
                else
                {
                    m_Message = value;
                }
            }
        }
        /// <summary>
        /// 错误消息
        /// </summary>
        public string ErrorMessage
        {
            get { return m_ErrorMessage; }
            set
            {
                // Same rule as Message: null or empty is stored as an empty string.
                if (string.IsNullOrEmpty(value))
                {
                    m_ErrorMessage = "";
                }
                else
                {
                    m_ErrorMessage = value;
                }
            }
        }
    }
    #endregion
}
