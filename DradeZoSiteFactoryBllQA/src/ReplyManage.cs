/*
 * Applies the business rules for question-and-answer replies and for bulk point grants, on top of
 * data-access objects made once by the DataAccess factory. ReplyManage checks question state and
 * site QA settings before a reply is added, edited, reviewed, deleted or chosen as best. It keeps
 * the question's reply count and status in step with those changes. Points are settled through
 * ReplyPoint, which reloads the stored reply and compares its status with the new one, so
 * ReplyPoint is called before the write that changes or removes the reply. UserQAPoint grants
 * points by user ids, registration dates, groups or to everyone, and can write one bonus log entry
 * for each affected user.
 */
namespace DradeZo.SiteFactory.Bll.QA
{
    using System;
    using System.Collections.Generic;
    using DradeZo.Framework.Common;
    using DradeZo.Framework.Components;
    using DradeZo.SiteFactory.Bll.UserManage;
    using DradeZo.SiteFactory.DalFactory;
    using DradeZo.SiteFactory.Enumerations;
    using DradeZo.SiteFactory.IDal.QA;
    using DradeZo.SiteFactory.Model.QA;

    /// <summary>
    /// Holds no state of its own: every method goes through the shared dal field, and the private
    /// constructor leaves only the static members usable.
    /// </summary>
    public sealed class ReplyManage
    {
        private ReplyManage()
        {
        }

        /// <summary>
        /// Returns false in any of these cases: the user name is empty; IsAnswerSelf is off and the
        /// replier is the asker; IsAnswerOne is on and the user has already replied; the question
        /// is not Normal; or the insert fails. Only after a successful insert is the question
        /// marked as having a new reply, its ReplyCount raised by one and saved, and AnswerPoint
        /// granted.
        /// </summary>
        public static bool Add(ReplyInfo replyInfo)
        {
            if (!string.IsNullOrEmpty(replyInfo.UserName))
            {
                QuestionInfo questionById = QuestionManage.GetQuestionById(replyInfo.QuestionID);
                if (!(SiteConfig.QAConfig.IsAnswerSelf || (questionById.UserName != replyInfo.UserName)))
                {
                    return false;
                }
                // A true result means this user already has a reply on the question.
                if (SiteConfig.QAConfig.IsAnswerOne && GetReplyViewsByIDAndName(replyInfo.QuestionID, replyInfo.UserName))
                {
                    return false;
                }
                if ((questionById.Status == QAQusetionStatus.Normal) && dal.Add(replyInfo))
                {
                    questionById.HasNewReply = true;
                    questionById.ReplyCount++;
                    QuestionManage.Update(questionById);
                    // ReplyPoint reloads the reply by ReplyID and grants nothing if that lookup
                    // finds no record; for the add action it grants AnswerPoint only when the
                    // status passed here is 2.
                    ReplyPoint(replyInfo.ReplyID, replyInfo.Status, "add");
                    return true;
                }
            }
            return false;
        }

        public static bool GetReplyViewsByIDAndName(int id, string userName)
        {
            return dal.GetReplyViewsByIDAndName(id, userName);
        }

        /// <summary>
        /// ReplyPoint runs first because it compares the stored status with the new one, and once
        /// the new status is saved the two would be equal. For example, stored 1 and new 2 grants
        /// AnswerPoint, while stored 2 and new 1 grants nothing here.
        /// </summary>
        public static bool Update(ReplyInfo replyInfo)
        {
            ReplyPoint(replyInfo.ReplyID, replyInfo.Status, "modify");
            return dal.Update(replyInfo);
        }

        /// <summary>
        /// Lowers the question's reply count only if the reply exists. It then removes the reply's
        /// comments and deducts points before deleting the row, since ReplyPoint needs the row to
        /// still exist to find its owner and stored status.
        /// </summary>
        public static bool Delete(int id)
        {
            ReplyInfo replyById = GetReplyById(id);
            if (!replyById.IsNull)
            {
                QuestionManage.UpdateReplyCount(replyById.QuestionID, -1);
            }
            ReplyComment.DeleteByReplyId(id.ToString());
            ReplyPoint(id, 2, "delete");
            return dal.Delete(id);
        }

