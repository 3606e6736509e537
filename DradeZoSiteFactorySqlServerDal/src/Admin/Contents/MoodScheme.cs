/*
 * Manages mood schemes in PE_MoodScheme, each a MoodID with a name, option text, a status flag and
 * a members-only flag. Add and Update send the fields set by GetParameters to stored procedures,
 * and reads map rows back through MoodSchemeFromRdr. Delete also clears the PE_Mood vote rows that
 * share the removed MoodIDs.
 */
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Contents;
using DradeZo.SiteFactory.Model.Contents;
using System.Collections.Generic;

namespace DradeZo.SiteFactory.SqlServerDal.Admin.Contents {
	public class MoodScheme: IMoodScheme {
		#region IMoodScheme 成员

		public bool Add(MoodSchemeInfo moodSchemeInfo) {
			// The new id is the current highest MoodID plus one, so a highest id of 4 gives 5; it
			// is written back into the caller's object.
			moodSchemeInfo.MoodId = GetMaxMoodId() + 1;
			return DBHelper.ExecuteProc("PR_Contents_MoodScheme_Add", GetParameters(moodSchemeInfo));
		}

		public bool Delete(string moodId) {
			// Vote rows are removed only after the scheme delete succeeds, and the second delete's
			// result is not checked, so the return value reflects the first statement alone.
			if (DBHelper.ExecuteSql("DELETE FROM PE_MoodScheme WHERE MoodID IN(" + DBHelper.ToValidId(moodId) + ")")) {
				DBHelper.ExecuteSql("DELETE FROM PE_Mood WHERE MoodID IN(" + DBHelper.ToValidId(moodId) + ")");
				return true;
			}
			return false;
		}
		public bool Update(MoodSchemeInfo moodSchemeInfo) {
			return DBHelper.ExecuteProc("PR_Contents_MoodScheme_Update", GetParameters(moodSchemeInfo));
		}
		public MoodSchemeInfo GetMoodSchemeByMoodId(int moodId) {
			Parameters ps = new Parameters();
			ps.AddInParameter("@MoodID", DbType.Int32, moodId);
			using (var rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_MoodScheme WHERE MoodID = @MoodID", ps)) {
				// A missing scheme yields an empty MoodSchemeInfo, not null.
				return rdr.Read() ? MoodSchemeFromRdr(rdr) : new MoodSchemeInfo();
			}
		}
		public IList<MoodSchemeInfo> GetMoodSchemeList() {
			Parameters ps = new Parameters();
			IList<MoodSchemeInfo> lst = new List<MoodSchemeInfo>();
			// The parameter set stays empty because the query has no placeholders; every scheme is
			// returned, or an empty list.
			using (var rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_MoodScheme", ps)) {
				while (rdr.Read()) {
					lst.Add(MoodSchemeFromRdr(rdr));
				}
			}
			return lst;
		}

		#endregion

		#region Private Method

		static Parameters GetParameters(MoodSchemeInfo moodSchemeInfo) {
			Parameters ps = new Parameters();

			ps.AddInParameter("@MoodID", DbType.Int32, moodSchemeInfo.MoodId);
			ps.AddInParameter("@MoodName", DbType.String, moodSchemeInfo.MoodName);
			ps.AddInParameter("@MoodOption", DbType.String, moodSchemeInfo.MoodOption);
			ps.AddInParameter("@MoodStatus", DbType.Boolean, moodSchemeInfo.MoodStatus);
			ps.AddInParameter("@IsOnlyMember", DbType.Boolean, moodSchemeInfo.IsOnlyMember);

			return ps;
		}

		static MoodSchemeInfo MoodSchemeFromRdr(INullableReader rdr) {
			return new MoodSchemeInfo {
				MoodId = rdr.GetInt32("MoodID"),
				MoodName = rdr.GetString("MoodName"),
				MoodOption = rdr.GetString("MoodOption"),
				MoodStatus = rdr.GetBoolean("MoodStatus"),
				IsOnlyMember = rdr.GetBoolean("IsOnlyMember"),
			};
		}
		static int GetMaxMoodId() {
			return DBHelper.GetMaxId("PE_MoodScheme", "MoodID");
		}

		#endregion

	}
}
