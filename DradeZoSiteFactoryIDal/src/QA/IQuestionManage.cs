using System.Collections.Generic;
using System.Data;
using DradeZo.SiteFactory.Model.QA;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.IDal.QA
{
    /// <summary>
    /// 问题数据访问接口
    /// </summary>
    public interface IQuestionManage
    {
        /// <summary>
        /// 取问题最大ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 添加问题
        /// </summary>
        bool Add(QuestionInfo questionInfo);

        /// <summary>
        /// 修改问题
        /// </summary>
        bool Update(QuestionInfo questionInfo);

        /// <summary>
        /// 更新点击数
        /// </summary>
        bool UpdateHits(int questionId);

        /// <summary>
        /// 更新回复数
        /// </summary>
        bool UpdateReplyCount(int questionId, int addNum);

        /// <summary>
        /// 删除问题
        /// </summary>
        bool Delete(int id);

        /// <summary>
        /// 删除问题 根据数组Id
        /// </summary>
        bool Delete(string arrayId);

        /// <summary>
        /// 根据分类Id,返回该分类及其子类的问题Id
        /// </summary>
        string GetQuestionId(string categoryId);

        /// <summary>
        /// 审核问题
        /// </summary>
        bool Review(int id, QAQusetionStatus status);

        /// <summary>
        /// 审核问题 根据数组Id
        /// </summary>
        bool Review(string arrayId, QAQusetionStatus status);

        /// <summary>
        /// 精华
        /// </summary>
        bool Elite(int id, bool isElite);

        /// <summary>
        /// 精华 根据Id数组
        /// </summary>
        bool Elite(string arrayId, bool isElite);

        /// <summary>
        /// 是否存在已经审核的记录
        /// </summary>
        bool ExistReslovedQuestion(string arrayId);

        /// <summary>
        /// 通过Id获得问题详情
        /// </summary>
        QuestionInfo GetQuestionById(int id);

        /// <summary>
        /// 通过Id和用户名获得问题详情
        /// </summary>
        QuestionInfo GetQuestionById(int id, string userName);

        /// <summary>
        /// 取问题基本列表
        /// </summary>
        IList<QuestionInfo> GetQuestionList(int startRowIndexId, int maxNumberRows, string keyword);

        /// <summary>
        /// 取问题列表
        /// </summary>
        IList<QuestionInfo> GetList(int startRowIndexId, int maxNumberRows, string keywords, int Status);

        /// <summary>
        /// 取问题列表
        /// </summary>
        IList<QuestionInfo> GetList(int startRowIndexId, int maxNumberRows, int Status, int categoryId, int parentId, int searchType, string searchKeyword, string beginDate, string endDate);

        /// <summary>
        /// 取问题基本列表
        /// </summary>
        IList<QuestionInfo> GetList(int startRowIndexId, int maxNumberRows, int Status, string username);

        /// <summary>
        /// 取问题的总数
        /// </summary>
        int GetTotalOfQuestion();

        /// <summary>
        /// 取问题的总数
        /// </summary>
        int GetTotalOfQuestion(int Status);

        /// <summary>
        /// 取问题的总数
        /// </summary>
        int GetTotalOfQuestion(int Status, string UserName);

        /// <summary>
        /// 取问题的总数
        /// </summary>
        int GetTotalOfQuestion(string KeyWords, int Status);

        /// <summary>
        /// 根据状态获得问题数据
        /// </summary>
        DataTable SelectDataByStatus(int Status);

        /// <summary>
        /// 扣除相应积分
        /// </summary>
        bool DeductionPoint(int Point, string UserName);

        /// <summary>
        /// 移动问题类
        /// </summary>
        bool MoveQuestion(string question, int categoryId);

        /// <summary>
        /// 获得用户发表的问题列表
        /// </summary>
        IList<QuestionInfo> GetQuestionListByUserName(string userName, int startRowIndexId, int maxNumberRows);
    }
}
