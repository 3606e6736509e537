/*
 * Turns each source guest book kind into a child node under the guest book channel's node in the
 * target PE_Nodes table, and records which node each kind became. Upgrade gathers the channel, the
 * model id and the current maximum node id, and reads the class maximum, which must already be in
 * AppDomain data. It then runs the base upgrade so InsertRecord writes one node per kind, and
 * updates the parent node's child list. The finished KindID-to-NodeID dictionary, with kind 0
 * mapped to the channel node, is published in AppDomain data under GuestKindIdToNodeId.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Text;
using Microsoft.Win32;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;

namespace SiteFactory.UpgradeDatabase
{
    public class GuestBookNode : AbstractTable
    {
        /// <summary>
        /// Source ChannelID of the guest book channel. The parent node id is this value plus
        /// m_MaxClassId.
        /// </summary>
        int m_GuestBookChannelId;
        /// <summary>
        /// Highest NodeID in the target, raised by one per inserted kind so that new nodes take
        /// consecutive ids.
        /// </summary>
        int m_MaxNodeId;
        int m_MaxClassId;

        string m_GuestBookDir;

        int m_RootId;//客户留言父节点ID
        /// <summary>
        /// 要升级的留言类别数
        /// </summary>
        int m_Count = 0;

        /// <summary>
        /// 1-based position of the current row. It is compared with 1 and with m_Count to leave
        /// PrevID or NextID at 0 on the first and last nodes.
        /// </summary>
        int m_Index = 1;

        int m_ModelId;

        /// <summary>
        /// Key为留言类别ID，Value为留言节点ID
        /// </summary>
        private Dictionary<int, int> m_GuestKindIdToNodeId;
        public GuestBookNode()
        {
            m_GuestKindIdToNodeId = new Dictionary<int, int>();
        }

        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级留言类别....\r\n");
            InitGuestBookChannelId();
            InitModelId();

            m_MaxNodeId = GetNodeMaxId();
            // Unboxing requires ClassMaxId to be present in AppDomain data as an int before this
            // runs.
            m_MaxClassId = (int)AppDomain.CurrentDomain.GetData("ClassMaxId");
            // m_Count must equal the number of rows InsertRecord receives, or the last node's
            // NextID will not come out as 0.
            m_Count = this.NumberToUpgrade;

            bool bResult = base.Upgrade();
            // Runs after base.Upgrade so the dictionary already holds every kind's node. It also
            // runs before key 0 is added, so the channel node appears in its own arrChildID only
            // once.
            UpdateRootGuestNode();
            // Kind id 0 resolves to the channel node itself.
            m_GuestKindIdToNodeId.Add(0, m_GuestBookChannelId + m_MaxClassId);
            AppDomain.CurrentDomain.SetData("GuestKindIdToNodeId", m_GuestKindIdToNodeId);
            return bResult;
        }

        public override string NewTableName
        {
            get
            {
                return "PE_GuestKind";
            }
        }

        protected override string CountCommandText
        {
            get
            {
                return "SELECT COUNT(*) FROM PE_GuestKind";
            }
        }

        protected override string SelectCommandText
        {
            get
            {
                return "SELECT * FROM PE_GuestKind ORDER BY OrderID ASC";
            }
        }

        protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
        {
            // Example: channel 4 and a class maximum of 120 give parent 124, the same offset
            // AnnounceTable uses.
            int parentId = m_GuestBookChannelId + m_MaxClassId;
            int nodeId = m_MaxNodeId + 1;
            // Example: a maximum node of 200 and 3 kinds give nodes 201, 202 and 203. Node 201
            // gets PrevID 0 and NextID 202, and node 203 gets PrevID 202 and NextID 0.
            int prevId = (m_Index == 1) ? 0 : nodeId - 1;
            int nextId = (m_Index == m_Count) ? 0 : nodeId + 1;
            m_Index++;
            m_MaxNodeId++;

            // NodeIdentifier is the channel directory, a dot and the kind name. A null directory
            // yields just the dot and the name.
            string path = m_GuestBookDir + "." + rdrSource.GetString("KindName");
            path = path.Replace("'", "''");//数据库处理data.add包含'的问题
            string parentDir = (m_GuestBookDir ?? string.Empty).Replace("'", "''");

            // Each node sits at depth 1 under the channel node. ParentPath is set to the parent id
            // and RootID is taken from the channel's OrderID. arrChildID holds only the node's own
            // id, and NodeDir, NodeName and Description come from the kind row.
            cmdTarget.CommandText = "INSERT [dbo].[PE_Nodes] ([NodeID], [NodeIdentifier], [NodeType], [ParentID], [ParentPath], [Depth], [RootID], [Child], [arrChildID], [PrevID], [NextID], [OrderID], [NodeDir], [ParentDir], [NodeName], [Tips], [Description], [NodePicUrl], [Meta_Keywords], [Meta_Description], [ShowOnMenu], [ShowOnPath], [ShowOnMap], [ShowOnList_Index], [ShowOnList_Parent], [PurviewType], [Creater], [InheritPurviewFromParent], [WorkFlowID], [HitsOfHot], [OpenType], [ItemCount], [ItemChecked], [CommentCount], [Custom_Content], [IsCreateListPage], [IsCreateContentPage], [AutoCreateHtmlType], [ContentPageHtmlRule], [ListPageHtmlRule], [ItemAspxFileName], [RelateNode], [RelateSpecial], [DefaultTemplateFile], [ContainChildTemplateFile], [ItemOpenType], [ItemListOrderType], [UpLoadDirRule], [LinkUrl], [Settings], [ListPagePostFix], [ListPageSavePathType]) VALUES (" +
            nodeId + ", N'" + path + "', 1, " + parentId + ", N'" + parentId + "', 1, " + m_RootId + ", 0, N'" + nodeId + "', " + prevId + ", " + nextId + ", " + rdrSource.GetInt32("OrderID") + "," + rdrSource.GetInsertString("KindName") + ", N'/" + parentDir + "/', "+rdrSource.GetInsertString("KindName")+", N'', "+ rdrSource.GetInsertString("ReadMe")+", N'', N'', N'', 1, 1, 1, 1, 1, 0, N'', 0, 1, 0, 0, 0, 0, 0, N'', 0, 0, 0, N'/', N'', N'', N'', N'', N'/栏目页模板/默认留言子栏目列表模板.html', N'/栏目页模板/默认留言子栏目列表模板.html', 0, 0, NULL, N'', N'<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<q1:NodeSettingInfo xmlns:q1=\"http://www.cms-vendor.example\">\r\n  <q1:EnableAddWhenHasChild>true</q1:EnableAddWhenHasChild>\r\n  <q1:EnableProtect>true</q1:EnableProtect>\r\n  <q1:EnableComment>true</q1:EnableComment>\r\n  <q1:EnableTouristsComment>true</q1:EnableTouristsComment>\r\n  <q1:CommentNeedCheck>false</q1:CommentNeedCheck>\r\n  <q1:PresentExp>0</q1:PresentExp>\r\n  <q1:DefaultItemPoint>0</q1:DefaultItemPoint>\r\n  <q1:DefaultItemChargeType>0</q1:DefaultItemChargeType>\r\n  <q1:DefaultItemPitchTime>0</q1:DefaultItemPitchTime>\r\n  <q1:DefaultItemReadTimes>0</q1:DefaultItemReadTimes>\r\n  <q1:DefaultItemDividePercent>0</q1:DefaultItemDividePercent>\r\n  <q1:AutoUpdatePages>0</q1:AutoUpdatePages>\r\n</q1:NodeSettingInfo>', N'', 0)\r\n";

            cmdTarget.ExecuteNonQuery();

            // Links the new node to the guest book model with an empty default template.
            cmdTarget.CommandText = "INSERT INTO PE_Nodes_Model_Template (NodeID,ModelID,DefaultTemplateFile) VALUES(" + nodeId + "," + m_ModelId + ",N'')";
            cmdTarget.ExecuteNonQuery();
            // Dictionary.Add throws on a repeated KindID, so each source kind id must be unique.
            m_GuestKindIdToNodeId.Add(rdrSource.GetInt32("KindID"), nodeId);
        }

        //初始化客户留言通道ID
        protected void InitGuestBookChannelId()
        {
            // Uses the first channel with ModuleType 4. If none is found or the query fails, the
            // channel id, directory and root id keep their defaults of 0, null and 0.
            DbCommand commandSource = ConnSource.CreateCommand();
            commandSource.CommandText = "SELECT * FROM PE_Channel WHERE ModuleType=4";
            try
            {
                ConnSource.Open();
                using (NullableDataReader rdrSource = new NullableDataReader(commandSource.ExecuteReader()))
                {
                    if (rdrSource.Read())
                    {
                        m_GuestBookChannelId = rdrSource.GetInt32("ChannelID");
                        AppDomain.CurrentDomain.SetData("GuestBookChannelId", m_GuestBookChannelId);
                        m_GuestBookDir = rdrSource.GetString("ChannelDir");
                        m_RootId = rdrSource.GetInt32("OrderID");
                    }
                }
            }
            catch { }
            finally
            {
                ConnSource.Close();
            }
        }

        private void InitModelId()
        {
            DbCommand commandTarget = ConnTarget.CreateCommand();
            commandTarget.CommandText = "SELECT ModelID FROM PE_Model WHERE [TableName]='PE_U_GuestBook'";
            try
            {
                ConnTarget.Open();
                object result = commandTarget.ExecuteScalar();
                // A missing model leaves m_ModelId at 0.
                if (result != null)
                {
                    m_ModelId = (int)result;
                }
            }
            catch { }
            finally
            {
                ConnTarget.Close();
            }
        }

        //获取节点目标数据库节点最大ID
        private int GetNodeMaxId()
        {
            DbCommand commandTarget = ConnTarget.CreateCommand();
            commandTarget.CommandText = "SELECT Max(NodeID) FROM PE_Nodes";
            try
            {
                ConnTarget.Open();
                // The finally block closes the connection after the value has been computed, and
                // any failure returns 0.
                return CLng(commandTarget.ExecuteScalar());
            }
            catch
            {
                return 0;
            }
            finally
            {
                ConnTarget.Close();
            }
        }

        //更新客户留言根节点
        private void UpdateRootGuestNode()
        {
            DbCommand commandTarget = ConnTarget.CreateCommand();
            try
            {
                ConnTarget.Open();
                // Example: parent 124 with kinds at nodes 201 and 202 gives arrChildID
                // '124,201,202'. Child is set to m_Count, the row count, not the dictionary size.
                int nodeId = m_GuestBookChannelId + m_MaxClassId;
                StringBuilder sb = new StringBuilder();
                sb.Append(nodeId);
                foreach (int kindId in m_GuestKindIdToNodeId.Keys)
                {
                    sb.Append("," + m_GuestKindIdToNodeId[kindId]);
                }
                commandTarget.CommandText = "UPDATE PE_Nodes SET Child=" + m_Count + ",arrChildID='" + sb.ToString() + "' WHERE NodeId=" + nodeId;
                commandTarget.ExecuteNonQuery();
                // Also links the channel node to the guest book model. Any error here is
                // swallowed, and the connection is still closed in finally.
                commandTarget.CommandText = "INSERT INTO PE_Nodes_Model_Template (NodeID,ModelID,DefaultTemplateFile) VALUES(" + nodeId + "," + m_ModelId + ",N'')";
                commandTarget.ExecuteNonQuery();

            }
            catch { }
            finally
            {
                ConnTarget.Close();
            }
        }
    }
}