        /// <summary>
        /// Follows the same steps as the single delete, for a comma-separated id list. Empty
        /// entries between commas are dropped by the split, and the comments of all listed replies
        /// are removed in one call before the loop.
        /// </summary>
        public static bool Delete(string arrayId)
        {
            if (!DataValidator.IsValidId(arrayId))
            {
                return false;
            }
            ReplyComment.DeleteByReplyId(arrayId);
            foreach (string str in arrayId.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int id = DataConverter.CLng(str);
                ReplyInfo replyById = GetReplyById(id);
                if (!replyById.IsNull)
                {
                    QuestionManage.UpdateReplyCount(replyById.QuestionID, -1);
                }
                ReplyPoint(id, 2, "delete");
            }
            return dal.Delete(arrayId);
        }

        public static ReplyInfo GetBestReplyInfoByQuestionId(int questionId)
        {
            return dal.GetBestReplyInfoByQuestionId(questionId);
        }

        /// <summary>
        /// Turns a list of question ids into the ids of their replies, then deletes those replies
        /// with all the bookkeeping of Delete(string).
        /// </summary>
        public static bool DeleteByQuestionId(string arrayId)
        {
            if (DataValidator.IsValidId(arrayId))
            {
                string replyId = GetReplyId(arrayId);
                return Delete(replyId);
            }
            return false;
        }

        public static string GetReplyId(string questionId)
        {
            return dal.GetReplyId(questionId);
        }

        /// <summary>
        /// Points are settled before the status is written, so ReplyPoint still sees the old
        /// status.
        /// </summary>
        public static bool Review(int id, int status)
        {
            ReplyPoint(id, status, "auditing");
            return dal.Review(id, status);
        }

