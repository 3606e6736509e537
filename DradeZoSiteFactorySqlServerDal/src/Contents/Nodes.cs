using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Contents;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.SqlServerDal.Contents
{
    /// <summary>
    /// 数据访问类:栏目（PE_Nodes）
    /// </summary>
    public class Nodes : INodes
    {
        #region INodes 成员

        public NodeInfo GetNodeById(int nodeId)
        {
            IList<NodeInfo> list = GetList("SELECT * FROM PE_Nodes WHERE NodeID = @Value", DbType.Int32, nodeId);
            return list.Count > 0 ? list[0] : new NodeInfo(true);
        }

        public IList<NodeInfo> GetNodesList()
        {
            return GetList("SELECT * FROM PE_Nodes ORDER BY RootID, OrderID", DbType.Int32, 0);
        }

        public IList<NodeInfo> GetNodesListByParentId(int parentId)
        {
            return GetList("SELECT * FROM PE_Nodes WHERE ParentID = @Value ORDER BY OrderID, NodeID", DbType.Int32, parentId);
        }

        public IList<NodeInfo> GetNodesListBySearchNodeName(string nodeName)
        {
            return GetList("SELECT * FROM PE_Nodes WHERE NodeName LIKE '%' + @Value + '%' ORDER BY RootID, OrderID", DbType.String, nodeName);
        }

        #endregion

        #region 私有方法

        private static IList<NodeInfo> GetList(string strSql, DbType dbType, object value)
        {
            IList<NodeInfo> list = new List<NodeInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, new Parameters("@Value", dbType, value)))
            {
                while (rdr.Read())
                {
                    list.Add(GetInfoFromRdr(rdr));
                }
            }
            return list;
        }

        private static NodeInfo GetInfoFromRdr(NullableDataReader rdr)
        {
            var nodeInfo = new NodeInfo();
            nodeInfo.NodeId = rdr.GetInt32("NodeID");
            nodeInfo.NodeName = rdr.GetString("NodeName");
            nodeInfo.NodeType = (NodeType)rdr.GetInt32("NodeType");
            nodeInfo.NodeDir = rdr.GetString("NodeDir");
            nodeInfo.NodeIdentifier = rdr.GetString("NodeIdentifier");
            nodeInfo.ParentId = rdr.GetInt32("ParentID");
            nodeInfo.ParentPath = rdr.GetString("ParentPath");
            nodeInfo.ParentDir = rdr.GetString("ParentDir");
            nodeInfo.Depth = rdr.GetInt32("Depth");
            nodeInfo.RootId = rdr.GetInt32("RootID");
            nodeInfo.Child = rdr.GetInt32("Child");
            nodeInfo.ArrChildId = rdr.GetString("ArrChildID");
            nodeInfo.PrevId = rdr.GetInt32("PrevID");
            nodeInfo.NextId = rdr.GetInt32("NextID");
            nodeInfo.OrderId = rdr.GetInt32("OrderID");
            nodeInfo.Tips = rdr.GetString("Tips");
            nodeInfo.Description = rdr.GetString("Description");
            nodeInfo.PurviewType = rdr.GetInt32("PurviewType");
            nodeInfo.WorkFlowId = rdr.GetInt32("WorkFlowID");
            nodeInfo.IsCreateContentPage = rdr.GetBoolean("IsCreateContentPage");
            nodeInfo.IsCreateListPage = rdr.GetBoolean("IsCreateListPage");
            nodeInfo.ListPageHtmlRule = rdr.GetString("ListPageHtmlRule");
            nodeInfo.ContentPageHtmlRule = rdr.GetString("ContentPageHtmlRule");
            nodeInfo.ListPagePostfix = rdr.GetString("ListPagePostFix");
            nodeInfo.ListPageSavePathType = (ListPagePathType)rdr.GetInt32("ListPageSavePathType");
            nodeInfo.EnableSubDomain = rdr.GetBoolean("EnableSubDomain");
            nodeInfo.SubDomain = rdr.GetString("SubDomain");
            nodeInfo.UploadDir = rdr.GetString("UploadDir");
            nodeInfo.UploadDirRule = rdr.GetString("UpLoadDirRule");
            nodeInfo.DefaultTemplateFile = rdr.GetString("DefaultTemplateFile");
            NodeSettingInfo settings = new Serialize<NodeSettingInfo>().DeserializeField(rdr.GetString("Settings"));
            if (settings != null)
            {
                nodeInfo.Settings = settings;
            }
            return nodeInfo;
        }

        #endregion
    }
}
