/*
 * Migrates user accounts from the old PE_User table, joined with PE_UserGroup for each user's
 * GroupType, into PE_Users. The constructor sets up paged reading of that join ordered by UserID.
 * Upgrade logs, deletes every existing PE_Users row and then lets the base class read source rows
 * and call InsertRecord for each. InsertRecord writes one INSERT as literal SQL text: it copies
 * most columns, zeroes or blanks the ones the old schema lacks, derives Status from the lock flag
 * and group type, and derives EndTime from the validity period.
 */
using System;
using System.Text;
using System.Data.Common;
using DradeZo.Framework.Components.Enumerations;

namespace SiteFactory.UpgradeDatabase
{
    /// <summary>
    /// 用户信息表。
    /// </summary>
    public class UsersTable : AbstractTable
    {
        public UsersTable()
        {
            // The left join keeps users whose GroupID matches no group. Their GroupType is NULL,
            // which GetUserStatus reads as 0.
            PageingTableName = "PE_User Left join PE_UserGroup ON PE_UserGroup.GroupID=PE_User.GroupID";
            Filter = "";
            SortColumn = "PE_User.UserID";
            Sorts = "ASC";
            StrColumn = "*";
        }

        public override string NewTableName
        {
            get { return "PE_Users"; }
        }

        public override bool IsPageingSelect
        {
            get { return true; }
        }

        protected override string CountCommandText
        {
            // Counts PE_User alone, while the left join in the select yields one row for each
            // matching group. The two agree only while each GroupID names at most one group.
            get { return "select count(*) from PE_User"; }
        }

        protected override string SelectCommandText
        {
            get { return "select PE_User.*,PE_UserGroup.GroupType from PE_User Left join PE_UserGroup on PE_UserGroup.GroupID=PE_User.GroupID order by UserID asc"; }
        }

        /// <summary>
        /// 升级表（老表到新表）
        /// </summary>
        /// <returns></returns>
        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级用户信息....\r\n");

            // The target is emptied first, so rows from an earlier run don't remain next to the
            // new ones.
            ClearTable();

            return base.Upgrade();
        }

        protected void ClearTable()
        {
            ConnTarget.Open();
            DbCommand cmd = ConnTarget.CreateCommand();
            cmd.CommandText = "delete from " + NewTableName;
            cmd.ExecuteNonQuery();
            ConnTarget.Close();

        }

        protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
        {
            StringBuilder sb = new StringBuilder();
            int userID = GetRdrSourceValue(rdrSource, "UserID");
            int groupID = 0;
            // GroupID is read through its text, and a value that doesn't parse as an integer
            // leaves groupID at 0.
            int.TryParse(rdrSource.GetValue("GroupID").ToString(),out groupID);
            sb.Append("INSERT INTO PE_Users");
            // The column list and the values appended below must keep the same order and count. A
            // new column needs its value added at the matching position.
            sb.Append(" (UserID, GroupID, CompanyID, ClientID, UserType, UserName, UserPassword, LastPassword, Question, ");
            sb.Append(" Answer, Email, Sex, RegTime, JoinTime, LoginTimes, LastLoginTime, LastPresentTime, LastLoginIP, ");
            sb.Append(" LastPasswordChangedTime, LastLockoutTime, FailedPasswordAttemptCount, FirstFailedPasswordAttempTime, ");
            sb.Append(" FailedPasswordAnswerAttempCount, FirstFailedPasswordAnswerAttempTime, Status, CheckNum, EnableResetPassword, ");
            sb.Append(" UserFace, FaceWidth, FaceHeight, Sign, PrivacySetting, Balance, UserPoint, UserExp, ConsumeMoney, ConsumePoint, ");
            sb.Append(" ConsumeExp, PostItems, PassedItems, RejectItems, DelItems, EndTime, IsInheritGroupRole,UserFriendGroup) ");
            sb.Append("VALUES ");
            sb.Append("(");
            sb.Append(userID);
            sb.Append(",");
            sb.Append(groupID);
            sb.Append(",");
            sb.Append(GetRdrSourceValue(rdrSource, "CompanyID"));
            sb.Append(",");
            sb.Append(GetRdrSourceValue(rdrSource, "ClientID"));
            sb.Append(",");
            sb.Append(GetRdrSourceValue(rdrSource, "UserType"));
            sb.Append(",");
            // Results of GetInsertString and GetInsertDateTime are appended between commas with no
            // added quotes, so they must supply complete SQL value text.
            sb.Append(rdrSource.GetInsertString("UserName")); //UserName
            sb.Append(",");
            sb.Append(rdrSource.GetInsertString("UserPassword")); //UserPassword
            sb.Append(",");
            sb.Append(rdrSource.GetInsertString("LastPassword"));//LastPassword,
            sb.Append(",");
            sb.Append(rdrSource.GetInsertString("Question")); //Question, 
            sb.Append(",");
            sb.Append(rdrSource.GetInsertString("Answer")); //Answer
            sb.Append(",");
            sb.Append(rdrSource.GetInsertString("Email")); //Email
            sb.Append(",");
            sb.Append(0); //Sex
            sb.Append(",");
            sb.Append(rdrSource.GetInsertDateTime("RegTime")); //RegTime
            sb.Append(",");
            sb.Append(rdrSource.GetInsertDateTime("JoinTime")); //JoinTime
            sb.Append(",");
            sb.Append(GetRdrSourceValue(rdrSource, "LoginTimes")); //LoginTimes
            sb.Append(",");
            sb.Append(rdrSource.GetInsertDateTime("LastLoginTime")); //LastLoginTime
            sb.Append(",");
            sb.Append(rdrSource.GetInsertDateTime("LastPresentTime")); //LastPresentTime
            sb.Append(",");
            sb.Append(rdrSource.GetInsertString("LastLoginIP")); //LastLoginIP
            sb.Append(",");
            // The two password and lockout times and the two first-failed-attempt times get an
            // empty string literal, and the failure counters get 0.
            sb.Append("''"); //LastPasswordChangedTime,LastLockoutTime,
            sb.Append(",");
            sb.Append("''");
            sb.Append(",");
            sb.Append("0"); //FailedPasswordAttemptCount,
            sb.Append(",");
            sb.Append("''"); //FirstFailedPasswordAttempTime,
            sb.Append(",");
            sb.Append("0"); //FailedPasswordAnswerAttempCount,
            sb.Append(",");
            sb.Append("''"); //FirstFailedPasswordAnswerAttempTime,
            sb.Append(",");
            // Status is the flag set from GetUserStatus, cast to its integer value.
            sb.Append((int)GetUserStatus(rdrSource)); //Status, 
            sb.Append(",");
            sb.Append(GetRdrSourceValue(rdrSource, "CheckNum")); //CheckNum, 
            sb.Append(",");
            sb.Append("1"); //EnableResetPassword
            sb.Append(",");
            sb.Append(rdrSource.GetInsertString("UserFace")); //UserFace, 
            sb.Append(",");
            sb.Append(GetRdrSourceValue(rdrSource, "FaceWidth")); //FaceWidth, 
            sb.Append(",");
            sb.Append(GetRdrSourceValue(rdrSource, "FaceHeight")); //FaceHeight, 
            sb.Append(",");
            sb.Append(rdrSource.GetInsertString("Sign")); //Sign， 
            sb.Append(",");
            // The old Privacy value fills the PrivacySetting column.
            sb.Append(GetRdrSourceValue(rdrSource, "Privacy")); //Privacy
            sb.Append(",");
            sb.Append(rdrSource.GetDecimal("Balance"));
            sb.Append(",");
            sb.Append(GetRdrSourceValue(rdrSource, "UserPoint"));    //UserPoint,
            sb.Append(",");
            sb.Append(GetRdrSourceValue(rdrSource, "UserExp")); //UserExp, 
            sb.Append(",");
            // This literal fills ConsumeMoney. ConsumePoint is the next value, taken from the
            // source, and ConsumeExp is 0.
            sb.Append("0"); //ConsumeMoney,ConsumePoint,
            sb.Append(",");
            sb.Append(GetRdrSourceValue(rdrSource, "ConsumePoint"));
            sb.Append(",");
            sb.Append("0"); //ConsumeExp, 
            sb.Append(",");
            sb.Append(GetRdrSourceValue(rdrSource, "PostItems")); //PostItems, 
            sb.Append(",");
            sb.Append(GetRdrSourceValue(rdrSource, "PassedItems")); //PassedItems,
            sb.Append(",");
            sb.Append("0"); // RejectItems,
            sb.Append(",");
            sb.Append(GetRdrSourceValue(rdrSource, "DelItems")); //DelItems,
            sb.Append(",");
            // EndTime is BeginTime moved forward by ValidNum units of ValidUnit, quoted as text. A
            // NULL ValidNum or ValidUnit counts as 0, so a row with neither set gets BeginTime
            // plus 0 hours.
            sb.Append("'" + ChkValidDays(GetRdrSourceValue(rdrSource, "ValidNum"), GetRdrSourceValue(rdrSource, "ValidUnit"), rdrSource.GetDateTime("BeginTime")).ToString() + "'");//EndTime -- ValidNum, ValidUnit, BeginTime, 
            sb.Append(",");
            sb.Append("1"); //IsInheritGroupRole,
            sb.Append(",");
            sb.Append(rdrSource.GetInsertString("UserFriendGroup"));//UserFriendGroup
            sb.Append(")");
            cmdTarget.CommandText = sb.ToString();
            cmdTarget.ExecuteNonQuery();

        }

