/*
 * Moves category rows from PE_Class into PE_Nodes, placing each category one level deeper, beneath
 * a node that stands for its channel. Upgrade first reads two values from AppDomain data: the
 * highest class ID and a map from channel to root node. It then hands control to base.Upgrade,
 * which reads the joined rows from SelectCommandText and fills the columns listed in InitRelation.
 * Columns that need more than a copy get a callback that reads the current source row. The channel
 * node's ID is always ClassMaxId plus ChannelID, so ParentID and ParentPath agree on it.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text.RegularExpressions;

namespace SiteFactory.UpgradeDatabase
{
    public class ClassTable : SimpleTable
    {
        /// <summary>
        /// 频道ID与其在新数据库中根节点ID的对应关系
        /// </summary>
        private Dictionary<int, int> m_ChannelRootDic;
        
        /// <summary>
        /// Offset added to a ChannelID to get that channel's node ID: with ClassMaxId 50, channel 3
        /// maps to node 53. It stays -1 until InitClassMaxId runs, so converters called before
        /// Upgrade would compute wrong IDs.
        /// </summary>
        private int m_ClassMaxId = -1;

        /// <summary>
        /// 获得新表名
        /// </summary>
        public override string NewTableName
        {
            get
            {
                return "PE_Nodes";
            }
        }
        /// <summary>
        /// 计算记录数
        /// </summary>
        protected override string CountCommandText
        {
            get
            {
                return "select count(*) from PE_Class";
            }
        }
        protected override string SelectCommandText
        {
            get
            {

                            // The LEFT JOIN keeps classes whose channel row is missing, and for
                            // them ChannelDir comes back NULL. ChannelDir feeds both
                            // NodeIdentifier and ParentDir, and ordering by ClassID keeps rows in
                            // key order.
                            return "select PE_Class.*,PE_Channel.ChannelDir,PE_Channel.OrderID AS ChannelOrderID from PE_Class LEFT JOIN PE_Channel ON PE_Class.ChannelID = PE_Channel.ChannelID order by ClassID asc";
            }
        }
        public override bool IsPageingSelect
        {
            get
            {
                // Classes are read through SelectCommandText, which joins each to its channel's
                // directory; a page of PE_Class alone would lack ChannelDir.
                return false;
            }
        }
        protected override bool IsClearTable
        {
            get
            {
                return false;
            }
        }
        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级栏目....\r\n");
            // Both AppDomain values must be loaded before base.Upgrade, because the converters it
            // calls for every row read m_ClassMaxId and m_ChannelRootDic.
            this.InitClassMaxId();
            this.m_ChannelRootDic = (Dictionary<int, int>)AppDomain.CurrentDomain.GetData("ChannelRootIdDic");
            return base.Upgrade();
        }
        protected void InitClassMaxId()
        {
            // "ClassMaxId" must already be stored in the AppDomain; if it is absent, GetData
            // returns null and unboxing it to int throws before any row is read.
            this.m_ClassMaxId = (int)AppDomain.CurrentDomain.GetData("ClassMaxId");
        }

        /// <summary>
        /// 获得旧的表名
        /// </summary>
        protected override string OldTableName
        {
            get
            {
                return "PE_Class";
            }
        }
        protected override string OldPrimaryKey
        {
            get
            {
                return "ClassID";
            }
        }
        /// <summary>
        /// 建立同名字段之间的关系，和同名同类型需要转换的字段之间的关系
        /// </summary>
        protected override void InitRelation()
        {
            // Keeping ClassID as NodeID lets the old ParentID values still point at the right
            // nodes without remapping.
            this.Relation.Add(new Relation("NodeID", "ClassID", FieldType.Int32));
            // Relations given no source column name get their value from a callback that receives
            // the whole source row.
            this.Relation.Add(new Relation("NodeIdentifier", FieldType.String, new ConvertField(this.ConvertNodeIdentifierField)));
            this.Relation.Add(new Relation("NodeType", "ClassType", FieldType.Int32, new ConvertIntField(this.ConvertNodeTypeField)));
            this.Relation.Add(new Relation("ParentID", FieldType.Int32, new ConvertField(this.ConvertParentIDField)));
            this.Relation.Add(new Relation("ParentPath", FieldType.String, new ConvertField(this.ConvertParentPathField)));
            // Depth is raised by one because the channel node now sits above every former
            // top-level class.
            this.Relation.Add(new Relation("Depth", "Depth", FieldType.Int32, new ConvertIntField(this.ConvertDepthField)));
            this.Relation.Add(new Relation("RootID", FieldType.Int32, new ConvertField(this.ConvertRootIDField)));
            this.Relation.Add(new Relation("Child", FieldType.Int32));
            this.Relation.Add(new Relation("arrChildID", FieldType.String));
            this.Relation.Add(new Relation("PrevID", FieldType.Int32));
            this.Relation.Add(new Relation("NextID", FieldType.Int32));
            this.Relation.Add(new Relation("OrderID", FieldType.Int32, new ConvertField(this.ConvertOrderIDField)));
            this.Relation.Add(new Relation("NodeDir", "ClassDir", FieldType.String));
            this.Relation.Add(new Relation("ParentDir", FieldType.String, new ConvertField(this.ConvertParentDirField)));
            this.Relation.Add(new Relation("NodeName", "ClassName", FieldType.String));
            this.Relation.Add(new Relation("Tips", FieldType.String));
            this.Relation.Add(new Relation("Description", "ReadMe", FieldType.String));
            this.Relation.Add(new Relation("NodePicUrl", "ClassPicUrl", FieldType.String));
            this.Relation.Add(new Relation("Meta_Keywords", FieldType.String, new ConvertField(this.ConvertMetaKeywords)));
            this.Relation.Add(new Relation("Meta_Description", FieldType.String, new ConvertField(this.ConvertMetaDescription)));
            // Many of the remaining columns take a literal value in place of a source field, so
            // every migrated node gets the same setting for them.
            this.Relation.Add(new Relation("ShowOnMenu", true));
            this.Relation.Add(new Relation("ShowOnPath", true));
            this.Relation.Add(new Relation("ShowOnMap", true));
            this.Relation.Add(new Relation("ShowOnList_Index", true));
            this.Relation.Add(new Relation("ShowOnList_Parent", true));
            this.Relation.Add(new Relation("PurviewType", "ClassPurview", FieldType.Byte));
            this.Relation.Add(new Relation("Creater", ""));
            this.Relation.Add(new Relation("InheritPurviewFromParent", true));
            this.Relation.Add(new Relation("WorkFlowID", 1));
            this.Relation.Add(new Relation("HitsOfHot", 1000));
            this.Relation.Add(new Relation("OpenType", FieldType.Int32));
            this.Relation.Add(new Relation("ItemCount", FieldType.Int32));
            this.Relation.Add(new Relation("ItemChecked", 0));
            this.Relation.Add(new Relation("CommentCount", 0));
            this.Relation.Add(new Relation("Custom_Content", FieldType.String));
            this.Relation.Add(new Relation("IsCreateListPage", false));
            this.Relation.Add(new Relation("IsCreateContentPage", false));
            this.Relation.Add(new Relation("AutoCreateHtmlType", 1));
            this.Relation.Add(new Relation("ContentPageHtmlRule", ""));
            this.Relation.Add(new Relation("ListPageHtmlRule", ""));
            this.Relation.Add(new Relation("ItemAspxFileName", ""));
            this.Relation.Add(new Relation("RelateNode", ""));
            this.Relation.Add(new Relation("RelateSpecial", ""));
            this.Relation.Add(new Relation("DefaultTemplateFile", ""));
            this.Relation.Add(new Relation("ContainChildTemplateFile", ""));
            this.Relation.Add(new Relation("ItemOpenType", 1));
            this.Relation.Add(new Relation("ItemListOrderType", 1));
            this.Relation.Add(new Relation("UpLoadDirRule", ""));
            this.Relation.Add(new Relation("LinkUrl", ""));
            this.Relation.Add(new Relation("ListPagePostFix", ""));
            this.Relation.Add(new Relation("ListPageSavePathType", 1));
            this.Relation.Add(new Relation("Settings", FieldType.String, new ConvertField(this.ConvertSettingsField)));
        }

        /// <summary>
        /// 转换NodeIdentifier字段
        /// </summary>
        /// <param name="rdrSource"></param>
        /// <returns></returns>
        protected string ConvertNodeIdentifierField(NullableDataReader rdrSource)
        {
            // Builds "/" + ChannelDir + ParentDir + ClassDir and turns slashes into dots. With
            // ChannelDir "news", ParentDir "/china/" and ClassDir "sports", "/news/china/sports"
            // becomes ".news.china.sports", and TrimStart leaves "news.china.sports".
            string nodeDir = rdrSource.GetString("ParentDir");
            nodeDir = "/" + rdrSource.GetString("ChannelDir") + nodeDir;
            string nodeIdentifier = nodeDir + rdrSource.GetString("ClassDir");
            nodeIdentifier = nodeIdentifier.Replace("/", ".").TrimStart('.');
            return nodeIdentifier;
        }
        protected string ConvertRootIDField(NullableDataReader rdrSource)
        {
            // m_ChannelRootDic must have been loaded by Upgrade. A channel missing from the map
            // yields "0" rather than an error.
            int channelID = rdrSource.GetInt32("ChannelID");
            int rootId = 0;
            if (m_ChannelRootDic.ContainsKey(channelID))
            {
                rootId = m_ChannelRootDic[channelID];
            }
            return rootId.ToString();
        }
        /// <summary>
        /// 转换ParentID字段
        /// </summary>
        /// <param name="rdrSource"></param>
        /// <returns></returns>
        protected string ConvertParentIDField(NullableDataReader rdrSource)
        {
            // Only top-level classes (ParentID 0) move under the channel node; nested classes keep
            // their old parent, whose ID is unchanged. Example: ClassMaxId 50, ChannelID 3 and
            // ParentID 0 give "53".
            int newClassRoot = this.m_ClassMaxId + rdrSource.GetInt32("ChannelID");
            int parentId = rdrSource.GetInt32("ParentID");
            if (parentId == 0)
            {
                parentId = newClassRoot;
            }
            return parentId.ToString();
        }
        /// <summary>
        /// 转换Depth字段
        /// </summary>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        protected string ConvertDepthField(int fieldValue)
        {
            // The stored depth shifts by one for the inserted channel level, so an old depth-0
            // class becomes depth 1.
            return (fieldValue + 1).ToString();
        }
        /// <summary>
        /// 转换ParentPath字段
        /// </summary>
        /// <param name="rdrSource"></param>
        /// <returns></returns>
        protected string ConvertParentPathField(NullableDataReader rdrSource)
        {
            // Inserts the channel node ID into the stored path, computed the same way as in
            // ConvertParentIDField. With groupRoot 53, a top-level path "0" becomes "0,53". A
            // nested path "0,7" becomes "0,53,7", because index 2 falls just after the leading
            // "0,". String.Insert throws if the path is shorter than the index.
            int groupRoot = this.m_ClassMaxId + rdrSource.GetInt32("ChannelID");
            int parentId = rdrSource.GetInt32("ParentID");
            string parentPath = rdrSource.GetString("ParentPath");
            if (parentId == 0)
            {
                parentPath = parentPath.Insert(1, "," + groupRoot.ToString());
            }
            else
            {
                parentPath = parentPath.Insert(2, groupRoot.ToString() + ",");
            }
            return parentPath;
        }

        /// <summary>
        /// 转换NodeType字段，为了兼容旧有的单页面功能，特意特加了代码来升级
        /// </summary>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        protected string ConvertNodeTypeField(int fieldValue)
        {
            // Old ClassType 2 becomes SinglePage; every other value becomes OrdinaryNode.
            return (fieldValue == 2 ? (int)DradeZo.SiteFactory.Enumerations.NodeType.SinglePage : 
                (int)DradeZo.SiteFactory.Enumerations.NodeType.OrdinaryNode).ToString();
        }
        /// <summary>
        /// 转换OrderID字段
        /// </summary>
        /// <param name="rdrSource"></param>
        /// <returns></returns>
        protected string ConvertOrderIDField(NullableDataReader rdrSource)
        {
            // Top-level classes are ordered by their old RootID, while nested classes keep their
            // own OrderID.
            int parentId = rdrSource.GetInt32("ParentID");
            int orderId = rdrSource.GetInt32("OrderID");
            if (parentId == 0)
            {
                orderId = rdrSource.GetInt32("RootID");
            }
            return orderId.ToString();
        }
        /// <summary>
        /// 转换ParentDir字段
        /// </summary>
        /// <param name="rdrSource"></param>
        /// <returns></returns>
        protected string ConvertParentDirField(NullableDataReader rdrSource)
        {
            // Prefixes the channel directory so the path starts at the channel: ChannelDir "news"
            // and ParentDir "/china/" give "/news/china/".
            string nodeDir = rdrSource.GetString("ParentDir");
            nodeDir = "/" + rdrSource.GetString("ChannelDir") + nodeDir;
            return nodeDir;
        }

        /// <summary>
        /// 转换Setting字段
        /// </summary>
        protected string ConvertSettingsField(NullableDataReader rdrSource)
        {
            //序列化
            DradeZo.SiteFactory.Model.Contents.NodeSettingInfo settings = new DradeZo.SiteFactory.Model.Contents.NodeSettingInfo();
            // The source row is not read, so every node gets the serialized form of a
            // default-constructed NodeSettingInfo.
            DradeZo.Framework.Common.Serialize<DradeZo.SiteFactory.Model.Contents.NodeSettingInfo> serializer = new DradeZo.Framework.Common.Serialize<DradeZo.SiteFactory.Model.Contents.NodeSettingInfo>();
            return serializer.SerializeField(settings);
        }
        /// <summary>
        /// 转换meta_keywords字段
        /// </summary>
        protected string ConvertMetaKeywords(NullableDataReader rdrSource)
        {
            // The old column holds a full HTML meta tag, and only its content attribute is kept.
            // <meta name="keywords" content="a,b"> yields "a,b"; text with no matching tag yields
            // an empty string, since an unmatched group's value is empty.
            return m_KeyWordRegex.Match(rdrSource.GetString("Meta_Keywords")).Groups["KeyWords"].Value;
        }
        /// <summary>
        /// 转换meta_description字段
        /// </summary>
        protected string ConvertMetaDescription(NullableDataReader rdrSource)
        {
            return m_DescriptionRegex.Match(rdrSource.GetString("Meta_Description")).Groups["description"].Value;
        }

        /// <summary>
        /// The two alternatives accept either attribute order, name first or content first, and
        /// both capture into the same KeyWords group. The capture stops at the first quote or
        /// '&gt;'. IgnoreCase lets "NAME" or "Keywords" match, and ExplicitCapture keeps only the
        /// named group.
        /// </summary>
        private static readonly Regex m_KeyWordRegex = new Regex(@"<meta\s*name\s*=\s*['""]?keywords['""]?\s*content\s*=\s*['""]?(?<KeyWords>[^'"">]*)['""]?[^>]*>|<meta\s*content\s*=\s*['""]?(?<KeyWords>[^'"">]*)['""]?\s*name\s*=\s*['""]?keywords['""]?\s*[^>]*>", RegexOptions.Multiline | RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
        /// <summary>
        /// Same shape as m_KeyWordRegex, but it matches name="description" and captures into the
        /// description group.
        /// </summary>
        private static readonly Regex m_DescriptionRegex = new Regex(@"<meta\s*name\s*=\s*['""]?description['""]?\s*content\s*=\s*['""]?(?<description>[^'"">]*)['""]?[^>]*>|<meta\s*content\s*=\s*['""]?(?<description>[^'"">]*)['""]?\s*name\s*=\s*['""]?description['""]?\s*[^>]*>", RegexOptions.Multiline | RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
    }
}
