/*
 * Declares data access for the mood schemes that mood records reference through moodId: schemes
 * are added, updated, deleted by a string id, and fetched singly or all together.
 */
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.IDal.Contents
{
    /// <summary>
    /// 心情指数方案数据访问接口
    /// </summary>
    public interface IMoodScheme
    {
        bool Add(MoodSchemeInfo moodSchemeInfo);

        bool Delete(string moodId);

        bool Update(MoodSchemeInfo moodSchemeInfo);

        MoodSchemeInfo GetMoodSchemeByMoodId(int moodId);

        IList<MoodSchemeInfo> GetMoodSchemeList();
    }
}
