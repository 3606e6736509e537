/*
 * Substitutes @Request placeholders in a template with typed query-string values.
 * ParserRequestQueryString first rewrites, for each query key, every @Request_key, @RequestInt_key
 * and similar token anywhere in the template. It then rewrites any leftover tokens used as quoted
 * attribute values inside {PE.…/} labels as if their value were empty. GetRequestQueryString does
 * the typed conversion for both passes.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Specialized;

using DradeZo.Framework.Common;
using DradeZo.TemplateEngine.Model;

namespace DradeZo.TemplateEngine.Parser
{
    /// <summary>
    /// 静态页面解析@Request参数
    /// </summary>
    public class QueryStringParser
    {
        private readonly TemplateInfo m_TemplateInfo;

        /// <summary>
        /// 静态页面解析@Request参数
        /// </summary>
        /// <param name="templateInfo"></param>
        public QueryStringParser(TemplateInfo templateInfo)
        {
            m_TemplateInfo = templateInfo;
        }

        private static readonly Regex LabelRegex = new Regex(@"{PE\.([\s\S](?!{PE))*?\/}", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        private static readonly Regex RequestInLabelPrefixRegex = new Regex(@"(=\"")(@Request(Int|Bool|Date|Decimal)?_([^\""\s]{1,}))(\"")", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private const RegexOptions Options = RegexOptions.Compiled | RegexOptions.IgnoreCase;

        /// <summary>
        /// 解析参数
        /// </summary>
        public void ParserRequestQueryString()
        {
            NameValueCollection queryList = m_TemplateInfo.QueryList;

            for (int i = 0; i < queryList.Count; i++)
            {
                // The lookahead stops a key from matching the start of a longer name, so key "id"
                // leaves @Request_idx alone. The key is escaped, and a null key becomes empty.
                string regEx = "@Request(Int|Bool|Date|Decimal)?_({0})(?![0-9A-Za-z_])";
                regEx = string.Format(regEx, Regex.Escape(queryList.GetKey(i) ?? string.Empty));

                Regex regex = new Regex(regEx, RegexOptions.IgnoreCase);
                m_TemplateInfo.TemplateContent = regex.Replace(m_TemplateInfo.TemplateContent, RequestQueryStringRegexMatchEvaluator);
            }


            // Tokens whose key is not in the query list are still present at this point, and they
            // get the converter's result for an empty string.
            m_TemplateInfo.TemplateContent = LabelRegex.Replace(m_TemplateInfo.TemplateContent, LabelRegexMatchEvaluator);
        }

        private string RequestQueryStringRegexMatchEvaluator(Match match)
        {
            // Group 1 is the type and group 2 is the key; NameValueCollection.Get joins repeated
            // values with commas.
            return GetRequestQueryString(match.Groups[1].Value, m_TemplateInfo.QueryList.Get(match.Groups[2].Value)) + match.Groups[3].Value;
        }

        private static string LabelRegexMatchEvaluator(Match match)
        {
            return RequestInLabelPrefixRegex.Replace(match.Value, RequestInLabelPrefixRegexMatchEvaluator);
        }

        private static string RequestInLabelPrefixRegexMatchEvaluator(Match match)
        {
            return match.Groups[1].Value + GetRequestQueryString(match.Groups[3].Value, "") + match.Groups[5].Value;
        }

        /// <summary>
        /// The type is matched case-insensitively. A missing or unknown type returns the text
        /// passed through DataSecurity.FilterBadChar.
        /// </summary>
        private static string GetRequestQueryString(string dataType, string queryStringValue)
        {
            switch (dataType.ToLower())
            {
                case "int":
                    return DataConverter.CLng(queryStringValue).ToString();
                case "bool":
                    return (DataConverter.CBoolean(queryStringValue)).ToString();
                case "decimal":
                    return DataConverter.CDecimal(queryStringValue).ToString();
                case "date":
                    return DataConverter.CDateString(queryStringValue);
                default:
                    return DataSecurity.FilterBadChar(queryStringValue);
            }
        }
    }
}
