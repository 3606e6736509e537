/*
 * Snapshot of a deleted content item and its history. The constructor fills the content fields,
 * and DeletedInfoRecorder.Create later adds the deletion type, time and user before writing it as
 * JSON.
 */
using System;
using System.Collections.Generic;
using DradeZo.Foundation.History;

namespace DradeZo.Foundation.Logging
{
    /// <summary>
    /// 一条被删除的内容及其历史记录
    /// </summary>
    public class DeletedInfoRecord
    {
        /// <summary>
        /// Leaves every property at its default, including a null Histories.
        /// </summary>
        public DeletedInfoRecord()
        {
        }

        public DeletedInfoRecord(int contentId, int siteId, string title, string inputter, DateTime? createTime, IEnumerable<BaseHistory> histories, int moldId)
        {
            ContentId = contentId;
            SiteId = siteId;
            Title = title;
            Inputter = inputter;
            CreateTime = createTime;
            // The histories are copied into a new list, so later changes to the caller's
            // collection do not show here. A null collection becomes an empty list.
            Histories = histories == null ? new List<BaseHistory>() : new List<BaseHistory>(histories);
            MoldId = moldId;
        }

        public int ContentId { get; set; }

        public int SiteId { get; set; }

        public string Title { get; set; }

        public string Inputter { get; set; }

        public DateTime? CreateTime { get; set; }

        public int MoldId { get; set; }

        /// <summary>
        /// Holds BaseHistory entries, so the JSON carries each entry's own Details text.
        /// </summary>
        public List<BaseHistory> Histories { get; set; }

        /// <summary>
        /// These three properties are set by DeletedInfoRecorder.Create, not by the constructor.
        /// </summary>
        public DeletedRecordType DeletedRecordType { get; set; }

        public DateTime DeletedTime { get; set; }

        public string DeletedBy { get; set; }
    }
}
