/*
 * Holds the URL route templates and their display descriptions for node list and content pages,
 * topic pages and topic section pages. A template has three kinds of parts. Placeholders in braces
 * stand for node, identifier, section, content id and page id values. "{?_{pageid}}" is an
 * optional page suffix. "/content_{id}" marks a content page. Each description is its template
 * followed by a full-width colon and a label. RouteNoAllowChar is a regular expression that
 * matches only strings without '#', '&' or '?', apart from at most one "{?" opening. For example,
 * "{NodeId}{?_{pageid}}" matches, while "a?b" and "a#b" do not.
 */
namespace DradeZo.Modules.ContentManage.Business
{
    /// <summary>
    /// All members are string constants, so they are copied into any code that reads them when that
    /// code is compiled. Code built against an older value keeps using the old text until it is
    /// rebuilt.
    /// </summary>
    public class RouteConstants
    {
        #region 节点Id
        /// <summary>
        /// 节点Id
        /// </summary>
        public const string NodeId = "{NodeId}";

        /// <summary>
        /// 列表页：节点Id
        /// </summary>
        public const string PageListNodeId = "{NodeId}{?_{pageid}}";

        /// <summary>
        /// 列表首页：节点Id
        /// </summary>
        public const string PageListHomeNodeId = "{NodeId}";

        /// <summary>
        /// 内容页：节点Id
        /// </summary>
        public const string PageContentNodeId = "{NodeId}/content_{id}{?_{pageid}}";

        /// <summary>
        /// 列表页：NodeId：节点Id
        /// </summary>
        public const string NodeIdListHomeDescription = "{NodeId}：节点Id";

        /// <summary>
        /// 列表页：节点Id
        /// </summary>
        public const string NodeIdListDescription = "{NodeId}{?_{pageid}}：节点Id";

        /// <summary>
        /// 内容页：NodeId：节点Id
        /// </summary>
        public const string NodeIdContentDescription = "{NodeId}/content_{id}{?_{pageid}}：节点Id";

        /// <summary>
        /// 专题节点Id：节点Id
        /// </summary>
        public const string NodeIdSpecialDescription = "{NodeId}：节点Id";
        #endregion

        #region 节点10位标识符
        /// <summary>
        /// 节点10位标识符
        /// </summary>
        public const string Identifier = "{Identifier}";

        /// <summary>
        /// 列表页：节点10位标识符
        /// </summary>
        public const string PageListIdentifier = "{Identifier}{?_{pageid}}";

        /// <summary>
        /// 列表首页：节点10位标识符
        /// </summary>
        public const string PageListHomeIdentifier = "{Identifier}";

        /// <summary>
        /// 内容页：节点10位标识符
        /// </summary>
        public const string PageContentIdentifier = "{Identifier}/content_{id}{?_{pageid}}";

        /// <summary>
        /// 列表页：节点标识符
        /// </summary>
        public const string IdentifierListDescription = "{Identifier}{?_{pageid}}：节点标识符";

        /// <summary>
        /// 列表首页：节点标识符
        /// </summary>
        public const string IdentifierListHomeDescription = "{Identifier}：节点标识符";

        /// <summary>
        /// 内容页：节点标识符
        /// </summary>
        public const string IdentifierContentDescription = "{Identifier}/content_{id}{?_{pageid}}：节点标识符";
        #endregion

        #region 嵌套节点标识符
        /// <summary>
        /// 嵌套节点标识符
        /// </summary>
        public const string NestedIdentifier = "{NestedIdentifier}";

        /// <summary>
        /// 列表页：嵌套节点标识符
        /// </summary>
        public const string PageListNestedIdentifier = "{NestedIdentifier}{?_{pageid}}";

        /// <summary>
        /// 列表首页：嵌套节点标识符
        /// </summary>
        public const string PageListHomeNestedIdentifier = "{NestedIdentifier}";

        /// <summary>
        /// 内容页：嵌套节点标识符
        /// </summary>
        public const string PageContentNestedIdentifier = "{NestedIdentifier}/content_{id}{?_{pageid}}";

        /// <summary>
        /// 列表页：嵌套节点标识符
        /// </summary>
        public const string NestedListIdentifierDescription = "{NestedIdentifier}{?_{pageid}}：嵌套节点标识符";

