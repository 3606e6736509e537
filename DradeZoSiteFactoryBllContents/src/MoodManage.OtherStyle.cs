/*
 * Passes mood records to the data layer: each method hands its arguments unchanged to one IMood
 * object, built once by the static field initializer and shared by all calls, and returns its
 * result without checks of its own.
 */
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.Model.Contents;
using System.Collections.Generic;
using DradeZo.SiteFactory.IDal.Contents;

namespace DradeZo.SiteFactory.Bll.Contents
{
    public class MoodManage
    {
        private static readonly IMood Dal = DataAccess.CreateMood();


        public static bool Add(MoodInfo moodInfo)
        {
            return Dal.Add(moodInfo);
        }

        public static bool Update(MoodInfo moodInfo)
        {
            return Dal.Update(moodInfo);
        }

        public static bool Update(int generalId, int position, int moodId)
        {
            return Dal.Update(generalId, position, moodId);
        }

        public static bool Delete(string moodId)
        {
            return Dal.Delete(moodId);
        }

        public static MoodInfo GetMoodByGeneralId(int generalId)
        {
            return Dal.GetMoodByGeneralId(generalId);
        }

        /// <summary>
        /// Unlike the static members, this lookup is an instance method, so callers must first
        /// create a MoodManage.
        /// </summary>
        public IList<MoodInfo> GetMoodListByMoodId(int moodId)
        {
            return Dal.GetMoodListByMoodId(moodId);
        }
    }
}
