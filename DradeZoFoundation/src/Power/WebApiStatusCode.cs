using System.ComponentModel.DataAnnotations;

namespace DradeZo.Foundation.Power
{
    /// <summary>
    /// 接口返回的状态码；Display 的名称为提示文字
    /// </summary>
    public enum WebApiStatusCode
    {
        /// <summary>
        /// 成功
        /// </summary>
        [Display(Name = "成功")]
        Success = 200,

        /// <summary>
        /// 参数错误
        /// </summary>
        [Display(Name = "参数错误")]
        ArgumentError = 40001,

        /// <summary>
        /// 参数无效
        /// </summary>
        [Display(Name = "参数无效")]
        ParameterInvalid = 40002,

        /// <summary>
        /// 缺少参数
        /// </summary>
        [Display(Name = "缺少参数")]
        ParameterRequired = 40003,

        /// <summary>
        /// 参数错误或为空
        /// </summary>
        [Display(Name = "参数错误或为空")]
        Parameter_WrongOrEmpty = 40004,

        /// <summary>
        /// 必须包含验证参数
        /// </summary>
        [Display(Name = "必须包含验证参数")]
        MustContainValidateParameter = 40005,

        /// <summary>
        /// 站点Id格式错误
        /// </summary>
        [Display(Name = "站点Id格式错误")]
        SiteIdIdFormatError = 40006,

        /// <summary>
        /// 站点不存在
        /// </summary>
        [Display(Name = "站点不存在")]
        SiteIdValueNoExist = 40007,

        /// <summary>
        /// 节点标识符格式错误
        /// </summary>
        [Display(Name = "节点标识符格式错误")]
        IdentifierFormatError = 40008,

        /// <summary>
        /// 节点标识符不存在
        /// </summary>
        [Display(Name = "节点标识符不存在")]
        IdentifierValueNoExist = 40009,

        /// <summary>
        /// 节点Id格式错误
        /// </summary>
        [Display(Name = "节点Id格式错误")]
        NodeIdIdFormatError = 40010,

        /// <summary>
        /// 节点不存在
        /// </summary>
        [Display(Name = "节点不存在")]
        NodeIdValueNoExist = 40011,

        /// <summary>
        /// 节点Id列表格式错误
        /// </summary>
        [Display(Name = "节点Id列表格式错误")]
        NodeIdsFormatError = 40012,

        /// <summary>
        /// 内容Id格式错误
        /// </summary>
        [Display(Name = "内容Id格式错误")]
        ContentIdFormatError = 40013,

        /// <summary>
        /// 内容Id与节点Id的JSON格式错误
        /// </summary>
        [Display(Name = "内容Id与节点Id的JSON格式错误")]
        ContentIdNodeIdsJsonFormatError = 40014,

        /// <summary>
        /// 内容Id无效
        /// </summary>
        [Display(Name = "内容Id无效")]
        ContentInvalidId = 40015,

        /// <summary>
        /// 内容数量无效
        /// </summary>
        [Display(Name = "内容数量无效")]
        ContentInvalidCount = 40016,

        /// <summary>
        /// 内容不存在
        /// </summary>
        [Display(Name = "内容不存在")]
        Content_NotExist = 40017,

        /// <summary>
        /// 数量错误
        /// </summary>
        [Display(Name = "数量错误")]
        CountError = 40018,

        /// <summary>
        /// Id错误
        /// </summary>
        [Display(Name = "Id错误")]
        IdError = 40019,

        /// <summary>
        /// 回复Id错误
        /// </summary>
        [Display(Name = "回复Id错误")]
        ReplyIdError = 40020,

        /// <summary>
        /// 排序格式错误
        /// </summary>
        [Display(Name = "排序格式错误")]
        OrderFormatError = 40021,

        /// <summary>
        /// 查询失败
        /// </summary>
        [Display(Name = "查询失败")]
        QueryFailed = 40022,

        /// <summary>
        /// 没有权限
        /// </summary>
        [Display(Name = "没有权限")]
        PermissionDenied = 40023,

        /// <summary>
        /// 没有评论权限
        /// </summary>
        [Display(Name = "没有评论权限")]
        CommentPermissionDenied = 40024,

        /// <summary>
        /// 未开启评论
        /// </summary>
        [Display(Name = "未开启评论")]
        NoEnableComment = 40025,

        /// <summary>
        /// 收藏的文章无效
        /// </summary>
        [Display(Name = "收藏的文章无效")]
        FavoritesArticleInvalid = 40026,

        /// <summary>
        /// 会员Id无效
        /// </summary>
        [Display(Name = "会员Id无效")]
        UserInvalidId = 40027,

        /// <summary>
        /// 会员不存在
        /// </summary>
        [Display(Name = "会员不存在")]
        UserNotExists = 40028,

        /// <summary>
        /// 会员状态已存在
        /// </summary>
        [Display(Name = "会员状态已存在")]
        UserStatusExists = 40029,

        /// <summary>
        /// 会员已有记录
        /// </summary>
        [Display(Name = "会员已有记录")]
        UserHaveRecords = 40030,

        /// <summary>
        /// 会员没有记录
        /// </summary>
        [Display(Name = "会员没有记录")]
        UserContentRecordEmpty = 40031,

        /// <summary>
        /// 已点赞
        /// </summary>
        [Display(Name = "已点赞")]
        UserLikesRecordsExists = 40032,

        /// <summary>
        /// 订阅栏目已达上限
        /// </summary>
        [Display(Name = "订阅栏目已达上限")]
        SUBSCRIBENODEOVER = 40033,

        /// <summary>
        /// 接口密钥错误
        /// </summary>
        [Display(Name = "接口密钥错误")]
        Api_SecretErr = 40034,

        /// <summary>
        /// 内容模型Id无效
        /// </summary>
        [Display(Name = "内容模型Id无效")]
        EffectiveParameterRequirements_CheckContent_MoldId_Invalid = 40035,

        /// <summary>
        /// 服务器错误（100101）
        /// </summary>
        [Display(Name = "服务器错误（100101）")]
        ServerError_100101 = 40036,

        /// <summary>
        /// 服务器错误（100202）
        /// </summary>
        [Display(Name = "服务器错误（100202）")]
        ServerError_100202 = 40037,

        /// <summary>
        /// 服务器错误（130407）
        /// </summary>
        [Display(Name = "服务器错误（130407）")]
        ServerError_130407 = 40038,

        /// <summary>
        /// 服务器错误（130408）
        /// </summary>
        [Display(Name = "服务器错误（130408）")]
        ServerError_130408 = 40039,

        /// <summary>
        /// 栏目Api栏目模型Id无效
        /// </summary>
        [Display(Name = "栏目Api栏目模型Id无效")]
        栏目Api栏目模型Id无效 = 40040,

        /// <summary>
        /// 请求操作的站点Id与栏目本身的Id不一致
        /// </summary>
        [Display(Name = "请求操作的站点Id与栏目本身的Id不一致")]
        请求操作的站点Id与栏目本身的Id不一致 = 40041,

        /// <summary>
        /// 评论内容发布间隔时间过短
        /// </summary>
        [Display(Name = "评论内容发布间隔时间过短")]
        评论内容发布间隔时间过短 = 40042
    }
}
