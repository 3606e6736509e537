/*
 * Records and reads keywords, mostly by passing each call straight to one shared data-access
 * object. GetStrArrayKeywords joins the most used keywords into one string. AddKeywordsToTable
 * records every keyword of one piece of content in this order: Exists, then UpdateQuoteTimes or
 * Add, then GetKeywordByKeywordName to get the ID, then AddToKeyworRelationShip. Apart from that
 * data-access instance the class keeps no state, and it cannot be instantiated.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Accessories;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.Bll.Accessories
{
    /// <summary>
    /// 关键字
    /// </summary>
    public sealed class Keywords
    {
        private Keywords() { }

        /// <summary>
        /// Created once, when the class is first used, and shared by every call.
        /// DataAccess.CreateKeywords decides which implementation is used.
        /// </summary>
        private static readonly IKeywords dal = DataAccess.CreateKeywords();

        /// <summary>
        /// 添加关键字
        /// </summary>
        public static bool Add(KeywordInfo keywordInfo)
        {
            return dal.Add(keywordInfo);
        }

        /// <summary>
        /// 关键字是否已有
        /// </summary>
        public static bool Exists(string keywordText)
        {
            return dal.Exists(keywordText);
        }

        /// <summary>
        /// 关键字的引用次数加上 times
        /// </summary>
        public static bool UpdateQuoteTimes(string keywordText, int times)
        {
            return dal.UpdateQuoteTimes(keywordText, times);
        }

        /// <summary>
        /// 按关键字取得，没有时 IsNull 为 true
        /// </summary>
        public static KeywordInfo GetKeywordByKeywordName(string keywordText)
        {
            return dal.GetKeywordByKeywordName(keywordText);
        }

        /// <summary>
        /// 记下关键字与信息（GeneralID）的关系
        /// </summary>
        public static bool AddToKeyworRelationShip(int keywordId, int generalId)
        {
            return dal.AddToKeyworRelationShip(keywordId, generalId);
        }

        /// <summary>
        /// 分页取得关键字：searchType 为 2 时只取含 keyword 的；listType 为 2 时按引用次数倒序，否则按ID倒序
        /// </summary>
        public static IList<KeywordInfo> GetList(int startRowIndexId, int maxNumberRows, int searchType, string keyword, int listType)
        {
            return dal.GetList(startRowIndexId, maxNumberRows, searchType, keyword, listType);
        }

        /// <summary>
        /// 上一次 GetList 的关键字总数（分页时在 GetList 之后调用，条件参数与它相同）
        /// </summary>
        public static int GetTotalOfKeyword(int searchType, string keyword, int listType)
        {
            return dal.GetTotalOfKeyword();
        }

        /// <summary>
        /// 最常用的 topNum 个关键字，以 | 分隔
        /// </summary>
        public static string GetStrArrayKeywords(int topNum)
        {
            // The top keywords are copied into a list so they can become the string array that
            // string.Join needs. Keywords a, b and c give "a|b|c", and no keywords give an empty
            // string.
            return string.Join("|", new List<string>(dal.GetTopKeywords(topNum)).ToArray());
        }

        /// <summary>
        /// 把信息的关键字（以 | 分隔）记入关键字表：已有的引用次数加一，没有的作为商品关键字添加，
        /// 并记下它与信息的关系；信息的 GeneralID 取自字段表（FieldName、FieldValue 两列）中的 GeneralID 行。
        /// </summary>
        public static void AddKeywordsToTable(DataTable contentData, string keywords)
        {
            // Null or empty keyword text means there is nothing to record, so the content table is
            // not read at all.
            if (string.IsNullOrEmpty(keywords))
            {
                return;
            }
            // Stays 0 when no row has the FieldName GeneralID, and then the relation step below is
            // skipped. The loop never stops early, so if several rows match, the value from the
            // last one is kept.
            int generalId = 0;
            foreach (DataRow row in contentData.Rows)
            {
                // Field names are compared without regard to case, so "generalid" or "GENERALID"
                // also match.
                if (string.Equals(row["FieldName"].ToString(), "GeneralID", StringComparison.OrdinalIgnoreCase))
                {
                    generalId = DataConverter.CLng(row["FieldValue"]);
                }
            }
            // Empty pieces are dropped, so "a||b|" yields only a and b. Pieces are not trimmed, so
            // " a" and "a" are different keywords. A keyword listed twice goes through this loop
            // twice.
            foreach (string keyword in keywords.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (dal.Exists(keyword))
                {
                    dal.UpdateQuoteTimes(keyword, 1);
                }
                else
                {
                    // A new keyword starts with a quote count of 1, type 1 and the current local
                    // time as its last use.
                    KeywordInfo keywordInfo = new KeywordInfo();
                    keywordInfo.KeywordText = keyword;
                    keywordInfo.KeywordType = 1;
                    keywordInfo.LastUseTime = DateTime.Now;
                    keywordInfo.QuoteTimes = 1;
                    dal.Add(keywordInfo);
                }
                if (generalId > 0)
                {
                    // The keyword is read back by its text to get its ID, so the same call serves
                    // both branches above.
                    dal.AddToKeyworRelationShip(dal.GetKeywordByKeywordName(keyword).KeywordId, generalId);
                }
            }
        }
    }
}
