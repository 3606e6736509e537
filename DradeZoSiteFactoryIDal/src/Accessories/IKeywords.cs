using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.IDal.Accessories
{
    /// <summary>
    /// 关键字数据访问接口
    /// </summary>
    public interface IKeywords
    {
        /// <summary>
        /// 添加关键字
        /// </summary>
        bool Add(KeywordInfo keywordInfo);

        /// <summary>
        /// 关键字是否已有
        /// </summary>
        bool Exists(string keywordText);

        /// <summary>
        /// 关键字的引用次数加上 times
        /// </summary>
        bool UpdateQuoteTimes(string keywordText, int times);

        /// <summary>
        /// 按关键字取得，没有时 IsNull 为 true
        /// </summary>
        KeywordInfo GetKeywordByKeywordName(string keywordText);

        /// <summary>
        /// 记下关键字与信息的关系
        /// </summary>
        bool AddToKeyworRelationShip(int keywordId, int generalId);

        /// <summary>
        /// 分页取得关键字：searchType 为 2 时只取含 keyword 的；listType 为 2 时按引用次数倒序，否则按ID倒序
        /// </summary>
        IList<KeywordInfo> GetList(int startRowIndexId, int maxNumberRows, int searchType, string keyword, int listType);

        /// <summary>
        /// 上一次 GetList 的关键字总数
        /// </summary>
        int GetTotalOfKeyword();

        /// <summary>
        /// 最常用的 topNum 个关键字
        /// </summary>
        IList<string> GetTopKeywords(int topNum);
    }
}
