/*
 * Turns each row of the old PE_Channel table into a top-level row of PE_Nodes. Upgrade first reads
 * PE_Class and PE_Channel to fill lookup dictionaries: the highest ClassID, each channel's class
 * count and class id list, and each channel's neighbours in OrderID order. It then hands control
 * to the base table copy, which runs the converters registered in InitRelation for each source
 * row. A channel's new NodeID is its ChannelID plus the highest ClassID, and the same offset is
 * used for PrevID, NextID and the first entry of arrChildID. The highest ClassID and the
 * ChannelID-to-RootID map are left in AppDomain data for later upgrade steps.
 */
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Model.Contents;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace SiteFactory.UpgradeDatabase
{
    /// <summary>
    /// m_ClassMaxId stays -1 until InitClassMaxId runs, and is then added to every ChannelID that
    /// becomes a node id. The dictionaries are keyed by old ChannelID and are rebuilt on each
    /// Upgrade call. m_ChannelRootIdDic is filled row by row during the copy, unlike the others,
    /// which are filled beforehand.
    /// </summary>
    public class ChannelTable : SimpleTable
    {
        //类别最大的Id
        private int m_ClassMaxId = -1;
        //频道信息
        private List<int> m_ChannelIdList;
        //频道下 所有类别树 （频道2008转换后将作为 NodeId）
        private Dictionary<int, string> m_ChannelArrChild;
        //频道下类别数量 (频道2008转换后将作为 Child)
        private Dictionary<int, int> m_ChannelChild;
        //频道                            频道2008的PrevId
        private Dictionary<int, int> m_ChannelPrevId;
        //频道                            频道2008的NextId
        private Dictionary<int, int> m_ChannelNextId;
        //频道                  频道2008的RootId
        private Dictionary<int, int> m_ChannelRootIdDic;

        /// <summary>
        /// Matches a keywords meta tag with the name attribute either before or after content.
        /// Quotes are optional, and the capture stops at the first quote or '&gt;'. For example,
        /// &lt;meta content="a,b" name="keywords"&gt; yields "a,b".
        /// </summary>
        private static readonly Regex m_KeyWordRegex = new Regex(
                @"<meta\s*name\s*=\s*['""]?keywords['""]?\s*content\s*=\s*['""]?(?<KeyWords>[^'"">]*)['""]?[^>]*>|<meta\s*content\s*=\s*['""]?(?<KeyWords>[^'"">]*)['""]?\s*name\s*=\s*['""]?keywords['""]?\s*[^>]*>",
                RegexOptions.Multiline | RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);

        /// <summary>
        /// Same shape as the keywords pattern, but for a description meta tag; the text is captured
        /// into the group named description.
        /// </summary>
        private static readonly Regex m_DescriptionRegex = new Regex(
               @"<meta\s*name\s*=\s*['""]?description['""]?\s*content\s*=\s*['""]?(?<description>[^'"">]*)['""]?[^>]*>|<meta\s*content\s*=\s*['""]?(?<description>[^'"">]*)['""]?\s*name\s*=\s*['""]?description['""]?\s*[^>]*>",
               RegexOptions.Multiline | RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);

        public override string NewTableName
        {
            get { return "PE_Nodes"; }
        }

        protected override string OldTableName
        {
            get { return "PE_Channel"; }
        }
        protected override string OldPrimaryKey
        {
            get { return "OrderID"; }
        }

        protected override void ClearTable()
        {
            // 清理目标数据表，因为后续工作需要将目标数据表复制一份，那么目标数据表里的已有数据将影响复制操作，
            // 所以某些容易导致重复复制的数据表，必须在开始操作之前清理干净
            ConnTarget.Open();
            DbCommand cmd = ConnTarget.CreateCommand();
            // NodeId=-2为系统预定义的节点
            cmd.CommandText = "delete from " + NewTableName + " where NodeId<>-2";
            // Every PE_Nodes row except the predefined one is removed, including channel nodes
            // written by any earlier run, so a repeated upgrade starts from the same state.
            cmd.ExecuteNonQuery();
            ConnTarget.Close();
        }

        /// <summary>
        /// 频道 转换为一级节点
        /// </summary>
        protected override void InitRelation()
        {
            // NodeID comes from ConvertNodeIdField, which also creates the channel's upload folder
            // while computing the id.
            Relation.Add(new Relation("NodeID", FieldType.Int32,
                    new ConvertField(ConvertNodeIdField)));
            Relation.Add(new Relation("NodeIdentifier", "ChannelDir", FieldType.String));

            Relation.Add(new Relation("NodeType", "ChannelType", FieldType.Int32,
                new ConvertIntField(ConvertNodeTypeField)));
            // ParentID 0, ParentPath "0" and Depth 0 together place every channel at the top level
            // of the node tree.
            Relation.Add(new Relation("ParentID", 0));
            Relation.Add(new Relation("ParentPath", "0"));
            Relation.Add(new Relation("Depth", 0));
            // Child, arrChildID, PrevID and NextID read dictionaries that Upgrade fills before the
            // copy starts. RootID instead adds to its dictionary as each row is converted.
            Relation.Add(new Relation("RootID", FieldType.Int32,
                    new ConvertField(ConvertRootIDField)));
            Relation.Add(new Relation("Child", FieldType.Int32,
                    new ConvertField(ConvertChildField)));
            Relation.Add(new Relation("arrChildID", FieldType.String,
                    new ConvertField(ConvertArrChildField)));
            Relation.Add(new Relation("PrevID", FieldType.Int32,
                    new ConvertField(ConvertPrevIDField)));
            Relation.Add(new Relation("NextID", FieldType.Int32,
                    new ConvertField(ConvertNextIDField)));
            // OrderID is fixed to 0 for every channel node; the old OrderID sequence survives
            // through PrevID and NextID.
            Relation.Add(new Relation("OrderID", 0));

            Relation.Add(new Relation("NodeDir", "ChannelDir", FieldType.String));
            Relation.Add(new Relation("ParentDir", "/"));
            Relation.Add(new Relation("NodeName", "ChannelName", FieldType.String));
            Relation.Add(new Relation("Tips", "ChannelName", FieldType.String));
            Relation.Add(new Relation("Description", "ReadMe", FieldType.String));
            Relation.Add(new Relation("NodePicUrl", "ChannelPicUrl", FieldType.String));
            // Both meta fields keep only the text captured from a meta tag in the old column, not
            // the tag itself.
            Relation.Add(new Relation("Meta_Keywords", FieldType.String, new ConvertField(ConvertMetaKeywords)));
            Relation.Add(new Relation("Meta_Description", FieldType.String, new ConvertField(ConvertMetaDescription)));

            // Menu and path visibility are derived from the old Disabled and ShowName flags rather
            // than copied directly.
            Relation.Add(new Relation("ShowOnMenu", FieldType.Boolean,
                    new ConvertField(ConvertShowOnMenu)));
            Relation.Add(new Relation("ShowOnPath", FieldType.Boolean,
                    new ConvertField(ConvertShowOnPath)));

            Relation.Add(new Relation("ShowOnMap", true));
            Relation.Add(new Relation("ShowOnList_Index", true));
            Relation.Add(new Relation("ShowOnList_Parent", true));

            Relation.Add(new Relation("PurviewType", "ChannelPurview", FieldType.Int32));
            Relation.Add(new Relation("Creater", ""));
            Relation.Add(new Relation("InheritPurviewFromParent", true));
            Relation.Add(new Relation("WorkFlowID", 1));
            Relation.Add(new Relation("HitsOfHot", 1000));

            Relation.Add(new Relation("OpenType", FieldType.Int32));

            Relation.Add(new Relation("ItemCount", FieldType.Int32));
            Relation.Add(new Relation("ItemChecked", FieldType.Int32));
            Relation.Add(new Relation("CommentCount", FieldType.Int32));
            Relation.Add(new Relation("Custom_Content", FieldType.String));
            // Both page-generation flags come from the single old UseCreateHTML value, each with
            // its own mapping in the converters below.
            Relation.Add(new Relation("IsCreateListPage", FieldType.Boolean,
                    new ConvertField(ConvertIsCreateListPage)));
            Relation.Add(new Relation("IsCreateContentPage", FieldType.Boolean,
                    new ConvertField(ConvertIsCreateContentPage)));
            Relation.Add(new Relation("AutoCreateHtmlType", "AutoCreateType", FieldType.Int32));

            Relation.Add(new Relation("ContentPageHtmlRule", ""));
            Relation.Add(new Relation("ListPageHtmlRule", ""));

            Relation.Add(new Relation("ItemAspxFileName", ""));
            Relation.Add(new Relation("RelateNode", ""));
            Relation.Add(new Relation("RelateSpecial", ""));
            Relation.Add(new Relation("DefaultTemplateFile", ""));
            Relation.Add(new Relation("ContainChildTemplateFile", ""));
            Relation.Add(new Relation("ItemOpenType", 1));
            Relation.Add(new Relation("ItemListOrderType", 1));
            Relation.Add(new Relation("UpLoadDirRule", ""));
            Relation.Add(new Relation("LinkUrl", FieldType.String));
            Relation.Add(new Relation("ListPagePostFix", ""));
            Relation.Add(new Relation("ListPageSavePathType", 1));
            // Settings holds a serialized default NodeSettingInfo, identical for every channel.
            Relation.Add(new Relation("Settings", FieldType.String,
                    new ConvertField(ConvertSettingsField)));
        }

        /// <summary>
        /// Old ChannelType 2 becomes node type 4, and every other value becomes 1; for example, 0
        /// and 3 both map to "1".
        /// </summary>
        protected string ConvertNodeTypeField(int fieldValue)
        {
            // 0:列表频道 1:单继承频道 2:外部链接 3:虚频道 
            return (fieldValue == 2 ? 4 : 1).ToString();
        }

        /// <summary>
        /// True only for an enabled channel whose ShowNameOnPath flag is set. A disabled channel is
        /// kept off the path whatever its flag says.
        /// </summary>
        protected string ConvertShowOnPath(NullableDataReader rdrSource)
        {
            if (!rdrSource.GetBoolean("Disabled") && rdrSource.GetBoolean("ShowNameOnPath"))
            {
                return "true";
            }
            else
            {
                return "false";
            }
        }
        /// <summary>
        /// Content pages are generated for every UseCreateHTML value except 0 and 3, so 1, 2, 4 and
        /// 5 give "true".
        /// </summary>
        protected string ConvertIsCreateContentPage(NullableDataReader rdrSource)
        {
            if (rdrSource.GetInt32("UseCreateHTML") != 0 && rdrSource.GetInt32("UseCreateHTML") != 3)// PE_Channel
            {
                // 0:不生成HTML静态页面 1:生成HTML静态页面,即时生成 2:生成HTML静态页面,定时生成 3:不生成ASP动态页面 4:生成ASP动态页面 5:跳转到自定义ASP动态页码
                return "true";
            }
            else
            {
                return "false";
            }
        }

       
        /// <summary>
        /// List pages use a looser rule than content pages: any non-zero UseCreateHTML gives
        /// "true". So the value 3 yields a list page but no content page.
        /// </summary>
        protected string ConvertIsCreateListPage(NullableDataReader rdrSource)
        {
            if (rdrSource.GetInt32("UseCreateHTML") != 0)
            {
                // 0:不生成HTML静态页面 1:生成HTML静态页面,即时生成 2:生成HTML静态页面,定时生成 3:不生成ASP动态页面 4:生成ASP动态页面 5:跳转到自定义ASP动态页码
                return "true";
            }
            else
            {
                return "false";
            }
        }

        /// <summary>
        /// ChannelType 2 channels are always shown on the menu, even when disabled or with ShowName
        /// off. Other channels must be enabled and have ShowName set.
        /// </summary>
        protected string ConvertShowOnMenu(NullableDataReader rdrSource)
        {
            if ((!rdrSource.GetBoolean("Disabled") && rdrSource.GetBoolean("ShowName")) ||
               rdrSource.GetInt32("ChannelType") == 2
               )
            {
                return "true";
            }
            else
            {
                return "false";
            }
        }

        /// <summary>
        /// The source row is not read. Each node gets the serialized form of a freshly constructed
        /// NodeSettingInfo.
        /// </summary>
        protected string ConvertSettingsField(NullableDataReader rdrSource)
        {
            NodeSettingInfo nodeSettingInfo = new NodeSettingInfo();
            Serialize<NodeSettingInfo> serializer = new Serialize<NodeSettingInfo>();

            return serializer.SerializeField(nodeSettingInfo);
        }
        /// <summary>
        /// 频道原OrderId为旧的ChannelId值 ，频道 2008的RootId，PrevId，NextId 和类别 2008中的 ParentId，
        /// 类别的Depth深度要根据频道的IDIndex配合计算的结果。
        /// </summary>
        /// <param name="rdrSource"></param>
        /// <returns></returns>
        protected string ConvertRootIDField(NullableDataReader rdrSource)
        {
            int channelId = rdrSource.GetInt32("OrderID");//旧的ChannelId
            bool flag = true;
            // Steps the candidate up by one until no other channel has taken it. For example,
            // OrderIDs 3, 3, 4 in conversion order give RootIDs 3, 4 and 5.
            while (flag)
            {
                //保证不重复
                if (m_ChannelRootIdDic.ContainsValue(channelId))
                {
                    channelId++;
                }
                else
                {
                    flag = false;
                }
            }
            // Recording ChannelID against the chosen value both reserves that value for later rows
            // and builds the map that Upgrade publishes once the copy ends.
            m_ChannelRootIdDic.Add(rdrSource.GetInt32("ChannelID"), channelId);
            return channelId.ToString();
        }

        /// <summary>
        /// 频道 PrevId
        /// </summary>
        /// <param name="rdrSource"></param>
        /// <returns></returns>
        protected string ConvertPrevIDField(NullableDataReader rdrSource)
        {
            int channelId = rdrSource.GetInt32("ChannelID");
            // Returns the previous channel's node id (its ChannelID plus the highest ClassID), or
            // 0 for the first channel in OrderID order. The key is found because both this map and
            // the copied rows come from PE_Channel.
            return m_ChannelPrevId[channelId].ToString();
        }

        /// <summary>
        /// 频道 NextId
        /// </summary>
        /// <param name="rdrSource"></param>
        /// <returns></returns>
        protected string ConvertNextIDField(NullableDataReader rdrSource)
        {
            int channelId = rdrSource.GetInt32("ChannelID");
            // Returns the following channel's node id, or 0 for the last channel in OrderID order.
            return m_ChannelNextId[channelId].ToString();
        }

        /// <summary>
        /// 频道 arrChildId
        /// </summary>
        /// <param name="rdrSource"></param>
        /// <returns></returns>
        protected string ConvertArrChildField(NullableDataReader rdrSource)
        {
            int channelId = rdrSource.GetInt32("ChannelID");
            // Returns the comma-separated list built in InitChannelChildInfo, which starts with
            // this channel's own node id.
            return m_ChannelArrChild[channelId].ToString();
        }

        /// <summary>
        /// 频道 child
        /// </summary>
        /// <param name="rdrSource"></param>
        /// <returns></returns>
        protected string ConvertChildField(NullableDataReader rdrSource)
        {
            int channelId = rdrSource.GetInt32("ChannelID");
            // Returns the number of PE_Class rows carrying this ChannelID.
            return m_ChannelChild[channelId].ToString();
        }

        /// <summary>
        /// 频道 2008的 nodeid
        /// </summary>
        /// <param name="rdrSource"></param>
        /// <returns></returns>
        protected string ConvertNodeIdField(NullableDataReader rdrSource)
        {
            // As a side effect, this creates the upload folder "ChannelDir_UploadDir" under
            // UploadFiles in the new site's folder. Create does nothing if the folder already exists.
            string directoryFloder = rdrSource.GetString("ChannelDir") + "_" + rdrSource.GetString("UploadDir");
            // The base folder comes from the "WebsitePath" AppDomain entry, which has to be set
            // before the upgrade runs.
            string fullPath = Path.Combine((string)AppDomain.CurrentDomain.GetData("WebsitePath"), "UploadFiles/" + directoryFloder);
            DirectoryInfo dirInfo = new DirectoryInfo(fullPath);
            dirInfo.Create();
            int channelId = rdrSource.GetInt32("ChannelID");
            // For example, a highest ClassID of 120 and ChannelID 2 give NodeID "122". The same
            // sum is used for this channel in arrChildID and in its neighbours' PrevID and NextID.
            return (m_ClassMaxId + channelId).ToString();
        }

        protected string ConvertMetaKeywords(NullableDataReader rdrSource)
        {
            // When no keywords tag is found, the unmatched group's Value is an empty string, so
            // the node gets an empty Meta_Keywords; Meta_Description behaves the same way.
            return m_KeyWordRegex.Match(rdrSource.GetString("Meta_Keywords")).Groups["KeyWords"].Value;
        }

        protected string ConvertMetaDescription(NullableDataReader rdrSource)
        {
            return m_DescriptionRegex.Match(rdrSource.GetString("Meta_Description")).Groups["description"].Value;
        }

        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级频道为一级节点....\r\n");
            // InitClassMaxId must run first, because the child lists and the Prev/Next maps add
            // m_ClassMaxId into their values.
            this.InitClassMaxId();
            // The ChannelID list drives InitChannelChildInfo, so it must be filled before that
            // step.
            this.InitChannelIdList();
            this.InitChannelChildInfo();
            this.InitChannelPrevIdAndNextIdList();
            // A fresh map is needed here because ConvertRootIDField adds to it as base.Upgrade
            // copies each row.
            m_ChannelRootIdDic = new Dictionary<int, int>();
            base.Upgrade();
            // Published only after the copy, when every converted channel has a RootID.
            AppDomain.CurrentDomain.SetData("ChannelRootIdDic", m_ChannelRootIdDic);
            return true;
        }
        /// <summary>
        /// 初始化 类别最大的id
        /// </summary>
        private void InitClassMaxId()
        {
            DbCommand dbCmd = this.ConnSource.CreateCommand();
            dbCmd.CommandText = "SELECT max(ClassID) FROM PE_Class";
            this.ConnSource.Open();
            // The highest ClassID is converted with CLng and also stored as "ClassMaxId" in
            // AppDomain data for other tables.
            m_ClassMaxId = CLng(dbCmd.ExecuteScalar());
            AppDomain.CurrentDomain.SetData("ClassMaxId", m_ClassMaxId);
            this.ConnSource.Close();
        }
        /// <summary>
        /// 初始化 频道Id
        /// </summary>
        private void InitChannelIdList()
        {
            m_ChannelIdList = new List<int>();
            this.ConnSource.Open();
            DbCommand dbCmd = this.ConnSource.CreateCommand();
            // Ascending ChannelID order; this list only decides which channels get child
            // information.
            dbCmd.CommandText = "select ChannelID from PE_Channel order by ChannelID asc";
            using (NullableDataReader rdrSource = new NullableDataReader(dbCmd.ExecuteReader()))
            {
                while (rdrSource.Read())
                {
                    m_ChannelIdList.Add(rdrSource.GetInt32("ChannelID"));
                }
            }
            this.ConnSource.Close();
        }
        /// <summary>
        /// 初始化 频道下类别数量 和类别树
        /// </summary>
        private void InitChannelChildInfo()
        {
            this.ConnSource.Open();
            DbCommand dbCmd = this.ConnSource.CreateCommand();
            m_ChannelChild = new Dictionary<int, int>();
            m_ChannelArrChild = new Dictionary<int, string>();
            NullableDataReader rdrTemp = null;
            int count;
            StringBuilder sb;
            foreach (int channelId in m_ChannelIdList)
            {
                // The class count and the class id list are queried separately for each channel,
                // reusing the same command.
                count = 0;
                dbCmd.CommandText = "SELECT COUNT(*) FROM PE_Class WHERE ChannelID=" + channelId;
                count = (int)dbCmd.ExecuteScalar();
                DictionaryAdd(m_ChannelChild, channelId, count);
                sb = new StringBuilder();
                // The list starts with the channel's own node id, so it is never empty, and every
                // ClassID after it is preceded by a comma. For example, highest ClassID 120 and
                // ChannelID 2 with classes 5 and 7 give "122,5,7".
                sb.Append(channelId + m_ClassMaxId);
                dbCmd.CommandText = "SELECT ClassID FROM PE_Class WHERE ChannelID=" + channelId;
                using (rdrTemp = new NullableDataReader(dbCmd.ExecuteReader()))
                {
                    while (rdrTemp.Read())
                    {
                        if (sb.Length > 0)
                        {
                            sb.Append(",");
                        }
                        sb.Append(rdrTemp.GetInt32("ClassID"));
                    }
                }
                // Keeps the first list for a ChannelID, so a repeated id does not add a second
                // key.
                if (!m_ChannelArrChild.ContainsKey(channelId))
                {
                    m_ChannelArrChild.Add(channelId, sb.ToString());
                }
            }

            this.ConnSource.Close();
        }
        /// <summary>
        /// 初始化前后频道字典（基于频道2008）
        /// </summary>
        private void InitChannelPrevIdAndNextIdList()
        {
            DbCommand dbCmd = this.ConnSource.CreateCommand();
            m_ChannelPrevId = new Dictionary<int, int>();
            m_ChannelNextId = new Dictionary<int, int>();
            List<int> channelIdListTemp = new List<int>();
            // Neighbours follow the old OrderId order, not ChannelID order.
            dbCmd.CommandText = "select ChannelID from PE_Channel order by OrderId asc";
            this.ConnSource.Open();
            using (NullableDataReader rdrSource = new NullableDataReader(dbCmd.ExecuteReader()))
            {
                while (rdrSource.Read())
                {
                    channelIdListTemp.Add(rdrSource.GetInt32("ChannelID"));
                }
            }

            this.ConnSource.Close();

            // Each channel's PrevID and NextID are its neighbours' node ids in that order, with 0
            // at either end. For example, with order 3, 1, 2 and highest ClassID 100: channel 3
            // gets 0/101, channel 1 gets 103/102, and channel 2 gets 101/0.
            for (int i = 0; i < channelIdListTemp.Count; i++)
            {
                if (i == 0)
                {
                    DictionaryAdd(m_ChannelPrevId, channelIdListTemp[0], 0);
                    // With a single channel, the first branch alone runs and both ends are 0. With
                    // no channels, the loop adds nothing.
                    DictionaryAdd(m_ChannelNextId, channelIdListTemp[0], channelIdListTemp.Count > 1 ? channelIdListTemp[1] + m_ClassMaxId : 0);
                }
                if (i > 0 && i < channelIdListTemp.Count - 1)
                {
                    DictionaryAdd(m_ChannelPrevId, channelIdListTemp[i], channelIdListTemp[i - 1] + m_ClassMaxId);
                    DictionaryAdd(m_ChannelNextId, channelIdListTemp[i], channelIdListTemp[i + 1] + m_ClassMaxId);
                }
                if (i > 0 && i == channelIdListTemp.Count - 1)
                {
                    DictionaryAdd(m_ChannelPrevId, channelIdListTemp[i], channelIdListTemp[i - 1] + m_ClassMaxId);
                    DictionaryAdd(m_ChannelNextId, channelIdListTemp[i], 0);
                }
            }


        }


        /// <summary>
        /// 字典添加帮助方法
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        private void DictionaryAdd(Dictionary<int, int> dic, int key, int value)
        {
            // Keeps the first value for a key and ignores later ones, so a repeated ChannelID does
            // not throw on Add.
            if (!dic.ContainsKey(key))
            {
                dic.Add(key, value);
            }
        }

    }
}