        /// <summary>
        /// 列表首页：嵌套节点标识符
        /// </summary>
        public const string NestedListHomeIdentifierDescription = "{NestedIdentifier}：嵌套节点标识符";

        /// <summary>
        /// 内容页：嵌套节点标识符
        /// </summary>
        public const string NestedIdentifierContentDescription = "{NestedIdentifier}/content_{id}{?_{pageid}}：嵌套节点标识符";
        #endregion

        #region 节点模型标识
        /// <summary>
        /// 节点模型标识
        /// </summary>
        public const string Model = "{Model}";
        #endregion

        #region 规则
        /// <summary>
        /// Single-quoted object literal that maps each list template to its description. The text
        /// is written out rather than built from PageListNodeId, PageListIdentifier,
        /// PageListNestedIdentifier and the matching description constants. If one of those
        /// constants changes, this literal must be edited to match.
        /// </summary>
        public const string ListPageRouteRule = @"{'{NodeId}{?_{pageid}}':'{NodeId}{?_{pageid}}：节点Id','{Identifier}{?_{pageid}}':'{Identifier}{?_{pageid}}：节点标识符','{NestedIdentifier}{?_{pageid}}':'{NestedIdentifier}{?_{pageid}}：嵌套节点标识符'}";
        /// <summary>
        /// Same mapping for content page templates, holding the node Id, identifier and nested
        /// identifier forms. It is also written out in full, so it must be kept in step with the
        /// PageContent* and *ContentDescription constants.
        /// </summary>
        public const string ContentPageRouteRule = @"{'{NodeId}/content_{id}{?_{pageid}}':'{NodeId}/content_{id}{?_{pageid}}：节点Id','{Identifier}/content_{id}{?_{pageid}}':'{Identifier}/content_{id}{?_{pageid}}：节点标识符','{NestedIdentifier}/content_{id}{?_{pageid}}':'{NestedIdentifier}/content_{id}{?_{pageid}}：嵌套节点标识符'}";
        #endregion

        #region 专题Id
        /// <summary>
        /// 节点10位标识符
        /// </summary>
        public const string PageListSpecialIdentifier = "{Identifier}{?_{pageid}}";

        /// <summary>
        /// 列表页：专题标识符
        /// </summary>
        public const string SpecialDescription = "{Identifier}{?_{pageid}}：专题标识符";

        /// <summary>
        /// Topic rule with a single entry. Its key equals PageListSpecialIdentifier and its value
        /// equals SpecialDescription. The topic template reuses the same "{Identifier}" placeholder
        /// as node identifiers.
        /// </summary>
        public const string SpecialRouteRule = @"{'{Identifier}{?_{pageid}}':'{Identifier}{?_{pageid}}：专题标识符'}";

        #endregion

        #region 专题栏目Id

        /// <summary>
        /// Topic section list template: the topic identifier, then a slash and the section
        /// identifier, with the optional page suffix.
        /// </summary>
        public const string PageListSpecialSectionIdentifier = "{Identifier}/{SpecialSectionIdentifier}{?_{pageid}}";

        /// <summary>
        /// 列表页：栏目标识符
        /// </summary>
        public const string SpecialSectionDescription = "{Identifier}/{SpecialSectionIdentifier}{?_{pageid}}：栏目标识符";

        /// <summary>
        /// Single-entry rule for topic sections. Its key and value equal
        /// PageListSpecialSectionIdentifier and SpecialSectionDescription and must be updated
        /// together with them.
        /// </summary>
        public const string SpecialSectionRouteRule = @"{'{Identifier}/{SpecialSectionIdentifier}{?_{pageid}}':'{Identifier}/{SpecialSectionIdentifier}{?_{pageid}}：栏目标识符'}";

        #endregion

        #region 专题标识符

        /// <summary>
        /// 专题标识符
        /// </summary>
        public const string SpecialIdentifier = "{Identifier}";

        #endregion

        #region 栏目标识符

        /// <summary>
        /// 栏目标识符
        /// </summary>
        public const string SpecialSectionIdentifier = "{SpecialSectionIdentifier}";
        #endregion

        /// <summary>
        /// 不允许的路由字符
        /// </summary>
        public const string RouteNoAllowChar = @"^((?!(#|&|\?)).)*(\{\?){0,1}((?!(#|&|\?)).)*$";


    }
}
