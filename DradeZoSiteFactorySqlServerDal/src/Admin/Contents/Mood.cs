/*
 * Stores per-item mood vote counts in the PE_Mood table, where each row ties a MoodID and a
 * GeneralID to twenty integer counters, M0 through M19. Writes go through stored procedures using
 * the parameter set built by GetParameters. Reads use SELECT queries whose rows MoodFromRdr maps
 * back into MoodInfo, and deletes use plain SQL. The vote path, Update(generalId, position,
 * moodId), first makes sure the item has a row and then adds one to a single counter, so callers
 * need not create rows beforehand.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Contents;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.SqlServerDal.Admin.Contents {
	public class Mood: IMood {
		#region IMood 成员

		/// <summary>
		/// The id comes from DBHelper.GetMaxId over the ID column of PE_Mood and is written into
		/// the caller's object before the procedure runs.
		/// </summary>
		public bool Add(MoodInfo moodInfo) {
			moodInfo.MoodId = GetMaxMoodId();
			return DBHelper.ExecuteProc("PR_Mood_Add", GetParameters(moodInfo));
		}
		public bool Delete(string moodId) {
			// moodId goes through DBHelper.ToValidId into an IN list, so every row whose MoodID
			// appears in it is removed.
			string sql = "DELETE FROM PE_Mood WHERE MoodID IN(" + DBHelper.ToValidId(moodId) + ")";
			return DBHelper.ExecuteSql(sql);
		}
		public bool Update(MoodInfo moodInfo) {
			return DBHelper.ExecuteProc("PR_Contents_Mood_Update", GetParameters(moodInfo));
		}

		public bool Update(int generalId, int position, int moodId) {
			Parameters ps = new Parameters();
			ps.AddInParameter("@GeneralID", DbType.Int32, generalId);

			// The existence check must come first, because the UPDATE below changes no row when
			// the item has none and the vote would be lost; the inserted row is a fresh MoodInfo
			// with only MoodId and GeneralId set.
			if (!DBHelper.ExistsSql("SELECT GeneralID FROM PE_Mood WHERE GeneralID = @GeneralID", ps)) {
				var moodInfo = new MoodInfo { MoodId = moodId, GeneralId = generalId };
				DBHelper.ExecuteProc("PR_Contents_Mood_Add", GetParameters(moodInfo));
			}
			// position selects the column by name, so it must be 0 to 19 to match an existing
			// counter; for example, generalId 7 and position 3 give UPDATE PE_Mood SET M3=M3 + 1
			// WHERE GeneralID = 7.
			string sql = "UPDATE PE_Mood SET M" + position + "=M" + position + " + 1 WHERE GeneralID = " + generalId;
			return DBHelper.ExecuteSql(sql, ps);
		}

		public MoodInfo GetMoodByGeneralId(int generalId) {
			Parameters ps = new Parameters();
			ps.AddInParameter("@GeneralID", DbType.Int32, generalId);

			using (var rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_Mood WHERE GeneralID = @GeneralID", ps)) {
				// When the item has no row, an empty MoodInfo is returned rather than null.
				return rdr.Read() ? MoodFromRdr(rdr) : new MoodInfo();
			}
		}

		public IList<MoodInfo> GetMoodListByMoodId(int moodId) {
			Parameters ps = new Parameters();
			ps.AddInParameter("@MoodID", DbType.Int32, moodId);

			IList<MoodInfo> lst = new List<MoodInfo>();
			// Collects every vote row that belongs to one scheme; with no match the list is
			// returned empty.
			using (var rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_Mood WHERE MoodID = @MoodID", ps)) {
				while (rdr.Read()) {
					lst.Add(MoodFromRdr(rdr));
				}
			}
			return lst;
		}
		#endregion

		#region Private Method

		/// <summary>
		/// Both the add and update procedures receive this same full set: the two ids followed by
		/// the twenty counters in order, M0 to M19.
		/// </summary>
		static Parameters GetParameters(MoodInfo moodInfo) {
			Parameters ps = new Parameters();

			ps.AddInParameter("@MoodID", DbType.Int32, moodInfo.MoodId);
			ps.AddInParameter("@GeneralID", DbType.Int32, moodInfo.GeneralId);
			ps.AddInParameter("M0", DbType.Int32, moodInfo.M0);
			ps.AddInParameter("M1", DbType.Int32, moodInfo.M1);
			ps.AddInParameter("M2", DbType.Int32, moodInfo.M2);
			ps.AddInParameter("M3", DbType.Int32, moodInfo.M3);
			ps.AddInParameter("M4", DbType.Int32, moodInfo.M4);
			ps.AddInParameter("M5", DbType.Int32, moodInfo.M5);
			ps.AddInParameter("M6", DbType.Int32, moodInfo.M6);
			ps.AddInParameter("M7", DbType.Int32, moodInfo.M7);
			ps.AddInParameter("M8", DbType.Int32, moodInfo.M8);
			ps.AddInParameter("M9", DbType.Int32, moodInfo.M9);
			ps.AddInParameter("M10", DbType.Int32, moodInfo.M10);
			ps.AddInParameter("M11", DbType.Int32, moodInfo.M11);
			ps.AddInParameter("M12", DbType.Int32, moodInfo.M12);
			ps.AddInParameter("M13", DbType.Int32, moodInfo.M13);
			ps.AddInParameter("M14", DbType.Int32, moodInfo.M14);
			ps.AddInParameter("M15", DbType.Int32, moodInfo.M15);
			ps.AddInParameter("M16", DbType.Int32, moodInfo.M16);
			ps.AddInParameter("M17", DbType.Int32, moodInfo.M17);
			ps.AddInParameter("M18", DbType.Int32, moodInfo.M18);
			ps.AddInParameter("M19", DbType.Int32, moodInfo.M19);

			return ps;
		}

		/// <summary>
		/// Columns are read by name, so the SELECT * queries must return MoodID, GeneralID and M0
		/// through M19.
		/// </summary>
		static MoodInfo MoodFromRdr(INullableReader rdr) {
			var moodInfo = new MoodInfo();
			moodInfo.MoodId = rdr.GetInt32("MoodID");
			moodInfo.GeneralId = rdr.GetInt32("GeneralID");
			moodInfo.M0 = rdr.GetInt32("M0");
			moodInfo.M1 = rdr.GetInt32("M1");
			moodInfo.M2 = rdr.GetInt32("M2");
			moodInfo.M3 = rdr.GetInt32("M3");
			moodInfo.M4 = rdr.GetInt32("M4");
			moodInfo.M5 = rdr.GetInt32("M5");
			moodInfo.M6 = rdr.GetInt32("M6");
			moodInfo.M7 = rdr.GetInt32("M7");
			moodInfo.M8 = rdr.GetInt32("M8");
			moodInfo.M9 = rdr.GetInt32("M9");
			moodInfo.M10 = rdr.GetInt32("M10");
			moodInfo.M11 = rdr.GetInt32("M11");
			moodInfo.M12 = rdr.GetInt32("M12");
			moodInfo.M13 = rdr.GetInt32("M13");
			moodInfo.M14 = rdr.GetInt32("M14");
			moodInfo.M15 = rdr.GetInt32("M15");
			moodInfo.M16 = rdr.GetInt32("M16");
			moodInfo.M17 = rdr.GetInt32("M17");
			moodInfo.M18 = rdr.GetInt32("M18");
			moodInfo.M19 = rdr.GetInt32("M19");

			return moodInfo;
		}

		static int GetMaxMoodId() {
			return DBHelper.GetMaxId("PE_Mood", "ID");
		}

		#endregion

	}
}
