/*
 * Declares data access for mood vote counts on content items: records are added, replaced whole or
 * given one vote at an option position, deleted, and read per content item or per scheme.
 */
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.IDal.Contents
{
    /// <summary>
    /// 内容的心情指数计数数据访问接口
    /// </summary>
    public interface IMood
    {
        bool Add(MoodInfo moodInfo);

        bool Delete(string moodId);

        bool Update(MoodInfo moodInfo);

        /// <summary>
        /// 内容 generalId 的第 position 个选项得一票（方案 moodId）
        /// </summary>
        bool Update(int generalId, int position, int moodId);

        MoodInfo GetMoodByGeneralId(int generalId);

        IList<MoodInfo> GetMoodListByMoodId(int moodId);
    }
}
