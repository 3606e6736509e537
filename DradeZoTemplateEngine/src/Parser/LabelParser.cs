using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using System.Xml;

using DradeZo.Framework.Common;
using DradeZo.TemplateEngine.Factory;
using DradeZo.TemplateEngine.Model;

namespace DradeZo.TemplateEngine.Parser
{
    /// <summary>
    /// 模板中标签的解析：自定义标签 {PE.Label id="标签名" …/} 换成 CustomLabelParser 解析的结果（结果中的标签
    /// 再解析）；数据源标签 {PE.DataSource id="d" datasource="标签名" …/} 按标签库中的标签取数据（不套用模板），
    /// 字段标签 {PE.Field id="d" fieldname="字段名" /} 换成第一条记录的字段值，带 mode 和 pagesize 属性时按内容
    /// 分页（ContentPaginationParser）取当前页。分页的标签以标签 id、数据源以数据源 id（小写）登记到分页列表。
    /// </summary>
    public class LabelParser
    {
        private const RegexOptions Options = RegexOptions.Compiled | RegexOptions.IgnoreCase;
        private static readonly Regex CustomLabelRegex = new Regex(@"{PE\.Label([\s\S](?!{PE))*?\/}", Options);
        private static readonly Regex DataSourceRegex = new Regex(@"{PE\.DataSource([\s\S](?!{PE))*?\/}", Options);
        private static readonly Regex FieldRegex = new Regex(@"{PE\.Field([\s\S](?!{PE))*?\/}", Options);

        private readonly TemplateInfo m_TemplateInfo;
        private readonly IDictionary<string, PaginationInfo> m_PageList;
        private readonly IEngineTemplateDataAccess m_DataAccess;
        private readonly Dictionary<string, XmlNode> m_Rows = new Dictionary<string, XmlNode>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// 模板中标签的解析
        /// </summary>
        /// <param name="templateInfo">模板</param>
        /// <param name="pageList">分页列表，键为小写的数据源 id</param>
        /// <param name="dataAccess">取数据的数据访问对象</param>
        public LabelParser(TemplateInfo templateInfo, IDictionary<string, PaginationInfo> pageList, IEngineTemplateDataAccess dataAccess)
        {
            m_TemplateInfo = templateInfo;
            m_PageList = pageList;
            m_DataAccess = dataAccess;
        }

        /// <summary>
        /// 解析模板中的自定义标签
        /// </summary>
        /// <param name="isAjax">是否为 Ajax 请求中的解析</param>
        public void ParseCustomLabel(bool isAjax)
        {
            m_TemplateInfo.TemplateContent = ParseCustomLabel(m_TemplateInfo.TemplateContent, isAjax);
        }

        /// <summary>
        /// 解析模板中的数据源标签和字段标签
        /// </summary>
        public void ParseDataSource()
        {
            m_TemplateInfo.TemplateContent = DataSourceRegex.Replace(m_TemplateInfo.TemplateContent, ParseDataSource);
            m_TemplateInfo.TemplateContent = FieldRegex.Replace(m_TemplateInfo.TemplateContent, ParseField);
        }

        private string ParseCustomLabel(string content, bool isAjax)
        {
            return CustomLabelRegex.Replace(content, match =>
            {
                var labelInfo = NewLabelInfo();
                new CustomLabelParser(labelInfo, isAjax, match.Value) { DataAccess = m_DataAccess }.Parse();
                if (labelInfo.Error != 0)
                {
                    return labelInfo.LabelContent.ToString();
                }
                if (labelInfo.PageSize > 0)
                {
                    AddPage(labelInfo.OriginalData["id"], labelInfo.TotalPub, labelInfo.PageSize);
                }
                return ParseCustomLabel(labelInfo.LabelContent.ToString(), false);
            });
        }

        private EngineLabelInfo NewLabelInfo()
        {
            return new EngineLabelInfo
            {
                Page = m_TemplateInfo.CurrentPage,
                RootPath = m_TemplateInfo.RootPath,
                PageName = m_TemplateInfo.PageName
            };
        }

        private string ParseDataSource(Match match)
        {
            var element = new DatasourceLabelElement(match.Value) { Attributes = new NameValueCollection() };
            element.Initialize();
            if (!element.IsValid)
            {
                return element.ErrorMessage;
            }
            var labelInfo = NewLabelInfo();
            labelInfo.OriginalData.Add(element.Attributes);
            labelInfo.OriginalData["id"] = element.Datasource;
            new CustomLabelParser(labelInfo, false, string.Empty) { ParseType = ParseType.OnlyData, DataAccess = m_DataAccess }.Parse();
            if (labelInfo.Error != 0)
            {
                return labelInfo.LabelContent.ToString();
            }
            var data = new XmlDocument { XmlResolver = null };
            data.LoadXml(labelInfo.LabelContent.ToString());
            m_Rows[element.Id] = data.DocumentElement.SelectSingleNode("*");
            if (labelInfo.PageSize > 0)
            {
                AddPage(element.Id, labelInfo.TotalPub, labelInfo.PageSize);
            }
            return string.Empty;
        }

        private string ParseField(Match match)
        {
            var doc = new XmlDocument { XmlResolver = null };
            try
            {
                doc.LoadXml(EngineUtility.FormatLabel(match.Value));
            }
            catch (XmlException ex)
            {
                return ResourceUtilities.FormatString(Properties.Resources.Label_Scheme_Error, match.Value, ex.Message);
            }
            XmlNode field = doc.DocumentElement;
            string id = XmlManage.GetAttributesValue(field, "id");
            XmlNode row;
            if (!m_Rows.TryGetValue(id, out row) || row == null)
            {
                return string.Empty;
            }
            XmlElement value = row[XmlManage.GetAttributesValue(field, "fieldname")];
            if (value == null)
            {
                return string.Empty;
            }
            if (string.IsNullOrEmpty(XmlManage.GetAttributesValue(field, "mode")))
            {
                return value.InnerText;
            }
            var contentPageInfo = new ContentPageInfo
            {
                Content = value.InnerText,
                Parameter = doc.OuterXml,
                PageName = m_TemplateInfo.PageName,
                CurrentPage = m_TemplateInfo.CurrentPage
            };
            ContentPaginationParser.TransContentPageLabel(contentPageInfo);
            if (contentPageInfo.PageNum > 0)
            {
                m_TemplateInfo.PageNum = contentPageInfo.PageNum;
                AddPage(id, contentPageInfo.PageNum, 1);
            }
            return contentPageInfo.Content;
        }

        private void AddPage(string id, int totalPub, int pageSize)
        {
            m_PageList[id.ToLower()] = new PaginationInfo
            {
                PageName = m_TemplateInfo.PageName,
                TotalPub = totalPub,
                PageSize = pageSize,
                PageCount = (totalPub + pageSize - 1) / pageSize,
                CurrentPage = m_TemplateInfo.CurrentPage,
                SpanName = id,
                IsMainPage = true,
                IsDynamicPage = m_TemplateInfo.IsDynamicPage
            };
        }
    }
}
