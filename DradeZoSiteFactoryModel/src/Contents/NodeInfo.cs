/*
 * Carries one column node of the site tree as a serializable record. Tree position is stored
 * redundantly in ParentId, ParentPath, Depth, RootId, Child, ArrChildId and PrevId/NextId/OrderId.
 * Nothing here keeps these consistent, so moving a node means updating all of them together.
 * Publishing settings sit beside them: static page switches and rules, save path, subdomain,
 * upload folder, template and language. Less common options live in the nested Settings object.
 */
using System;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.Contents
{
    /// <summary>
    /// 栏目节点（PE_Nodes）
    /// </summary>
    [Serializable]
    public class NodeInfo
    {
        /// <summary>
        /// 初始化 NodeInfo 类的新实例。
        /// </summary>
        public NodeInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public NodeInfo(bool isNull)
        {
            // IsNull has no setter, so this is the only way to set it. Every other field keeps its
            // default, so test IsNull rather than trusting NodeId 0 or null strings.
            m_IsNull = isNull;
        }

        #region 属性

        /// <summary>
        /// Stays false after the parameterless constructor. Because of [Serializable], binary
        /// serialization copies this private field, so the flag survives a round trip despite the
        /// read-only property.
        /// </summary>
        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_NodeId;
        /// <summary>
        /// 节点ID
        /// </summary>
        public int NodeId
        {
            get { return m_NodeId; }
            set { m_NodeId = value; }
        }

        private int m_ParentId;
        /// <summary>
        /// 父节点ID，根下的节点为 0
        /// </summary>
        public int ParentId
        {
            get { return m_ParentId; }
            set { m_ParentId = value; }
        }

        /// <summary>
        /// Under the conventions in these comments, a node directly under root-level node 3 has
        /// ParentId 3, ParentPath "0,3" and Depth 1. A root-level node has ParentId 0 and Depth 0.
        /// </summary>
        private string m_ParentPath;
        /// <summary>
        /// 各级父节点的ID，从根（0）起以逗号分隔，如 "0,3"
        /// </summary>
        public string ParentPath
        {
            get { return m_ParentPath; }
            set { m_ParentPath = value; }
        }

        private string m_NodeName;
        /// <summary>
        /// 节点名称
        /// </summary>
        public string NodeName
        {
            get { return m_NodeName; }
            set { m_NodeName = value; }
        }

        private NodeType m_NodeType;
        /// <summary>
        /// 节点类型
        /// </summary>
        public NodeType NodeType
        {
            get { return m_NodeType; }
            set { m_NodeType = value; }
        }

        private string m_NodeDir;
        /// <summary>
        /// 节点目录
        /// </summary>
        public string NodeDir
        {
            get { return m_NodeDir; }
            set { m_NodeDir = value; }
        }

        private string m_NodeIdentifier;
        /// <summary>
        /// 节点标识符
        /// </summary>
        public string NodeIdentifier
        {
            get { return m_NodeIdentifier; }
            set { m_NodeIdentifier = value; }
        }

        private string m_ParentDir;
        /// <summary>
        /// 各级父节点的目录，如 "news/"
        /// </summary>
        public string ParentDir
        {
            get { return m_ParentDir; }
            set { m_ParentDir = value; }
        }

        /// <summary>
        /// Stored rather than derived from ParentPath, so the two must be set together when a node
        /// is moved.
        /// </summary>
        private int m_Depth;
        /// <summary>
        /// 深度，根下的节点为 0
        /// </summary>
        public int Depth
        {
            get { return m_Depth; }
            set { m_Depth = value; }
        }

        private int m_RootId;
        /// <summary>
        /// 所属根节点ID
        /// </summary>
        public int RootId
        {
            get { return m_RootId; }
            set { m_RootId = value; }
        }

        private int m_Child;
        /// <summary>
        /// 子节点数
        /// </summary>
        public int Child
        {
            get { return m_Child; }
            set { m_Child = value; }
        }

        /// <summary>
        /// Because the node's own id is included, node 3 with children 5 and 8 holds 3, 5 and 8,
        /// and a leaf such as node 8 holds just "8". One comma list can therefore cover a node and
        /// everything below it.
        /// </summary>
        private string m_ArrChildId;
        /// <summary>
        /// 本节点及所有子节点的ID，逗号分隔
        /// </summary>
        public string ArrChildId
        {
            get { return m_ArrChildId; }
            set { m_ArrChildId = value; }
        }

        /// <summary>
        /// PrevId, NextId and OrderId describe sibling order redundantly, so reordering siblings
        /// means rewriting all three on each affected node.
        /// </summary>
        private int m_PrevId;
        /// <summary>
        /// 同级的上一个节点ID
        /// </summary>
        public int PrevId
        {
            get { return m_PrevId; }
            set { m_PrevId = value; }
        }

        private int m_NextId;
        /// <summary>
        /// 同级的下一个节点ID
        /// </summary>
        public int NextId
        {
            get { return m_NextId; }
            set { m_NextId = value; }
        }

        private int m_OrderId;
        /// <summary>
        /// 同级中的排序
        /// </summary>
        public int OrderId
        {
            get { return m_OrderId; }
            set { m_OrderId = value; }
        }

        private string m_Tips;
        /// <summary>
        /// 提示
        /// </summary>
        public string Tips
        {
            get { return m_Tips; }
            set { m_Tips = value; }
        }

        private string m_Description;
        /// <summary>
        /// 说明
        /// </summary>
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        /// <summary>
        /// Starts at 0, so a new instance is open to everyone until set. Values outside 0 to 2 are
        /// not rejected here.
        /// </summary>
        private int m_PurviewType;
        /// <summary>
        /// 浏览权限：0 开放，1 会员，2 指定会员组
        /// </summary>
        public int PurviewType
        {
            get { return m_PurviewType; }
            set { m_PurviewType = value; }
        }

        /// <summary>
        /// A new instance gets 0 here, not -1, so a node built in code is only marked review-free
        /// if this is set explicitly.
        /// </summary>
        private int m_WorkFlowId;
        /// <summary>
        /// 审核流程ID，-1 为不需审核
        /// </summary>
        public int WorkFlowId
        {
            get { return m_WorkFlowId; }
            set { m_WorkFlowId = value; }
        }

        /// <summary>
        /// Together with the html rules, postfix and save path type, these two flags describe
        /// static page output. Both start false.
        /// </summary>
        private bool m_IsCreateContentPage;
        /// <summary>
        /// 内容页是否生成静态页
        /// </summary>
        public bool IsCreateContentPage
        {
            get { return m_IsCreateContentPage; }
            set { m_IsCreateContentPage = value; }
        }

        private bool m_IsCreateListPage;
        /// <summary>
        /// 列表页是否生成静态页
        /// </summary>
        public bool IsCreateListPage
        {
            get { return m_IsCreateListPage; }
            set { m_IsCreateListPage = value; }
        }

        private string m_ListPageHtmlRule;
        /// <summary>
        /// 列表页的文件名规则
        /// </summary>
        public string ListPageHtmlRule
        {
            get { return m_ListPageHtmlRule; }
            set { m_ListPageHtmlRule = value; }
        }

        private string m_ContentPageHtmlRule;
        /// <summary>
        /// 内容页的文件名规则
        /// </summary>
        public string ContentPageHtmlRule
        {
            get { return m_ContentPageHtmlRule; }
            set { m_ContentPageHtmlRule = value; }
        }

        private string m_ListPagePostfix;
        /// <summary>
        /// 列表页的扩展名
        /// </summary>
        public string ListPagePostfix
        {
            get { return m_ListPagePostfix; }
            set { m_ListPagePostfix = value; }
        }

        /// <summary>
        /// An enum field starts at the enum's zero value, whichever member that is.
        /// </summary>
        private ListPagePathType m_ListPageSavePathType;
        /// <summary>
        /// 列表页的保存位置
        /// </summary>
        public ListPagePathType ListPageSavePathType
        {
            get { return m_ListPageSavePathType; }
            set { m_ListPageSavePathType = value; }
        }

        private bool m_EnableSubDomain;
        /// <summary>
        /// 是否启用子域名
        /// </summary>
        public bool EnableSubDomain
        {
            get { return m_EnableSubDomain; }
            set { m_EnableSubDomain = value; }
        }

        /// <summary>
        /// SubDomain is kept even while EnableSubDomain is false, so read the flag first.
        /// </summary>
        private string m_SubDomain;
        /// <summary>
        /// 子域名
        /// </summary>
        public string SubDomain
        {
            get { return m_SubDomain; }
            set { m_SubDomain = value; }
        }

        private string m_UploadDir;
        /// <summary>
        /// 上传目录
        /// </summary>
        public string UploadDir
        {
            get { return m_UploadDir; }
            set { m_UploadDir = value; }
        }

        private string m_UploadDirRule;
        /// <summary>
        /// 上传目录的规则
        /// </summary>
        public string UploadDirRule
        {
            get { return m_UploadDirRule; }
            set { m_UploadDirRule = value; }
        }

        private string m_DefaultTemplateFile;
        /// <summary>
        /// 栏目页模板
        /// </summary>
        public string DefaultTemplateFile
        {
            get { return m_DefaultTemplateFile; }
            set { m_DefaultTemplateFile = value; }
        }

        /// <summary>
        /// Starts null in a new instance, and this class does no fallback itself.
        /// </summary>
        private string m_CultureName;
        /// <summary>
        /// 栏目页面的语言（如 zh-CN）；为空时用网站的语言
        /// </summary>
        public string CultureName
        {
            get { return m_CultureName; }
            set { m_CultureName = value; }
        }

        /// <summary>
        /// Created eagerly, so Settings is not null after construction unless a caller assigns
        /// null. NodeSettingInfo's constructor turns on adding content beside children, copy
        /// protection, comments and guest comments. Comment review starts false, and the point,
        /// charge and page-count values start at 0.
        /// </summary>
        private NodeSettingInfo m_Settings = new NodeSettingInfo();
        /// <summary>
        /// 栏目的其他设置
        /// </summary>
        public NodeSettingInfo Settings
        {
            get { return m_Settings; }
            set { m_Settings = value; }
        }

        #endregion
    }
}