        /// <summary>
        /// Stops at the first reply marked best and returns false. Replies listed before it have
        /// already been reviewed by then, and those after it are left unchanged.
        /// </summary>
        public static bool Review(string arrayId, int status)
        {
            if (!DataValidator.IsValidId(arrayId))
            {
                return false;
            }
            foreach (string str in arrayId.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int replyId = DataConverter.CLng(str);
                ReplyInfo replyInfo = GetReplyById(replyId);
                if (!replyInfo.IsBest)
                {
                    // Points are settled through the "auditing" branch before the new status is
                    // saved.
                    Review(replyId, status);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Moves a user's QA points for one reply event and logs each move; an unknown action or a
        /// reply that cannot be found changes nothing. Deductions call MinusQAPoint with the
        /// positive amount but log it negated, so a deduction of 5 is logged as -5.
        /// </summary>
        private static void ReplyPoint(int replyId, int status, string action)
        {
            string remark = string.Empty;
            QAConfig qAConfig = SiteConfig.QAConfig;
            ReplyInfo replyInfo = GetReplyById(replyId);
            if (!replyInfo.IsNull)
            {
                string userName = replyInfo.UserName;
                int point = 0;
                switch (action)
                {
                    case "add":
                        {
                            point = qAConfig.AnswerPoint;
                            if ((point > 0) && (status == 2))
                            {
                                // The resource text has its {$point} placeholder filled with the
                                // amount, and every branch builds its remark this way.
                                remark = StringHelper.GetGlobalString("QAResource", "BLL_RManage_ReplyPoint_add").Replace("{$point}", point.ToString());
                                Users.AddQAPoint(point, userName);
                                AddPointLog(userName, point, remark);
                            }
                            return;
                        }
                    case "modify":
                        {
                            point = qAConfig.AnswerPoint;
                            // Only a rise in status grants points here; lowering a status under
                            // modify never deducts.
                            if ((point > 0) && (replyInfo.Status < status))
                            {
                                remark = StringHelper.GetGlobalString("QAResource", "BLL_RManage_ReplyPoint_modify").Replace("{$point}", point.ToString());
                                Users.AddQAPoint(point, userName);
                                AddPointLog(userName, point, remark);
                            }
                            return;
                        }
                    case "delete":
                        {
                            // Deletion charges BeDeleteAnswerPoint only when the stored status is
                            // 2, so removing a reply that was never approved costs nothing.
                            point = qAConfig.BeDeleteAnswerPoint;
                            if ((point > 0) && (replyInfo.Status == 2))
                            {
                                remark = StringHelper.GetGlobalString("QAResource", "BLL_RManage_ReplyPoint_delete").Replace("{$point}", point.ToString());
                                Users.MinusQAPoint(point, userName);
                                point = -point;
                                AddPointLog(userName, point, remark);
                            }
                            return;
                        }
                    case "best":
                        {
                            point = qAConfig.AcceptPoint;
                            // AcceptPoint is skipped for a reply already stored as best, so
                            // choosing it again does not pay it twice.
                            if ((point > 0) && (replyInfo.IsBest == false))
                            {
                                remark = StringHelper.GetGlobalString("QAResource", "BLL_RManage_ReplyPoint_best").Replace("{$point}", point.ToString());
                                Users.AddQAPoint(point, userName);
                                AddPointLog(userName, point, remark);
                            }
                            QuestionInfo questionById = QuestionManage.GetQuestionById(replyInfo.QuestionID);
                            // The question's own Point bounty is paid to the replier on top of
                            // AcceptPoint, unless the replier is the asker. This check does not
                            // look at IsBest.
                            if ((questionById.Point > 0) && (questionById.UserName != replyInfo.UserName))
                            {
                                remark = StringHelper.GetGlobalString("QAResource", "BLL_RManage_ReplyPoint_best_Point").Replace("{$Title}", questionById.Title).Replace("{$point}", questionById.Point.ToString());
                                Users.AddQAPoint(questionById.Point, userName);
                                AddPointLog(userName, questionById.Point, remark);
                            }
                            return;
                        }
                    case "auditing":
                        {
                            point = qAConfig.AnswerPoint;
                            // Any rise in status grants AnswerPoint, so 0 to 1 pays as well as 1
                            // to 2. A fall deducts only when it leaves status 2: 2 to 1 deducts,
                            // while 1 to 0 does nothing.
                            if (point > 0)
                            {
                                if (replyInfo.Status < status)
                                {
                                    remark = StringHelper.GetGlobalString("QAResource", "BLL_RManage_ReplyPoint_auditing").Replace("{$point}", point.ToString());
                                    Users.AddQAPoint(point, userName);
                                    AddPointLog(userName, point, remark);
                                }
                                else if ((status < replyInfo.Status) && (replyInfo.Status == 2))
                                {
                                    remark = StringHelper.GetGlobalString("QAResource", "BLL_RManage_ReplyPoint_auditing_point").Replace("{$point}", point.ToString());
                                    Users.MinusQAPoint(point, userName);
                                    point = -point;
                                    AddPointLog(userName, point, remark);
                                }
                            }
                            return;
                        }
                }
            }
        }

        /// <summary>
        /// Writes a Manager-type entry with System as the inputer, stamped with local time and the
        /// current request's host address.
        /// </summary>
        private static void AddPointLog(string userName, int point, string remark)
        {
            var log = new PointLogInfo
            {
                UserName = userName,
                Type = QAPointLog.Manager,
                Point = point,
                Remark = remark,
                Inputer = "System",
                LogTime = DateTime.Now,
                IP = PEContext.Current.UserHostAddress
            };
            PointLog.Add(log);
        }

        /// <summary>
        /// The question is fetched together with the current user's name, so a lookup that does not
        /// match comes back IsNull and nothing happens. Once the reply is stored as best, the
        /// question is set to Closed, and later calls to Add, EditReply and SetTheBestAnswer on it
        /// fail their Normal check.
        /// </summary>
        public static bool SetTheBestAnswer(int id, string replyComment)
        {
            ReplyInfo replyById = GetReplyById(id);
            QuestionInfo questionById = QuestionManage.GetQuestionById(replyById.QuestionID, PEContext.Current.User.UserName);
            if (!questionById.IsNull && (questionById.Status == QAQusetionStatus.Normal))
            {
                // Points are settled while the stored reply is not yet marked best.
                ReplyPoint(id, 2, "best");
                if (dal.SetTheBestAnswer(id, true, replyComment))
                {
                    questionById.Status = QAQusetionStatus.Closed;
                    QuestionManage.Update(questionById);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only the current user's own reply can be edited, and only while its question is Normal.
        /// Every edit sends the reply back to status 1.
        /// </summary>
        public static bool EditReply(int id, string replyComment)
        {
            ReplyInfo replyById = GetReplyById(id, PEContext.Current.User.UserName);
            if (!replyById.IsNull && (QuestionManage.GetQuestionById(replyById.QuestionID).Status == QAQusetionStatus.Normal))
            {
                replyById.Content = replyComment;
                replyById.UpdateTime = DateTime.Now;
                // An approved reply loses its AnswerPoint when it goes back to status 1.
                if (replyById.Status == 2)
                {
                    ReplyPoint(id, 1, "auditing");
                }
                replyById.Status = 1;
                // The modify step inside Update compares the stored status with 1, so it grants
                // nothing here. For a stored 2, the auditing step above has already made the
                // deduction.
                if (Update(replyById))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Short-circuits, so the data layer is queried only for a valid id list.
        /// </summary>
        public static bool ExistBestAnswerQuestion(string arrayId)
        {
            return (DataValidator.IsValidId(arrayId) && dal.ExistBestAnswerQuestion(arrayId));
        }

        public static ReplyInfo GetReplyById(int id)
        {
            return dal.GetReplyById(id);
        }

        public static ReplyInfo GetReplyById(int id, string userName)
        {
            return dal.GetReplyById(id, userName);
        }

        public static ReplyInfo GetBestReplyInfoByReplyId(int replyId)
        {
            return dal.GetBestReplyInfoByReplyId(replyId);
        }

        public static IList<ReplyInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            return dal.GetList(startRowIndexId, maxNumberRows);
        }

        public static IList<ReplyInfo> GetList(int startRowIndexId, int maxNumberRows, int status)
        {
            return dal.GetList(startRowIndexId, maxNumberRows, status);
        }

        public static IList<ReplyInfo> GetList(int startRowIndexId, int maxNumberRows, int questionId, int status)
        {
            return dal.GetList(startRowIndexId, maxNumberRows, questionId, status);
        }

        public static IList<ReplyInfo> GetList(int startRowIndexId, int maxNumberRows, int questionId, string categoryId, int status, int searchType, string searchKeyword, string beginDate, string endDate)
        {
            return dal.GetList(startRowIndexId, maxNumberRows, questionId, categoryId, status, searchType, searchKeyword, beginDate, endDate);
        }

        public static int GetTotalOfReply()
        {
            return dal.GetTotalOfReply();
        }

        public static int GetTotalOfReply(int status)
        {
            return dal.GetTotalOfReply(status);
        }

        public static int GetTotalOfReply(int questionId, int status)
        {
            return dal.GetTotalOfReply(questionId, status);
        }

        public static int GetTotalOfReply(int questionId, string categoryId, int status, int searchType, string searchKeyword, string beginDate, string endDate)
        {
            return dal.GetTotalOfReply(questionId, status, searchType, searchKeyword, beginDate, endDate);
        }

        /// <summary>
        /// Pages through the replies of the user on the current request.
        /// </summary>
        public static IList<ReplyInfo> GetReplyListByUserName(int startRowIndexId, int maxNumberRows)
        {
            string userName = PEContext.Current.User.UserName;
            return dal.GetReplyListByUserName(userName, startRowIndexId, maxNumberRows);
        }

        /// <summary>
        /// Created once, when the type is first used, and shared by every method.
        /// </summary>
        private static readonly IReplyManage dal = DataAccess.CreateReplyManage();

    }

    /// <summary>
    /// Grants points to many users at once on an administrator's behalf. Each Increase method
    /// returns the data layer's result, and when isRecord is set it loads the matching users and
    /// writes one Bonus log entry for each.
    /// </summary>
    public class UserQAPoint
    {
        /// <summary>
        /// Captures the administrator's name and host address at construction; they become the
        /// inputer and IP of every log entry this instance writes.
        /// </summary>
        public UserQAPoint()
        {
            m_FromUser = PEContext.Current.Admin.AdminName;
            m_FromUserIp = PEContext.Current.UserHostAddress;
        }

        /// <summary>
        /// toUser is a comma-separated user id list checked by IsValidId, and an invalid list
        /// returns false before any point is granted.
        /// </summary>
        public bool IncreaseForUsers(string toUser, int point, string remark, bool isRecord)
        {
            if (!DataValidator.IsValidId(toUser))
            {
                return false;
            }
            bool granted = userQAPoint.AddQAPointForUsers(toUser, point);
            // Log entries are written whenever isRecord is set, whether or not the grant reported
            // success.
            if (isRecord)
            {
                m_UserList = users.GetUsersByUserId(toUser);
                foreach (var info in m_UserList)
                {
                    AddQAPointLog(info.UserName, point, remark, m_FromUser, m_FromUserIp);
                }
            }
            return granted;
        }

        public bool IncreaseForRegDate(DateTime startDate, DateTime endDate, int point, string remark, bool isRecord)
        {
            bool granted = userQAPoint.AddQAPointForRegDate(startDate, endDate, point);
            if (isRecord)
            {
                // The date range is passed on in the dates' string form.
                m_UserList = users.GetUsersByRegTime(startDate.ToString(), endDate.ToString());
                foreach (var info in m_UserList)
                {
                    AddQAPointLog(info.UserName, point, remark, m_FromUser, m_FromUserIp);
                }
            }
            return granted;
        }

        /// <summary>
        /// groups is a group id list, and the members of those groups are the users logged.
        /// </summary>
        public bool IncreaseForGroup(string groups, int point, string remark, bool isRecord)
        {
            if (!DataValidator.IsValidId(groups))
            {
                return false;
            }
            bool granted = userQAPoint.AddQAPointForGroups(groups, point);
            if (isRecord)
            {
                m_UserList = users.GetUsersByGroupId(groups);
                foreach (var info in m_UserList)
                {
                    AddQAPointLog(info.UserName, point, remark, m_FromUser, m_FromUserIp);
                }
            }
            return granted;
        }

        /// <summary>
        /// Grants points to every user. With isRecord set, the full user list is loaded to write
        /// one entry per user, so logging work grows with the user count.
        /// </summary>
        public bool IncreaseForAll(int point, string remark, bool isRecord)
        {
            bool granted = userQAPoint.AddQAPointForAll(point);
            if (isRecord)
            {
                m_UserList = users.GetAllUsers(0, 0, -1, null, -1);
                foreach (var info in m_UserList)
                {
                    AddQAPointLog(info.UserName, point, remark, m_FromUser, m_FromUserIp);
                }
            }
            return granted;
        }

        private void AddQAPointLog(string userName, int point, string remark, string inputer, string address)
        {
            var log = new PointLogInfo
            {
                UserName = userName,
                Type = QAPointLog.Bonus,
                Point = point,
                Remark = remark,
                Inputer = inputer,
                LogTime = DateTime.Now,
                IP = address
            };
            PointLog.Add(log);
        }

        private static readonly IUserQAPoint userQAPoint = DataAccess.CreateUserQAPointCreate();
        private static readonly DradeZo.SiteFactory.IDal.UserManage.IUsers users = DataAccess.CreateUsers();
        private string m_FromUser;
        private string m_FromUserIp;
        /// <summary>
        /// Holds the users of the latest recorded grant and is overwritten by each call.
        /// </summary>
        private IList<DradeZo.SiteFactory.Model.UserManage.UserInfo> m_UserList;
    }
}
