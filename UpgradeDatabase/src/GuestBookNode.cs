/*
 * Turns guest book kinds from the source PE_GuestKind table into child nodes of the guest book
 * channel node in the target PE_Nodes. Upgrade first gathers shared state: the source channel with
 * ModuleType 4 (its ID, directory and OrderID), the guest book model ID, the current highest
 * NodeID and the ClassMaxId that must already be stored in the AppDomain. Each kind row handed to
 * InsertRecord gets the next NodeID, a PE_Nodes row linked to its neighbours and a model template
 * row, and its KindID is mapped to that NodeID. Afterwards the root node's child list is
 * rewritten, and the KindID-to-NodeID map, with 0 standing for the root, is stored in the
 * AppDomain under GuestKindIdToNodeId.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;


namespace UpgradeDatabase
{
	public class GuestBookNode : AbstractTable
	{
		public GuestBookNode()
		{
			m_GuestKindIdToNodeId = new Dictionary<int, int>();
		}

		public override bool Upgrade()
		{
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***" + "升级留言类别....\r\n");
			InitGuestBookChannelId();
			InitModelId();
			m_MaxNodeId = GetNodeMaxId();
			// The unboxing cast throws if ClassMaxId was never set, because GetData then returns
			// null; the root node ID is the channel ID offset by this value.
			m_MaxClassId = (int)AppDomain.CurrentDomain.GetData("ClassMaxId");
			// m_Count is the planned number of rows: InsertRecord compares against it to give the
			// last node NextID 0, and UpdateRootGuestNode writes it as the root's Child count.
			m_Count = NumberToUpgrade;
			bool bResult = base.Upgrade();

			UpdateRootGuestNode();
			// Key 0 is added only after UpdateRootGuestNode, so the root does not appear a second
			// time in its own arrChildID.
			m_GuestKindIdToNodeId.Add(0, m_GuestBookChannelId + m_MaxClassId);
			AppDomain.CurrentDomain.SetData("GuestKindIdToNodeId", m_GuestKindIdToNodeId);

			return bResult;
		}

		public override string NewTableName
		{
			get { return "PE_GuestKind"; }
		}

		protected override String CountCommandText
		{
			get { return "SELECT COUNT(*) FROM PE_GuestKind"; }
		}

		protected override String SelectCommandText
		{
			get { return "SELECT * FROM PE_GuestKind ORDER BY OrderID ASC"; }
		}

		protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
		{
			// Example: with m_MaxNodeId 100 and three kinds, the nodes get IDs 101, 102 and 103,
			// with PrevID/NextID of 0/102, 101/103 and 102/0; neighbours are assumed to have
			// consecutive IDs.
			int iRootID = m_GuestBookChannelId + m_MaxClassId;
			int iNodeID = m_MaxNodeId + 1;
			int iPrevID = ((m_Index == 1) ? 0 : iNodeID - 1);
			int iNextID = ((m_Index == m_Count) ? 0 : iNodeID + 1);
			m_Index++;
			m_MaxNodeId++;
			// NodeIdentifier is the channel directory joined to the kind name with a dot; a null
			// directory yields just "." followed by the name.
			String sParentDir = m_GuestBookDir + "." + rdrSource.GetString("KindName");
			sParentDir = sParentDir.Replace("'", "''");
			// ParentID and ParentPath hold the root node ID and Depth is 1. RootID takes the
			// channel's OrderID, and arrChildID holds only the node's own ID, since a kind has no
			// children.
			cmdTarget.CommandText = "INSERT [dbo].[PE_Nodes] ([NodeID], [NodeIdentifier], [NodeType], [ParentID], [ParentPath], [Depth], [RootID], [Child], [arrChildID], [PrevID], [NextID], [OrderID], [NodeDir], [ParentDir], [NodeName], [Tips], [Description], [NodePicUrl], [Meta_Keywords], [Meta_Description], [ShowOnMenu], [ShowOnPath], [ShowOnMap], [ShowOnList_Index], [ShowOnList_Parent], [PurviewType], [Creater], [InheritPurviewFromParent], [WorkFlowID], [HitsOfHot], [OpenType], [ItemCount], [ItemChecked], [CommentCount], [Custom_Content], [IsCreateListPage], [IsCreateContentPage], [AutoCreateHtmlType], [ContentPageHtmlRule], [ListPageHtmlRule], [ItemAspxFileName], [RelateNode], [RelateSpecial], [DefaultTemplateFile], [ContainChildTemplateFile], [ItemOpenType], [ItemListOrderType], [UpLoadDirRule], [LinkUrl], [Settings], [ListPagePostFix], [ListPageSavePathType]) VALUES ("
				+ iNodeID + ", N'"
				+ sParentDir + "', 1, "
				+ iRootID + ", N'"
				+ iRootID + "', 1, "
				+ m_RootId + ", 0, N'"
				+ iNodeID + "', "
				+ iPrevID + ", " + iNextID + ", "
				+ rdrSource.GetInt32("OrderID") + ","
				+ rdrSource.GetInsertString("KindName") + ", N'/"
				+ (m_GuestBookDir ?? "").Replace("'", "''") + "/', "
				+ rdrSource.GetInsertString("KindName") + ", N'', "
				+ rdrSource.GetInsertString("ReadMe") + ", N'', N'', N'', 1, 1, 1, 1, 1, 0, N'', 0, 1, 0, 0, 0, 0, 0, N'', 0, 0, 0, N'/', N'', N'', N'', N'', N'/栏目页模板/默认留言子栏目列表模板.html', N'/栏目页模板/默认留言子栏目列表模板.html', 0, 0, NULL, "
				+ "N'', N'<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<q1:NodeSettingInfo xmlns:q1=\"http://www.dradezo.net\">\r\n  <q1:EnableAddWhenHasChild>true</q1:EnableAddWhenHasChild>\r\n  <q1:EnableProtect>true</q1:EnableProtect>\r\n  <q1:EnableComment>true</q1:EnableComment>\r\n  <q1:EnableTouristsComment>true</q1:EnableTouristsComment>\r\n  <q1:CommentNeedCheck>false</q1:CommentNeedCheck>\r\n  <q1:PresentExp>0</q1:PresentExp>\r\n  <q1:DefaultItemPoint>0</q1:DefaultItemPoint>\r\n  <q1:DefaultItemChargeType>0</q1:DefaultItemChargeType>\r\n  <q1:DefaultItemPitchTime>0</q1:DefaultItemPitchTime>\r\n  <q1:DefaultItemReadTimes>0</q1:DefaultItemReadTimes>\r\n  <q1:DefaultItemDividePercent>0</q1:DefaultItemDividePercent>\r\n  <q1:AutoUpdatePages>0</q1:AutoUpdatePages>\r\n</q1:NodeSettingInfo>', "
				+ "N'', 0)\r\n";
			cmdTarget.ExecuteNonQuery();
			cmdTarget.CommandText = "INSERT INTO PE_Nodes_Model_Template (NodeID,ModelID,DefaultTemplateFile) VALUES("
				+ iNodeID + ","
				+ m_ModelId + ",N'')";
			cmdTarget.ExecuteNonQuery();

			// Dictionary.Add throws ArgumentException on a repeated KindID.
			m_GuestKindIdToNodeId.Add(rdrSource.GetInt32("KindID"), iNodeID);
		}


		private int m_GuestBookChannelId;
		private int m_MaxNodeId;
		private int m_MaxClassId;
		private String m_GuestBookDir;
		private int m_RootId;
		/// <summary>
		/// 1-based position of the row being inserted; it is compared with 1 and m_Count to find
		/// the first and last node.
		/// </summary>
		private int m_Index = 1;
		private int m_Count;
		private int m_ModelId;
		private Dictionary<int, int> m_GuestKindIdToNodeId;

		/// <summary>
		/// Reads the first channel with ModuleType 4. If none exists or the query fails, the ID,
		/// directory and OrderID keep their defaults of 0, null and 0, and nothing is stored under
		/// GuestBookChannelId.
		/// </summary>
		protected void InitGuestBookChannelId()
		{
			DbCommand cmdSource = ConnSource.CreateCommand();
			cmdSource.CommandText = "SELECT * FROM PE_Channel WHERE ModuleType=4";
			try
			{
				ConnSource.Open();
				using (NullableDataReader rdr81Source = new NullableDataReader(cmdSource.ExecuteReader()))
				{
					if (rdr81Source.Read())
					{
						m_GuestBookChannelId = rdr81Source.GetInt32("ChannelID");
						AppDomain.CurrentDomain.SetData("GuestBookChannelId", m_GuestBookChannelId);
						m_GuestBookDir = rdr81Source.GetString("ChannelDir");
						m_RootId = rdr81Source.GetInt32("OrderID");
					}
				}
			}
			catch { }
			finally { ConnSource.Close(); }
		}
		/// <summary>
		/// A missing PE_U_GuestBook model leaves m_ModelId at 0, and so does a result that is not
		/// an int, because the cast's exception is swallowed.
		/// </summary>
		private void InitModelId()
		{
			DbCommand cmdTarget = ConnTarget.CreateCommand();
			cmdTarget.CommandText = "SELECT ModelID FROM PE_Model WHERE [TableName]='PE_U_GuestBook'";
			try
			{
				ConnTarget.Open();
				object objResult = cmdTarget.ExecuteScalar();
				if (objResult != null)
				{
					m_ModelId = (int)objResult;
				}
			}
			catch
			{
			}
			finally { ConnTarget.Close(); }
		}

		/// <summary>
		/// Any failure returns 0, so new NodeIDs then start at 1.
		/// </summary>
		private int GetNodeMaxId()
		{
			DbCommand cmd = ConnTarget.CreateCommand();
			cmd.CommandText = "SELECT Max(NodeID) FROM PE_Nodes";
			try
			{
				ConnTarget.Open();
                return CLng(cmd.ExecuteScalar());
			}
			catch { return 0; }
			finally { ConnTarget.Close(); }
		}

		/// <summary>
		/// arrChildID lists the root's own ID first, then each mapped NodeID in the dictionary's
		/// enumeration order; the root also gets a model template row, and any failure is
		/// swallowed.
		/// </summary>
		private void UpdateRootGuestNode()
		{
			DbCommand cmd = ConnTarget.CreateCommand();
			try
			{
				ConnTarget.Open();
				int iRootID = m_GuestBookChannelId + m_MaxClassId;
				StringBuilder arrChildID = new StringBuilder();
				arrChildID.Append(iRootID);
				foreach (int iGuestKindID in m_GuestKindIdToNodeId.Keys)
				{
					arrChildID.Append("," + m_GuestKindIdToNodeId[iGuestKindID]);
				}
				cmd.CommandText = "UPDATE PE_Nodes SET Child="
					+ m_Count + ",arrChildID='" + arrChildID.ToString() + "' "
					+ " WHERE NodeId=" + iRootID;
				cmd.ExecuteNonQuery();
				cmd.CommandText = "INSERT INTO PE_Nodes_Model_Template (NodeID,ModelID,DefaultTemplateFile) VALUES("
							+ iRootID + ","
							+ m_ModelId + ",N'')";
				cmd.ExecuteNonQuery();
			}
			catch
			{
			}
			finally
			{ ConnTarget.Close(); }
		}
	}
}
