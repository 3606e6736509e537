/*
 * Runs question management on top of an IQuestionManage instance and ties each change to the user
 * point system. Add, Update, Delete and Elite call SetQuestionPoint, which reloads the question
 * from the store and picks a branch by an action string. Through SetQAPoint it then adds or
 * deducts points via Users and writes a PointLog entry. The order matters: Add scores after the
 * insert so the question can be read back, while Update, Delete and Elite score before the store
 * call so the branch sees the state from before the change. Deletes also cascade to replies
 * through ReplyManage.
 */
using System;
using System.Collections.Generic;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.IDal.QA;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.Model.QA;

using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.Bll.QA
{
    /// <summary>
    /// 问题管理
    /// </summary>
    public sealed class QuestionManage
    {
        /// <summary>
        /// Static and readonly: one instance from DataAccess.CreateQuestionManage serves every
        /// call.
        /// </summary>
        private static readonly IQuestionManage dal = DataAccess.CreateQuestionManage();
        private QuestionManage() { }

        /// <summary>
        /// 添加
        /// </summary>
        public static bool Add(QuestionInfo questionInfo)
        {
            // Points are handled only when the insert succeeds. SetQuestionPoint reads the
            // question back by questionInfo.QuestionID, so it relies on that id matching the
            // stored row.
            if (dal.Add(questionInfo))
            {
                #region  积分
                SetQuestionPoint(questionInfo.QuestionID, questionInfo.Status, "add");
                #endregion
                return true;
            }
            return false;
        }


        /// <summary>
        /// Passes a point of 0. Only the modify branch reads point, and it requires a non-zero
        /// value, so a modify through this overload moves no points.
        /// </summary>
        private static void SetQuestionPoint(int questionId, QAQusetionStatus status, string action)
        {
            SetQuestionPoint(questionId, status, action, 0);
        }

        private static void SetQuestionPoint(int questionId, QAQusetionStatus status, string action, int point)
        {
            QAConfig qaConfig = SiteConfig.QAConfig;

            // The question is loaded from the store before any branch runs. For delete, elite and
            // modify this happens ahead of the store change, so the checks see the old status and
            // elite flag rather than the caller's object.
            QuestionInfo qm = GetQuestionById(questionId);
            string remark = string.Empty;
            // Actions compare after ToLower, so case does not matter; an unknown action matches no
            // case and changes no points.
            switch (action.ToLower())
            {
                case "add":
                    #region add
                    // The question's Point value is deducted from the asker with type 1. For
                    // example, Point 20 removes 20 points and logs -20; a Point of 0 or less
                    // deducts nothing.
                    if (qm.Point > 0)
                    {
                        remark = StringHelper.GetGlobalString("QAResource", "BLL_QManage_SetQuestionPoint_add").Replace("{$Title}", qm.Title).Replace("{$Point}", qm.Point.ToString());
                        SetQAPoint(qm.UserName, 1, qm.Point, remark, "System", QAPointLog.SystemClag);
                    }
                    // The extra cost needs all three conditions: the question is anonymous, the
                    // site config allows anonymity, and the configured cost is positive. It stacks
                    // with the deduction above, so one add can write two log rows.
                    if (qm.IsAnonymity && qaConfig.IsAnonymity && qaConfig.AnonymityQuestionPoint > 0)
                    {
                        remark = StringHelper.GetGlobalString("QAResource", "BLL_QManage_SetQuestionPoint_add_IsAnonymity").Replace("{$Title}", qm.Title).Replace("{$AnonymityQuestionPoint}", qaConfig.AnonymityQuestionPoint.ToString());
                        SetQAPoint(qm.UserName, 1, qaConfig.AnonymityQuestionPoint, remark, "System", QAPointLog.SystemClag);
                    }
                    break;
                #endregion
                case "delete":
                    #region delete
                    // The penalty applies only when the stored status is not Normal and the
                    // configured amount is positive. The log names the current admin as inputer,
                    // so this path needs PEContext.Current.Admin to be set.
                    if (qm.Status != QAQusetionStatus.Normal && qaConfig.BeDeleteQuestionPoint > 0)
                    {
                        remark = StringHelper.GetGlobalString("QAResource", "BLL_QManage_SetQuestionPoint_delete").Replace("{$Title}", qm.Title).Replace("{$BeDeleteQuestionPoint}", qaConfig.BeDeleteQuestionPoint.ToString());
                        SetQAPoint(qm.UserName, 1, qaConfig.BeDeleteQuestionPoint, remark, PEContext.Current.Admin.AdminName, QAPointLog.AdminDeleteQuestionDecuceMark);
                    }
                    break;
                #endregion
                case "elite":
                    #region elite
                    // Recommendation rewards are paid only for resolved questions that are not
                    // elite yet, both to the asker and to the author of the best reply (type 0
                    // means add).
                    if (qm.Status == QAQusetionStatus.Reslove && !qm.IsElite)
                    {
                        // The two rewards are independent; setting either config value to 0 or
                        // less switches that one off.
                        if (qaConfig.RecommendQuestionPoint > 0)
                        {
                            remark = StringHelper.GetGlobalString("QAResource", "BLL_QManage_SetQuestionPoint_elite_Recommend").Replace("{$Title}", qm.Title).Replace("{$RecommendQuestionPoint}", qaConfig.RecommendQuestionPoint.ToString());
                            SetQAPoint(qm.UserName, 0, qaConfig.RecommendQuestionPoint, remark, PEContext.Current.Admin.AdminName, QAPointLog.AdminDeleteQuestionDecuceMark);
                        }

                        if (qaConfig.RecommendAnswerPoint > 0)
                        {
                            remark = StringHelper.GetGlobalString("QAResource", "BLL_QManage_SetQuestionPoint_elite_RecommendAnswer").Replace("{$Title}", qm.Title).Replace("{$RecommendAnswerPoint}", qaConfig.RecommendAnswerPoint.ToString());
                            // The best reply is looked up by question id, and its author, not the
                            // asker, receives the answer reward.
                            string userName = ReplyManage.GetBestReplyInfoByQuestionId(qm.QuestionID).UserName;
                            SetQAPoint(userName, 0, qaConfig.RecommendAnswerPoint, remark, PEContext.Current.Admin.AdminName, QAPointLog.AdminDeleteQuestionDecuceMark);
                        }
                    }
                    break;
                #endregion
                case "modify":
                    #region modify
                    // Extra points on an unresolved question are deducted from the asker with type
                    // 1; for example, addPoint 10 removes 10 points and logs -10. Resolved or
                    // other statuses are skipped, and so is a point of 0.
                    if (qm.Status == QAQusetionStatus.UnReslove && point != 0)
                    {
                        remark = StringHelper.GetGlobalString("QAResource", "BLL_QManage_SetQuestionPoint_modify").Replace("{$Title}", qm.Title).Replace("{$RecommendQuestionPoint}", qaConfig.RecommendQuestionPoint.ToString());
                        SetQAPoint(qm.UserName, 1, point, remark, "System", QAPointLog.SystemClag);
                    }
                    break;
                    #endregion
            }
        }

        /// <summary>
        /// type 0 credits the user and any other value debits. Either way one PointLog row is
        /// written with the signed amount, the current request IP, the current time and the given
        /// inputer and log type.
        /// </summary>
        private static void SetQAPoint(string userName, int type, int point, string remark, string inputer, QAPointLog logType)
        {
            if (type == 0)
            {
                // The name is passed through DataSecurity.FilterBadChar before it reaches Users,
                // while the log row keeps the name as given.
                Users.AddQAPoint(point, DataSecurity.FilterBadChar(userName));
            }
            else
            {
                Users.MinusQAPoint(point, DataSecurity.FilterBadChar(userName));
                // Users receives the positive amount, but the log stores debits as negatives, so a
                // deduction of 5 appears as -5.
                point = -point;
            }

            PointLogInfo log = new PointLogInfo();
            log.UserName = userName;
            log.Type = logType;
            log.Point = point;
            log.Remark = remark;
            log.Inputer = inputer;
            log.LogTime = DateTime.Now;
            log.IP = PEContext.Current.UserHostAddress;
            PointLog.Add(log);
        }

        /// <summary>
        /// 移动问题
        /// </summary>
        public static void MoveQuestion(string question, int categoryId)
        {
            // A null or empty id list is skipped; the method returns nothing either way.
            if (!string.IsNullOrEmpty(question))
                dal.MoveQuestion(question, categoryId);
        }

        /// <summary>
        /// 更新
        /// </summary>
        public static bool Update(QuestionInfo questionInfo)
        {
            #region  积分
            // Uses the 0-point overload, and the modify branch needs a non-zero point, so this
            // call moves no points before the store update.
            SetQuestionPoint(questionInfo.QuestionID, questionInfo.Status, "modify");
            #endregion
            return dal.Update(questionInfo);
        }

        /// <summary>
        /// 更新问题信息 同时对问题积分更新，当加的积分大于零时
        /// </summary>
        /// <param name="questionInfo"></param>
        /// <param name="addPoint"></param>
        /// <returns></returns>
        public static bool Update(QuestionInfo questionInfo, int addPoint)
        {
            // Scoring runs first, so the modify branch checks the status stored before this
            // update. The points move before, and independently of, the result of dal.Update.
            SetQuestionPoint(questionInfo.QuestionID, questionInfo.Status, "modify", addPoint);
            return dal.Update(questionInfo);
        }

        /// <summary>
        /// 更新问题查看数
        /// </summary>
        public static bool UpdateHits(int questionId)
        {
            return dal.UpdateHits(questionId);
        }

        /// <summary>
        /// 更新问题回复数
        /// </summary>
        public static bool UpdateReplyCount(int questionId, int addNum)
        {
            return dal.UpdateReplyCount(questionId, addNum);
        }


        /// <summary>
        /// 通过ID删除记录
        /// </summary>
        public static bool Delete(int id)
        {
            // The penalty is computed while the question row still exists, then its replies are
            // removed, then the question itself. Deleting first would leave SetQuestionPoint
            // reading a row that is gone.
            SetQuestionPoint(id, QAQusetionStatus.Reslove, "delete");
            // ReplyManage takes an id string, so the single id is converted with ToString.
            ReplyManage.DeleteByQuestionId(id.ToString());
            return dal.Delete(id);
        }

        /// <summary>
        /// 通过ID删除记录
        /// </summary>
        public static bool Delete(string arrayId)
        {
            if (DataValidator.IsValidId(arrayId))
            {
                // Empty pieces are dropped, so "3,,4" yields 3 and 4, and each id gets its own
                // penalty check before the batch delete.
                string[] strarrayId = arrayId.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                int i_qid;
                foreach (string s_qid in strarrayId)
                {
                    // Each piece becomes a number through DataConverter.CLng before the question
                    // is looked up.
                    i_qid = DataConverter.CLng(s_qid);
                    SetQuestionPoint(i_qid, QAQusetionStatus.Reslove, "delete");
                }
                // Replies and then questions are removed with one call each, both using the
                // original id string.
                ReplyManage.DeleteByQuestionId(arrayId);
                return dal.Delete(arrayId);
            }
            return false;
        }

        /// <summary>
        /// 通过CategoryId删除记录
        /// </summary>
        public static bool DeleteByCategoryId(string arrayId)
        {
            if (DataValidator.IsValidId(arrayId))
            {
                // The store returns the ids of the questions in these categories as one string. It
                // goes through the validated Delete(string), so penalties and reply removal apply
                // to every question found.
                string questionId = GetQuestionId(arrayId);
                return Delete(questionId);
            }
            return false;
        }

        /// <summary>
        /// 得到当前CategoryId下的问题Id
        /// </summary>
        public static string GetQuestionId(string categoryId)
        {
            return dal.GetQuestionId(categoryId);
        }

        /// <summary>
        /// 审核
        /// </summary>
        public static bool Review(int id, QAQusetionStatus status)
        {
            return dal.Review(id, status);
        }

        /// <summary>
        /// 审核
        /// </summary>
        public static bool Review(string arrayId, QAQusetionStatus status)
        {
            // Review does no point handling here, unlike Delete and Elite.
            return DataValidator.IsValidId(arrayId) && dal.Review(arrayId, status);
        }

        /// <summary>
        /// 精华
        /// </summary>
        public static bool Elite(int id, bool isElite)
        {
            // Rewards are paid only when the elite flag is being set.
            if (isElite)
                SetQuestionPoint(id, QAQusetionStatus.Reslove, "elite");
            // The flag is written after the rewards so the elite branch still sees IsElite as
            // false for a question being promoted; a question that is already elite gets no second
            // reward.
            return dal.Elite(id, isElite);
        }

        /// <summary>
        /// 精华
        /// </summary>
        public static bool Elite(string arrayId, bool isElite)
        {
            if (DataValidator.IsValidId(arrayId))
            {
                string[] strarrayId = arrayId.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                int i_qid;
                foreach (string s_qid in strarrayId)
                {
                    i_qid = DataConverter.CLng(s_qid);
                    // When the flag is being cleared, the loop only parses ids and moves no
                    // points.
                    if (isElite)
                        SetQuestionPoint(i_qid, QAQusetionStatus.Reslove, "elite");
                }
                return dal.Elite(arrayId, isElite);
            }
            return false;
        }

        #region 前台显示用

        /// <summary>
        /// 存在已解决的问题
        /// </summary>
        public static bool ExistReslovedQuestion(string arrayId)
        {
            return DataValidator.IsValidId(arrayId) && dal.ExistReslovedQuestion(arrayId);
        }

        #endregion

        /// <summary>
        /// 得到问题信息
        /// </summary>
        public static QuestionInfo GetQuestionById(int id)
        {
            return dal.GetQuestionById(id);
        }

        /// <summary>
        /// 得到问题信息
        /// </summary>
        public static QuestionInfo GetQuestionById(int id, string userName)
        {
            return dal.GetQuestionById(id, userName);
        }

        /// <summary>
        /// 问题列表
        /// </summary>
        public static IList<QuestionInfo> GetQuestionList(int startRowIndexId, int maxNumberRows, string keyword)
        {
            return dal.GetQuestionList(startRowIndexId, maxNumberRows, keyword);
        }

        /// <summary>
        /// 取出最新问题, 增加了UserName
        /// </summary>
        public static IList<QuestionInfo> GetList(int startRowIndexId, int maxNumberRows, int Status, string username)
        {
            return dal.GetList(startRowIndexId, maxNumberRows, Status, username);
        }

        /// <summary>
        /// 取出最新问题
        /// </summary>
        public static IList<QuestionInfo> GetList(int startRowIndexId, int maxNumberRows, int Status, int categoryId, int searchType, string searchKeyword, string beginDate, string endDate)
        {
            int parentID = 0;
            QuestionCategoryInfo info = QuestionCategory.GetCategoryById(categoryId);
            // A category whose ParentID equals its own CategoryID is passed on as parentID. For
            // any other category, or one not found (IsNull), parentID stays 0.
            if (!info.IsNull && (info.CategoryID == info.ParentID))
                parentID = categoryId;

            return dal.GetList(startRowIndexId, maxNumberRows, Status, categoryId, parentID, searchType, searchKeyword, beginDate, endDate);
        }

        /// <summary>
        /// 问题搜索列表
        /// </summary>
        public IList<QuestionInfo> GetList(int startRowIndexId, int maxNumberRows, string keywords, int Status)
        {
            return dal.GetList(startRowIndexId, maxNumberRows, keywords, Status);
        }

        /// <summary>
        /// 得到问题总记录，管理后台用
        /// </summary>
        public static int GetTotalOfQuestion()
        {
            return dal.GetTotalOfQuestion();
        }

        /// <summary>
        /// 得到指定状态的问题总记录，管理后台用
        /// </summary>
        public static int GetTotalOfQuestion(int Status)
        {
            return dal.GetTotalOfQuestion(Status);
        }

        /// <summary>
        ///返回问题管理列表记录数
        /// </summary>
        public static int GetTotalOfQuestion(int Status, int categoryId, int searchType, string searchKeyword, string beginDate, string endDate)
        {
            return dal.GetTotalOfQuestion(Status);
        }

        /// <summary>
        /// 得到指定状态的问题总记录，个人中心用
        /// </summary>
        public static int GetTotalOfQuestion(int Status, string UserName)
        {
            return dal.GetTotalOfQuestion(Status, UserName);
        }

        /// <summary>
        /// 问题搜索总数
        /// </summary>
        public static int GetTotalOfQuestion(string KeyWords, int Status)
        {
            return dal.GetTotalOfQuestion(KeyWords, Status);
        }

        /// <summary>
        /// 得到积分
        /// </summary>
        public static int GetMaxPoint(UserInfo userInfo)
        {
            // Caps the user's QA points at 100 and rounds down to a multiple of 10: 57 gives 50
            // and 250 gives 100. Because the C# remainder keeps the sign, -7 gives 0 and -17 gives
            // -10.
            int totalPoint = userInfo.QAPoint;
            if (totalPoint > 100)
            {
                totalPoint = 100;
            }

            int movePoint = totalPoint % 10;
            int suitPoint = totalPoint - movePoint;

            return suitPoint;
        }

        #region 会员中心用=================================

        /// <summary>
        /// 获取问题信息记录的信息列表。
        /// </summary>
        /// <returns>分页后的问题信息记录信息列表</returns>
        public static IList<QuestionInfo> GetQuestionListByUserName(int startRowIndexId, int maxNumberRows)
        {
            // The list is limited to the user in PEContext.Current, so the caller cannot name
            // another user.
            string userName = PEContext.Current.User.UserName;
            return dal.GetQuestionListByUserName(userName, startRowIndexId, maxNumberRows);
        }

        #endregion
    }

}
