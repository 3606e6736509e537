using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Government;

namespace DradeZo.SiteFactory.IDal.Government
{
    /// <summary>
    /// 答复函数据访问接口
    /// </summary>
    public interface IReplyLetter
    {
        /// <summary>
        /// 添加承办信
        /// </summary>
        bool Add(ReplyLetterInfo replyLetterInfo);

        /// <summary>
        /// 更新承办信
        /// </summary>
        bool Update(ReplyLetterInfo replyLetterInfo);

        /// <summary>
        /// 删除承办信
        /// </summary>
        bool Delete(int id);

        /// <summary>
        /// 删除多个承办信，用","连接
        /// </summary>
        bool Delete(string idList);

        /// <summary>
        /// 根据编号获得承办信
        /// </summary>
        ReplyLetterInfo GetReplyLetterById(int id);

        /// <summary>
        /// 获取承办信列表
        /// </summary>
        IList<ReplyLetterInfo> GetList(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 根据过滤条件获取列表
        /// </summary>
        IList<ReplyLetterInfo> GetList(int proposalId, string departmentIdList, int resultType, string indexNumber, string responsiblePerson, int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 获取记录总数
        /// </summary>
        int GetTotalOfReplyLetter();
    }
}