        /// <summary>
        /// Adds ValidNum hours, days, months or years to iBeginTime for units 0 to 3. For example,
        /// unit 0 with ValidNum 36 gives a time 36 hours after the start. Any other unit returns
        /// the current time instead, and a negative ValidNum moves the time backwards.
        /// </summary>
        private DateTime ChkValidDays(int ValidNum, int iValidUnit, DateTime iBeginTime)
        {
            DateTime retVal = DateTime.Now;
            //0:时,1:天，2：月，3：年
            switch (iValidUnit)
            {
                case 0:
                    iBeginTime = iBeginTime.AddHours(ValidNum);
                    retVal = iBeginTime;
                    break;
                case 1:
                    iBeginTime = iBeginTime.AddDays(ValidNum);
                    retVal = iBeginTime;
                    break;
                case 2:
                    iBeginTime = iBeginTime.AddMonths(ValidNum);
                    retVal = iBeginTime;
                    break;
                case 3:
                    iBeginTime = iBeginTime.AddYears(ValidNum);
                    retVal = iBeginTime;
                    break;
            }
            return retVal;
        }

        private int GetRdrSourceValue(NullableDataReader rdr, string fieldName)
        {
            // Returns 0 for a NULL field and otherwise converts it with Convert.ToInt32, so each
            // value read through here is 0 when missing.
            if (rdr.IsDBNull(fieldName))
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(rdr[fieldName]);
            }

        }
        /// <summary>
        /// Builds the status with bitwise OR: a true IsLocked adds Locked, GroupType 0 adds
        /// WaitValidateByEmail, and GroupType 1 adds WaitValidateByAdmin. A locked user in group
        /// type 1 gets Locked | WaitValidateByAdmin, while an unlocked user of any other group type
        /// stays None. A user with no group reads as GroupType 0 and so waits for email validation.
        /// </summary>
        private UserStatus GetUserStatus(NullableDataReader rdrSource)
        {
            UserStatus uss = UserStatus.None;
            int groupType = GetRdrSourceValue(rdrSource, "GroupType");
            // A NULL IsLocked counts as unlocked. The null check runs first, so Convert.ToBoolean
            // never receives DBNull.
            bool islocked = (!rdrSource.IsDBNull("IsLocked")) && Convert.ToBoolean(rdrSource["IsLocked"]);
            if (islocked)
            {
                uss |= UserStatus.Locked;
            }
            if (groupType == 0)
            {
                uss |= UserStatus.WaitValidateByEmail;
            }

            if (groupType == 1)
            {
                uss |= UserStatus.WaitValidateByAdmin;
            }
            return uss;
        }
    }

}
