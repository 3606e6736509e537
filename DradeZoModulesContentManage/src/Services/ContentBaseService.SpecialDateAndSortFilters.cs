/*
 * Narrows, limits and orders a content query using a dictionary of named parameters. The special
 * and special-section filters collect matching records from the parameter, which may be an entity,
 * an int id, a bracketed id list or comma-separated identifiers. They turn those records'
 * identifiers into content ids through GetContentIdBySpecial or GetContentIdBySpecialSection, then
 * restrict the query to those ids. The filter methods return null when their key is absent, which
 * is distinct from a query that matches nothing. Count takes a page size, date range filters by
 * publish time, and sort picks the first available ordering from a fixed precedence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.MediatR;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Services;

public partial class ContentBaseService<T> : BaseService<T, GenericRepository<T, ContentManageDbContext>>
    where T : class, IContent, new()
{
    /// <summary>
    /// Returns null when there is no "special" key. When the key is present but no content id comes
    /// back, it returns an always-false predicate, so the result is empty rather than unfiltered.
    /// </summary>
    private IQueryable<T> AnalyzeSpecial(Dictionary<string, object> parameterDictionary, IQueryable<T> selector,
        List<int> siteIds)
    {
        if (parameterDictionary.ContainsKey("special"))
        {
            var tempSpecialList = new List<Special>();
            var specialSet = Repository.DbContext.Specials;
            var specialParameter = parameterDictionary["special"];
            if (specialParameter is Special)
            {
                var specialId = (specialParameter as Special).SpecialId;
                if (specialId > 0)
                {
                    var special = specialSet.FirstOrDefault(x => x.SpecialId == specialId);
                    if (special != null) tempSpecialList.Add(special);
                }
            }

            if (specialParameter is int)
            {
                int.TryParse(specialParameter.ToString(), out var specialId);
                if (specialId > 0)
                {
                    var special = specialSet.FirstOrDefault(x => x.SpecialId == specialId);
                    if (special != null) tempSpecialList.Add(special);
                }
            }

            if (specialParameter is string)
            {
                var sa = specialParameter.ToString();
                if (!string.IsNullOrEmpty(sa))
                {
                    // Bracketed form: for "[3, 7]", ids 3 and 7 are each looked up. Entries that
                    // fail to parse, or are not positive, are skipped because TryParse leaves them
                    // at 0.
                    if (sa.StartsWith("[") && sa.EndsWith("]"))
                    {
                        var idArray = sa.TrimStart('[').TrimEnd(']').Split(',');
                        foreach (var id in idArray)
                        {
                            var tempId = id.Trim();
                            int.TryParse(tempId, out var tempParameter);
                            if (tempParameter > 0)
                            {
                                var special =
                                    specialSet.FirstOrDefault(x => x.SpecialId == tempParameter);
                                if (special != null) tempSpecialList.Add(special);
                            }
                        }
                    }

                    // This runs for every non-empty string, bracketed or not, and treats each
                    // comma-separated piece as an identifier. A plain "5" is therefore matched
                    // only against Identifier, never against SpecialId. A record found by both
                    // routes can appear twice in the list.
                    var specialIdentifiers = sa.Split(',').Select(x => x.Trim());
                    if (specialIdentifiers.Any())
                    {
                        // The query is deferred; AddRange enumerates it against the database.
                        var specialList = specialSet.Where(x => specialIdentifiers.Contains(x.Identifier));
                        tempSpecialList.AddRange(specialList);
                    }
                }
            }

            if (tempSpecialList.Any())
            {
                // Identifiers, not numeric ids, are passed on to resolve content ids.
                var specialIds = tempSpecialList.Select(x => x.Identifier).ToList();
                var contentIdLst = GetContentIdBySpecial(siteIds, specialIds);
                if (contentIdLst != null && contentIdLst.Count > 0)
                    return selector.Where(x => contentIdLst.Contains(x.ContentId));
                // An empty or null id list yields no rows instead of dropping the filter.
                return selector.Where(PredicateBuilder.False<T>());
            }

            // The key is present but nothing resolved, so the result is empty.
            return selector.Where(PredicateBuilder.False<T>());
        }

        return null;
    }

    /// <summary>
    /// Same resolution rules as AnalyzeSpecial. Lookups go through specialSectionService.GetEntity
    /// and GetMany instead of the Specials set.
    /// </summary>
    private IQueryable<T> AnalyzeSpecialSection(Dictionary<string, object> parameterDictionary, IQueryable<T> selector,
        List<int> siteIds)
    {
        if (parameterDictionary.ContainsKey("specialsection"))
        {
            var tempSpecialSectionList = new List<SpecialSection>();
            var ss = specialSectionService;
            var specialSectionParameter = parameterDictionary["specialsection"];
            if (specialSectionParameter is SpecialSection)
            {
                var specialSectionId = (specialSectionParameter as SpecialSection).SpecialSectionId;
                if (specialSectionId > 0)
                {
                    var specialSection =
                        ss
                        .GetEntity(specialSectionId);
                    if (specialSection != null) tempSpecialSectionList.Add(specialSection);
                }
            }

            if (specialSectionParameter is int)
            {
                int.TryParse(specialSectionParameter.ToString(), out var specialSectionId);
                if (specialSectionId > 0)
                {
                    var specialSection =
                        ss
                        .GetEntity(specialSectionId);
                    if (specialSection != null) tempSpecialSectionList.Add(specialSection);
                }
            }

            if (specialSectionParameter is string)
            {
                var sa = specialSectionParameter.ToString();
                if (!string.IsNullOrEmpty(sa))
                {
                    if (sa.StartsWith("[") && sa.EndsWith("]"))
                    {
                        var idArray = sa.TrimStart('[').TrimEnd(']').Split(',');
                        foreach (var id in idArray)
                        {
                            var tempId = id.Trim();
                            int.TryParse(tempId, out var tempParameter);
                            if (tempParameter > 0)
                            {
                                var specialSection =
                                    ss
                                    .GetEntity(tempParameter);
                                if (specialSection != null) tempSpecialSectionList.Add(specialSection);
                            }
                        }
                    }

                    var specialSectionIdentifiers = sa.Split(',').Select(x => x.Trim());
                    if (specialSectionIdentifiers.Any())
                    {
                        // A plain "5" is matched only as an identifier here, just as in
                        // AnalyzeSpecial.
                        var specialList = ss.GetMany(x => specialSectionIdentifiers.Contains(x.Identifier));
                        tempSpecialSectionList.AddRange(specialList);
                    }
                }
            }

            if (tempSpecialSectionList.Any())
            {
                var specialIds = tempSpecialSectionList.Select(x => x.Identifier).ToList();
                var contentIdLst = GetContentIdBySpecialSection(siteIds, specialIds);
                if (contentIdLst != null && contentIdLst.Count > 0)
                    return selector.Where(x => contentIdLst.Contains(x.ContentId));
                return selector.Where(PredicateBuilder.False<T>());
            }

            return selector.Where(PredicateBuilder.False<T>());
        }

        return null;
    }


    /// <summary>
    /// A missing key, or a value that fails to parse, leaves count at 0. Zero then falls back to
    /// node.ContentPageSize, and stays 0 when node is null. Negative values are returned unchanged.
    /// </summary>
    private int AnalyzeCount(Dictionary<string, object> parameterDictionary, Node node)
    {
        var count = 0;
        if (parameterDictionary.ContainsKey("count"))
        {
            int.TryParse(parameterDictionary["count"].ToString(),
                out count);
        }

        if (count == 0)
            if (node != null)
                count = node.ContentPageSize;

        return count;
    }

    private IQueryable<T> AnalyzeCount(Dictionary<string, object> parameterDictionary, Node node, IQueryable<T> selector)
    {
        var count = AnalyzeCount(parameterDictionary, node);
        // With a count of 0, Take(0) returns no rows.
        return selector.Take(count);
    }

    /// <summary>
    /// Accepts strings such as "7d", "2w", "3m" or "1y": a positive number followed by a single
    /// unit letter.
    /// </summary>
    private IQueryable<T> AnalyzeDateRange(Dictionary<string, object> parameterDictionary, IQueryable<T> selector)
    {
        if (parameterDictionary.ContainsKey("daterange"))
        {
            var dateRange = parameterDictionary["daterange"];
            if (dateRange is string)
            {
                var range = dateRange.ToString();
                // An empty string means no date filter, signalled by null.
                if (string.IsNullOrEmpty(range)) return null;
                // The last character is the unit, lower-cased, and the rest is the number: "3W"
                // gives unit "w" and value 3. A bare "d" leaves an empty number, which parses to
                // 0, so the method returns null.
                var timeType = range.Substring(range.Length - 1, 1).ToLower();
                int.TryParse(range.Substring(0, range.Length - 1), out var timeValue);
                if (timeValue > 0)
                {
                    // The end is tomorrow at midnight, exclusive, so anything published today is
                    // included. For "7d", the start is today minus 6 days, which covers seven
                    // calendar days including today.
                    var endDay = DateTime.Today.AddDays(1);
                    switch (timeType)
                    {
                        case "d":
                            var startDay = endDay.AddDays(0 - timeValue);
                            return selector.Where(c => c.PublishTime < endDay && c.PublishTime >= startDay);
                        case "w":
                            // Weeks are counted as 7 days each. "2w" goes back 14 days from
                            // tomorrow.
                            var startDate = endDay.AddDays(0 - timeValue * 7);
                            return selector.Where(c => c.PublishTime < endDay && c.PublishTime >= startDate);
                        case "m":
                            // AddMonths keeps the day of month and clamps it to the shorter
                            // month's last day when needed.
                            var startMonth = endDay.AddMonths(0 - timeValue);
                            return selector.Where(c => c.PublishTime < endDay && c.PublishTime >= startMonth);
                        case "y":
                            var startYear = endDay.AddYears(0 - timeValue);
                            return selector.Where(c => c.PublishTime < endDay && c.PublishTime >= startYear);
                    }
                }
            }
        }

        // An unknown unit, a non-positive value or a non-string value all give null, meaning no
        // date filter.
        return null;
    }

    /// <summary>
    /// Precedence: a dynamic sort parameter is used first, then the node's sort, then newest
    /// publish time first. Each earlier step wins whenever it returns a non-null query.
    /// </summary>
    private IQueryable<T> AnalyzeSort(Dictionary<string, object> parameterDictionary, Node node, IQueryable<T> selector)
    {
        var query = AnalyzeSortByDynamicParameter(parameterDictionary, selector);
        if (query != null) return query;
        // Only the value "true", compared case-insensitively, enables publish-date priority. Any
        // other value, or a missing key, passes false.
        var priorityOrderByPublishDate = parameterDictionary.ContainsKey("priorityorderbypublishdate")
                                         && parameterDictionary["priorityorderbypublishdate"].ToString().ToLower() ==
                                         "true";
        var nodeQuery = AnalyzeSortByNode(selector, node, priorityOrderByPublishDate);
        if (nodeQuery != null) return nodeQuery;
        // This default ordering applies when neither the dynamic parameter nor the node gives a
        // sort.
        return selector.OrderByDescending(x => x.PublishTime);
    }
}
