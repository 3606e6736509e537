/*
 * Passes mood scheme records to the data layer: each method hands its arguments unchanged to one
 * IMoodScheme object, built once by DataAccess.CreateMoodScheme and shared by all calls, and
 * returns its result without checks of its own.
 */
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Contents;
using DradeZo.SiteFactory.Bll.CommonModel;

namespace DradeZo.SiteFactory.Bll.Contents
{
    public class MoodSchemeManage
    {
        private static readonly IMoodScheme Dal = DataAccess.CreateMoodScheme();

        public static bool Add(MoodSchemeInfo moodSchemeInfo)
        {
            return Dal.Add(moodSchemeInfo);
        }

        public static bool Delete(string moodId)
        {
            return Dal.Delete(moodId);
        }

        public static bool Update(MoodSchemeInfo moodSchemeInfo)
        {
            return Dal.Update(moodSchemeInfo);
        }

        public static MoodSchemeInfo GetMoodSchemeByMoodId(int moodId)
        {
            return Dal.GetMoodSchemeByMoodId(moodId);
        }

        /// <summary>
        /// Unlike the static members, listing all schemes is an instance method, so callers must
        /// first create a MoodSchemeManage.
        /// </summary>
        public IList<MoodSchemeInfo> GetMoodSchemeList()
        {
            return Dal.GetMoodSchemeList();
        }
    }
}
