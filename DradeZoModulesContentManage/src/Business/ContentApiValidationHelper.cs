/*
 * Static checks for content API parameters. Each returns either WebApiCheckResult.GetOkResult or a
 * false result whose WebApiStatusCode names the failing parameter. The object overloads convert
 * the value with Convert.ToString and int.TryParse, then call the typed overloads. Some checks
 * query SiteLogic or NodeLogic for existence, while others test only a range or a regular
 * expression. CheckOrder and CheckNodeIds accept empty input, but CheckGeneralIds and
 * CheckContentIdNodeIdsJson reject it.
 */
using DradeZo.Foundation.Power;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace DradeZo.Modules.ContentManage.Business
{
    public class ContentApiValidationHelper
    {
        /// <summary>
        /// Matches letters, digits, hyphens and commas, and also the empty string. "news,notice-1"
        /// matches; "news_1" does not.
        /// </summary>
        private const string IdentifierPattern = @"^[A-Za-z0-9\-,]*$";
        /// <summary>
        /// Matches comma-separated word fields, each optionally followed by desc or asc. "SortId
        /// desc, AddTime" matches.
        /// </summary>
        private const string OrderPattern = @"^(\w)+\s*(desc|asc)?(,\s*(\w)+\s*(desc|asc)?)*$";
        /// <summary>
        /// Matches comma-separated integers with optional spaces. " 1, 22 ,3" matches; "1,,2" does
        /// not.
        /// </summary>
        private const string GeneralIdsPattern = @"^\s*(\d)+\s*(,\s*(\d)+\s*)*$";
        /// <summary>
        /// Matches braces holding integer:integer pairs with no spaces. Each key has matching
        /// optional quotes, so {"22":"1",23:2} matches, while array values such as [1,2] do not.
        /// </summary>
        private const string ContentIdNodeIdsJsonPattern = @"^{([""']?)\d+\1:([""']?)\d+\2(,([""']?)\d+\4:[""']?\d+[""']?)*}$";
        /// <summary>
        /// Matches integers separated by pipes, with an optional pipe at each end. Both "|2|3|4|"
        /// and "2|3" match.
        /// </summary>
        private const string NodeIdsPattern = @"^\|?\s*\d+\s*(\|\s*\d+\s*)*\|?$";

        public static WebApiCheckResult CheckSiteId(object siteId)
        {
            int _siteId;
            // A null argument becomes an empty string and fails to parse. A value of 0 or less
            // gets the same format error as non-numeric text.
            if (int.TryParse(Convert.ToString(siteId), out _siteId))
            {
                if (_siteId > 0)
                {
                    return WebApiCheckResult.GetOkResult();
                }
                return new WebApiCheckResult(false, WebApiStatusCode.SiteIdIdFormatError);
            }
            else
            {
                return new WebApiCheckResult(false, WebApiStatusCode.SiteIdIdFormatError);
            }
        }

        public static WebApiCheckResult CheckSiteId(SiteLogic siteLogic, int siteId)
        {
            // Zero or negative values are reported as a format error. A positive id that no site
            // has is reported as not existing.
            if (siteId > 0)
            {
                if (siteLogic.Exists(s => s.SiteId == siteId))
                {
                    return WebApiCheckResult.GetOkResult();
                }
                else
                {
                    return new WebApiCheckResult(false, WebApiStatusCode.SiteIdValueNoExist);
                }
            }
            return new WebApiCheckResult(false, WebApiStatusCode.SiteIdIdFormatError);
        }

        public static WebApiCheckResult CheckIdentifier(NodeLogic nodeLogic, string nodeIdentifier, object siteId)
        {
            int _siteId;
            // A site id that is not an integer is reported as a site id error, not an identifier
            // error.
            if (int.TryParse(Convert.ToString(siteId), out _siteId))
            {
                return CheckIdentifier(nodeLogic, nodeIdentifier, _siteId);
            }
            else
            {
                return new WebApiCheckResult(false, WebApiStatusCode.SiteIdIdFormatError);
            }
        }

        public static WebApiCheckResult CheckIdentifier(NodeLogic nodeLogic, string nodeIdentifier, int siteId)
        {
            var flag = false;

            if (!string.IsNullOrEmpty(nodeIdentifier))
            {
                if (!Regex.IsMatch(nodeIdentifier, IdentifierPattern))
                {
                    return new WebApiCheckResult(false, WebApiStatusCode.IdentifierFormatError);
                }

                // With several identifiers the check passes if any one of them exists in the site.
                // For example, "a,b" passes when only node b exists.
                var identifiers = nodeIdentifier.Split(',');
                if (identifiers.Length > 1)
                {
                    flag = nodeLogic.Exists(n => identifiers.Contains(n.Identifier) && n.SiteId == siteId);
                }
                else
                {
                    var identifier = identifiers.FirstOrDefault();
                    flag = nodeLogic.Exists(n => identifier == n.Identifier && n.SiteId == siteId);
                }

                // When nothing matches in the requested site, the same lookup is repeated against
                // site 1. For example, siteId 5 with "news" passes if site 1 has a "news" node.
                if (!flag && siteId != 1)
                {
                    siteId = 1;
                    if (identifiers.Length > 1)
                    {
                        flag = nodeLogic.Exists(n => identifiers.Contains(n.Identifier) && n.SiteId == siteId);
                    }
                    else
                    {
                        var identifier = identifiers.FirstOrDefault();
                        flag = nodeLogic.Exists(n => identifier == n.Identifier && n.SiteId == siteId);
                    }
                }
            }
            else
            {
                // An empty identifier passes when the site has at least one node.
                flag = nodeLogic.Exists(n => n.SiteId == siteId);
            }

            if (flag)
            {
                return WebApiCheckResult.GetOkResult();
            }
            return new WebApiCheckResult(false, WebApiStatusCode.IdentifierValueNoExist);
        }

        public static WebApiCheckResult CheckNodeId(NodeLogic nodeLogic, int nodeId)
        {
            // Zero or negative values are reported as a format error. A positive id that no node
            // has is reported as not existing.
            if (nodeId > 0)
            {
                if (nodeLogic.Exists(s => s.NodeId == nodeId))
                {
                    return WebApiCheckResult.GetOkResult();
                }
                else
                {
                    return new WebApiCheckResult(false, WebApiStatusCode.NodeIdValueNoExist);
                }
            }
            return new WebApiCheckResult(false, WebApiStatusCode.NodeIdIdFormatError);
        }

        public static WebApiCheckResult CheckOrder(object order)
        {
            return CheckOrder(Convert.ToString(order));
        }

        /// <summary>
        /// Case is ignored, so "DESC" is accepted. A null or empty order passes, meaning no
        /// ordering was asked for.
        /// </summary>
        public static WebApiCheckResult CheckOrder(string order)
        {
            if (!string.IsNullOrEmpty(order))
            {
                if (Regex.IsMatch(order, OrderPattern, RegexOptions.IgnoreCase))
                {
                    return WebApiCheckResult.GetOkResult();
                }
                else
                {
                    return new WebApiCheckResult(false, WebApiStatusCode.OrderFormatError);
                }
            }
            return WebApiCheckResult.GetOkResult();
        }

        public static WebApiCheckResult CheckContentId(object contentId)
        {
            int _contentId;
            if (int.TryParse(Convert.ToString(contentId), out _contentId))
            {
                return CheckContentId(_contentId);
            }
            else
            {
                return new WebApiCheckResult(false, WebApiStatusCode.ContentIdFormatError);
            }
        }

        /// <summary>
        /// Only the range is checked here; the content's existence is not looked up. The count
        /// check below works the same way.
        /// </summary>
        public static WebApiCheckResult CheckContentId(int contentId)
        {
            if (contentId > 0)
            {
                return WebApiCheckResult.GetOkResult();
            }
            return new WebApiCheckResult(false, WebApiStatusCode.ContentIdFormatError);
        }

        public static WebApiCheckResult CheckCount(object count)
        {
            int _count;
            if (int.TryParse(Convert.ToString(count), out _count))
            {
                return CheckCount(_count);
            }
            else
            {
                return new WebApiCheckResult(false, WebApiStatusCode.CountError);
            }
        }

        public static WebApiCheckResult CheckCount(int count)
        {
            if (count > 0)
            {
                return WebApiCheckResult.GetOkResult();
            }
            return new WebApiCheckResult(false, WebApiStatusCode.CountError);
        }

        /// <summary>
        /// 验证逗号隔开的数字字符串
        /// </summary>
        /// <param name="generalIds">逗号隔开的数字字符串</param>
        /// <returns></returns>
        public static WebApiCheckResult CheckGeneralIds(string generalIds)
        {
            // An empty or null string fails with the same code as a malformed one.
            if (string.IsNullOrEmpty(generalIds))
            {
                return new WebApiCheckResult(false, WebApiStatusCode.MustContainValidateParameter);
            }
            else if (Regex.IsMatch(generalIds, GeneralIdsPattern))
            {
                return WebApiCheckResult.GetOkResult();
            }
            return new WebApiCheckResult(false, WebApiStatusCode.MustContainValidateParameter);
        }

        /// <summary>
        /// 验证 Json字符差 {22:[1,2],23:[1,2]} 
        /// </summary>
        /// <param name="contentIdNodeIdsJson">Json字符串</param>
        /// <returns></returns>
        public static WebApiCheckResult CheckContentIdNodeIdsJson(string contentIdNodeIdsJson)
        {
            if (string.IsNullOrEmpty(contentIdNodeIdsJson))
            {
                return new WebApiCheckResult(false, WebApiStatusCode.ContentIdNodeIdsJsonFormatError);
            }
            else if (Regex.IsMatch(contentIdNodeIdsJson, ContentIdNodeIdsJsonPattern))
            {
                return WebApiCheckResult.GetOkResult();
            }

            return new WebApiCheckResult(false, WebApiStatusCode.ContentIdNodeIdsJsonFormatError);

        }

        /// <summary>
        /// 验证 |2|3|4|
        /// </summary>
        /// <param name="nodeIds"></param>
        /// <returns></returns>
        public static WebApiCheckResult CheckNodeIds(string nodeIds)
        {
            // Empty or null node ids are valid, unlike the ids checked in CheckGeneralIds.
            if (string.IsNullOrEmpty(nodeIds))
            {
                return WebApiCheckResult.GetOkResult();
            }
            else if (Regex.IsMatch(nodeIds, NodeIdsPattern))
            {
                return WebApiCheckResult.GetOkResult();
            }
            return new WebApiCheckResult(false, WebApiStatusCode.NodeIdsFormatError);
        }
    }
}
