/*
 * Holds the part of a content item shared by every model: its node and model, the row in the
 * model's own table, title variants, inputer and editor, hit counters, timestamps, template,
 * workflow status, recommendation and priority, comment counts, sign-in type, picture and uploads.
 * Values pass through get/set properties onto private fields with no checks or derived
 * calculations, so counters and codes stay whatever the caller set. Input and update times are
 * non-nullable and default to DateTime.MinValue, while last hit, static page creation and passing
 * times are nullable and start null. IsNull can only be set by the boolean constructor and marks
 * an instance standing for a record that was not found.
 */
using System;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.Contents
{
    /// <summary>
    /// 内容的公共部分（PE_CommonModel）
    /// </summary>
    [Serializable]
    public class CommonModelInfo
    {
        /// <summary>
        /// 初始化 CommonModelInfo 类的新实例。
        /// </summary>
        public CommonModelInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public CommonModelInfo(bool isNull)
        {
            // new CommonModelInfo(false) gives the same state as the parameterless constructor.
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_GeneralId;
        /// <summary>
        /// 内容ID
        /// </summary>
        public int GeneralId
        {
            get { return m_GeneralId; }
            set { m_GeneralId = value; }
        }

        private int m_NodeId;
        /// <summary>
        /// 所属栏目ID
        /// </summary>
        public int NodeId
        {
            get { return m_NodeId; }
            set { m_NodeId = value; }
        }

        private int m_ModelId;
        /// <summary>
        /// 内容模型ID
        /// </summary>
        public int ModelId
        {
            get { return m_ModelId; }
            set { m_ModelId = value; }
        }

        /// <summary>
        /// Pairs with TableName to point at the row holding the model-specific fields; the two are
        /// set independently and nothing here checks them against ModelId.
        /// </summary>
        private int m_ItemId;
        /// <summary>
        /// 模型表中的记录ID
        /// </summary>
        public int ItemId
        {
            get { return m_ItemId; }
            set { m_ItemId = value; }
        }

        private string m_TableName;
        /// <summary>
        /// 模型的表名
        /// </summary>
        public string TableName
        {
            get { return m_TableName; }
            set { m_TableName = value; }
        }

        private string m_Title;
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return m_Title; }
            set { m_Title = value; }
        }

        /// <summary>
        /// Not derived from Title here; it changes only when assigned, so editing Title leaves it
        /// as it was.
        /// </summary>
        private string m_PinyinTitle;
        /// <summary>
        /// 标题的拼音
        /// </summary>
        public string PinyinTitle
        {
            get { return m_PinyinTitle; }
            set { m_PinyinTitle = value; }
        }

        /// <summary>
        /// Stored as given and never computed from Title in this class, so after Title changes this
        /// value stays stale until it is set again.
        /// </summary>
        private string m_TitleHashKey;
        /// <summary>
        /// 标题的散列值（查重用）
        /// </summary>
        public string TitleHashKey
        {
            get { return m_TitleHashKey; }
            set { m_TitleHashKey = value; }
        }

        private string m_Inputer;
        /// <summary>
        /// 录入者
        /// </summary>
        public string Inputer
        {
            get { return m_Inputer; }
            set { m_Inputer = value; }
        }

        private string m_Editor;
        /// <summary>
        /// 责任编辑
        /// </summary>
        public string Editor
        {
            get { return m_Editor; }
            set { m_Editor = value; }
        }

        /// <summary>
        /// Hits and the day, week and month counters are independent ints; none is recomputed from
        /// another or reset here, so Hits 120 with DayHits 7 stays exactly so until a caller
        /// changes them.
        /// </summary>
        private int m_Hits;
        /// <summary>
        /// 点击数
        /// </summary>
        public int Hits
        {
            get { return m_Hits; }
            set { m_Hits = value; }
        }

        private int m_DayHits;
        /// <summary>
        /// 日点击数
        /// </summary>
        public int DayHits
        {
            get { return m_DayHits; }
            set { m_DayHits = value; }
        }

        private int m_WeekHits;
        /// <summary>
        /// 周点击数
        /// </summary>
        public int WeekHits
        {
            get { return m_WeekHits; }
            set { m_WeekHits = value; }
        }

        private int m_MonthHits;
        /// <summary>
        /// 月点击数
        /// </summary>
        public int MonthHits
        {
            get { return m_MonthHits; }
            set { m_MonthHits = value; }
        }

        /// <summary>
        /// Null when no hit time has been stored.
        /// </summary>
        private DateTime? m_LastHitTime;
        /// <summary>
        /// 最后点击时间
        /// </summary>
        public DateTime? LastHitTime
        {
            get { return m_LastHitTime; }
            set { m_LastHitTime = value; }
        }

        private int m_BrowseTimes;
        /// <summary>
        /// 浏览次数
        /// </summary>
        public int BrowseTimes
        {
            get { return m_BrowseTimes; }
            set { m_BrowseTimes = value; }
        }

        /// <summary>
        /// The setter accepts any int, not only the two listed codes.
        /// </summary>
        private int m_LinkType;
        /// <summary>
        /// 链接类型：0 普通内容，1 链接到其他内容
        /// </summary>
        public int LinkType
        {
            get { return m_LinkType; }
            set { m_LinkType = value; }
        }

        /// <summary>
        /// Non-nullable, so an unset value reads as DateTime.MinValue instead of null.
        /// </summary>
        private DateTime m_InputTime;
        /// <summary>
        /// 录入时间
        /// </summary>
        public DateTime InputTime
        {
            get { return m_InputTime; }
            set { m_InputTime = value; }
        }

        private DateTime m_UpdateTime;
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateTime
        {
            get { return m_UpdateTime; }
            set { m_UpdateTime = value; }
        }

        private DateTime? m_CreateTime;
        /// <summary>
        /// 生成静态页的时间
        /// </summary>
        public DateTime? CreateTime
        {
            get { return m_CreateTime; }
            set { m_CreateTime = value; }
        }

        private DateTime? m_PassedTime;
        /// <summary>
        /// 审核通过时间
        /// </summary>
        public DateTime? PassedTime
        {
            get { return m_PassedTime; }
            set { m_PassedTime = value; }
        }

        private string m_TemplateFile;
        /// <summary>
        /// 内容页模板
        /// </summary>
        public string TemplateFile
        {
            get { return m_TemplateFile; }
            set { m_TemplateFile = value; }
        }

        /// <summary>
        /// Any int is accepted; a status outside the listed codes is stored unchanged.
        /// </summary>
        private int m_Status;
        /// <summary>
        /// 状态：-3 已删除，-2 退稿，-1 草稿，0 待审核，99 终审通过
        /// </summary>
        public int Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        /// <summary>
        /// Independent of ModelId: setting one does not update the other.
        /// </summary>
        private ModelType m_ModelTypes;
        /// <summary>
        /// 内容所属模型的类型（商城模型的内容在商品页编辑）
        /// </summary>
        public ModelType ModelTypes
        {
            get { return m_ModelTypes; }
            set { m_ModelTypes = value; }
        }

        private int m_EliteLevel;
        /// <summary>
        /// 推荐级别
        /// </summary>
        public int EliteLevel
        {
            get { return m_EliteLevel; }
            set { m_EliteLevel = value; }
        }

        private int m_Priority;
        /// <summary>
        /// 优先级
        /// </summary>
        public int Priority
        {
            get { return m_Priority; }
            set { m_Priority = value; }
        }

        /// <summary>
        /// Audited and unaudited counts are kept apart and never summed here; the total for an item
        /// is their sum, for example 5 + 2 = 7.
        /// </summary>
        private int m_CommentAudited;
        /// <summary>
        /// 已审核的评论数
        /// </summary>
        public int CommentAudited
        {
            get { return m_CommentAudited; }
            set { m_CommentAudited = value; }
        }

        private int m_CommentUnAudited;
        /// <summary>
        /// 未审核的评论数
        /// </summary>
        public int CommentUnAudited
        {
            get { return m_CommentUnAudited; }
            set { m_CommentUnAudited = value; }
        }

        private int m_SigninType;
        /// <summary>
        /// 签收方式
        /// </summary>
        public int SigninType
        {
            get { return m_SigninType; }
            set { m_SigninType = value; }
        }

        private string m_DefaultPicUrl;
        /// <summary>
        /// 首页图片
        /// </summary>
        public string DefaultPicUrl
        {
            get { return m_DefaultPicUrl; }
            set { m_DefaultPicUrl = value; }
        }

        /// <summary>
        /// The whole value is a single string; this class does not split or check it.
        /// </summary>
        private string m_UploadFiles;
        /// <summary>
        /// 上传的文件
        /// </summary>
        public string UploadFiles
        {
            get { return m_UploadFiles; }
            set { m_UploadFiles = value; }
        }

        #endregion
    }
}
