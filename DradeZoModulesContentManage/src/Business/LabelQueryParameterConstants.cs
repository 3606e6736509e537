namespace DradeZo.Modules.ContentManage.Business;

/// <summary>
/// LabelQueryParameterConstants
/// </summary>
public class LabelQueryParameterConstants
{
    ////8.9　通用列表标签中常用的查询参数:
    ////参数	查询方式	查询效率	支持选用的列表标签
    #region 列表和分页

    /// <summary>
    /// 参数名: count.查询方式:精确查询.查询效率:高.支持标签:单文档,文档列表,图片列表,视频列表,推荐列表,筛选列表,专题列表,投票列表,专业信息搜索,文档动态列表；消息列表,已发布消息列表,发送失败消息列表,短消息发送箱列表,短消息接受箱列表,友情链接,标签列表,广告列表,文档相关列表,图片相关列表,视频相关列表,专题相关列表,单位相关列表,推荐图片列表,推荐视频列表.
    /// </summary>
    public const string CountParameterName = "count";

    /// <summary>
    /// 参数名: paging. 查询方式:精确查询.查询效率:高.支持标签:单文档,文档列表 ,图片列表 ,视频列表 ,推荐列表,筛选列表 ,专业信息搜索,文档动态列表,消息列表,已发布消息列表,发送失败消息列表,短消息发送箱列表,短消息接受箱列表,记事本列表,评论列表,用户评论列表,上传记录列表 ,友情链接,广告列表,文档相关列表 ,图片相关列表 ,视频相关列表,专题相关列表 ,推荐图片列表 ,推荐视频列表 .
    /// </summary>
    public const string PagingParameterName = "paging";

    /// <summary>
    /// 参数名: node. 查询方式:精确查询. 查询效率:高. 支持标签:单文档,文档列表 ,图片列表 ,视频列表 ,单字段,文档相关列表 ,图片相关列表 ,视频相关列表.
    /// </summary>
    public const string NodeParameterName = "node";

    /// <summary>
    /// 参数名: site. 查询方式:精确查询.查询效率:高.支持标签:单文档,文档列表 ,图片列表 ,视频列表 ,单专业信息,专业信息列表,单字段,聚合,专业信息搜索.
    /// </summary>
    public const string SiteParameterName = "site";

    /// <summary>
    /// 参数名: keyword. 查询方式:全文检索. 查询效率:高.支持标签：搜索文档列表, 搜索图片列表, 搜索视频列表,专题列表, 搜索记事本列表.
    /// </summary>
    public const string KeywordParameterName = "keyword";

    /// <summary>
    /// 专业信息搜索的关键字类型参数
    /// 参数名：datacenter.searchfield  查询方式：精确查询  低  专业信息搜索
    /// </summary>
    public const string PublicInformationSearchKeywordTypeParameterName = "fruit";

    #endregion 列表和分页

    #region 单位和专业信息

    /// <summary>
    /// 参数名：department.finddeptid   查询方式：精确查询 低  专业信息搜索
    /// </summary>
    public const string DepartmentIdParameterName = "departmentid";

    /// <summary>
    /// 专业信息列表里面
    /// 参数名：department.finddeptid 精确查询 低 专业信息列表
    /// </summary>
    public const string DepartmentSiteIdParameterName = "departmentsiteid";

    #endregion 单位和专业信息

    #region 节点

    /// <summary>
    /// 参数名：node   查询方式:精确查询   是否标识该参数可以使用IncludeChildNodesParameterName来代替  文档列表 ,图片列表, 视频列表, 文档相关列表,图片相关列表, 视频相关列表,单重链接例外处理,内容数量统计,节点
    /// </summary>
    public const string IncludeChildNodesParameterName = "includechildnodes";

    /// <summary>
    /// 参考节点名称，一般和includechildnodes 一起使用
    /// 参数名:  refnode   查询方式:精确查询 文档列表 ,图片列表 ,视频列表,单重链接例外处理,内容数量统计,节点
    /// </summary>
    public const string ReferenceNodeParameterName = "refnode";

    #endregion 节点

    #region 标签

    /// <summary>
    /// 参数名: tag    查询方式:精确查询   文档列表 ,图片列表 , 视频列表, 标签,总标签,相关文档列表 ,相关图片列表， 相关视频列表, 推荐文档列表 , 推荐图片列表 ,推荐视频列表.
    /// </summary>
    public const string TagParameterName = "tag";

    #endregion 标签

    #region 合集
    
    /// <summary>
    /// 参数名: special.查询方式: 精确查询.文档列表 , 图片列表 , 视频列表,专题列表 , 普通专题列表 , 推荐专题列表 , 普通推荐专题列表 , 近日推荐专题列表 , 自定义专题列表 , 相关专题列表  .
    /// </summary>
    public const string SpecialParameterName = "special";

    /// <summary>
    /// 参数名: specialsection, 查询方式:精确查询.文档列表,图片列表,视频列表.
    /// </summary>
    public const string SpecialSectionParameterName = "specialsection";

    #endregion 合集

    #region 内容

    /// <summary>
    /// 参数名: illustrated.查询方式:精确查询.文档列表 , 图片列表, 视频列表,文档相关列表 ,图片相关列表 , 视频相关列表 , 推荐图片列表 , 推荐视频列表.
    /// </summary>
    public const string IllustratedParameterName = "illustrated";

    /// <summary>
    /// 参数名: daterange.查询方式: 精确查询.文档列表 , 图片列表, 视频列表.
    /// </summary>
    public const string DateRangeParameterName = "daterange";

    /// <summary>
    /// 参数名: sort.查询方式: 精确查询. 文档列表 , 图片列表 , 视频列表,搜索文档列表, 搜索图片列表, 搜索视频列表,文档动态列表 .
    /// </summary>
    public const string SortParameterName = "sort";

    /// <summary>
    /// 参数名: sortorder.查询方式:精确查询. 文档列表 , 图片列表, 视频列表.
    /// </summary>
    public const string SortOrderParameterName = "sortorder";

    /// <summary>
    /// 是否包含扩展字段，值为1，代表包含
    /// </summary>
    public const string IncludeExtendField = "extendfield";

    //默认显示数量
    public const int DefaultCount = 10;

    /// <summary>
    /// 默认排序
    /// </summary>
    public const string DefaultSort = "publishTime";
    /// <summary>
    /// 默认排序升序
    /// </summary>
    public const string SortOrderAsc = "asc";

    /// <summary>
    /// 默认排序降序
    /// </summary>
    public const string SortOrderDesc = "desc";

    /// <summary>
    /// 链接新窗打开
    /// </summary>
    public const string LinkBlankTarget = "linkblanktarget";

    /// <summary>
    /// 分发部门名称
    /// </summary>
    public const string DispatchDepartment = "dispatchdepartment";

    /// <summary>
    /// 优先按发布日期降序
    /// </summary>
    public const string PriorityOrderByPublishDate = "priorityorderbypublishdate";

    /// <summary>
    /// 引用站点标签 来源站点
    /// </summary>
    public const string SourceSiteIdParameterName = "sourcesiteid";

    /// <summary>
    /// 专题按选定的站外站点调用
    /// </summary>
    public const string ExternalSiteIdParameterName = "externalsiteid";

    /// <summary>
    /// 按来源站点调用
    /// </summary>
    public const string ExternalSourceSiteIdParameterName = "externalsourcesiteid";

    #endregion 内容
}
