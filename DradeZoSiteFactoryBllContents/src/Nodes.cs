using System;
using System.Collections.Generic;
using System.Text;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Contents;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.Bll.Contents
{
    /// <summary>
    /// 栏目：栏目的查询（读缓存）、导航、审核流程、投稿权限与上传目录
    /// </summary>
    public sealed class Nodes
    {
        private Nodes() { }

        private static readonly INodes dal = DataAccess.CreateNodes();

        private const string CacheKey = "CK_Contents_NodeList";

        #region 查

        /// <summary>
        /// 取得栏目（读数据库）；没有时 IsNull 为 true
        /// </summary>
        public static NodeInfo GetNodeById(int nodeId)
        {
            return dal.GetNodeById(nodeId);
        }

        /// <summary>
        /// 从缓存取得栏目；没有时 IsNull 为 true
        /// </summary>
        public static NodeInfo GetCacheNodeById(int nodeId)
        {
            foreach (NodeInfo nodeInfo in GetNodesList())
            {
                if (nodeInfo.NodeId == nodeId)
                {
                    return nodeInfo;
                }
            }
            return new NodeInfo(true);
        }

        /// <summary>
        /// 所有栏目（缓存 10 分钟）
        /// </summary>
        public static IList<NodeInfo> GetNodesList()
        {
            var list = SiteCache.Get(CacheKey) as IList<NodeInfo>;
            if (list == null)
            {
                list = dal.GetNodesList();
                SiteCache.Insert(CacheKey, list, 600);
            }
            return list;
        }

        /// <summary>
        /// 所有栏目，前面是表示所有栏目的一行（NodeId -1，名称“所有栏目”），供权限设置的栏目列表用
        /// </summary>
        public static IList<NodeInfo> GetNodesListWithAll()
        {
            var all = new NodeInfo();
            all.NodeId = -1;
            all.NodeName = "所有栏目";
            var list = new List<NodeInfo> { all };
            list.AddRange(GetNodesList());
            return list;
        }

        /// <summary>
        /// 父栏目下的子栏目
        /// </summary>
        public static IList<NodeInfo> GetNodesListByParentId(int parentId)
        {
            return dal.GetNodesListByParentId(parentId);
        }

        /// <summary>
        /// 名称含有关键字的栏目
        /// </summary>
        public static IList<NodeInfo> GetNodesListBySearchNodeName(string nodeName)
        {
            return dal.GetNodesListBySearchNodeName(nodeName);
        }

        /// <summary>
        /// 可以添加内容的栏目（常规栏目）
        /// </summary>
        public static IList<NodeInfo> GetNodeNameForContainerItems()
        {
            IList<NodeInfo> list = new List<NodeInfo>();
            foreach (NodeInfo nodeInfo in GetNodesList())
            {
                if (nodeInfo.NodeType == NodeType.General)
                {
                    list.Add(nodeInfo);
                }
            }
            return list;
        }

        /// <summary>
        /// 绑定了商品模型的栏目
        /// </summary>
        public static IList<NodeInfo> GetShopNodeList()
        {
            IList<NodeInfo> list = new List<NodeInfo>();
            foreach (NodeInfo nodeInfo in GetNodesList())
            {
                if (ModelManager.GetShopModelListByNodeId(nodeInfo.NodeId, true).Rows.Count > 0)
                {
                    list.Add(nodeInfo);
                }
            }
            return list;
        }

        /// <summary>
        /// 由各级父栏目ID（如 "0,3,8"）取得根栏目；没有时 IsNull 为 true
        /// </summary>
        public static NodeInfo GetRootNodeByParentPath(string parentPath)
        {
            foreach (string id in (parentPath ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (id.Trim() != "0")
                {
                    return GetCacheNodeById(Convert.ToInt32(id));
                }
            }
            return new NodeInfo(true);
        }

        /// <summary>
        /// 栏目的审核流程ID，-1 为不需审核（没有此栏目时也为 -1）
        /// </summary>
        public static int GetNodeWorkFlowId(int nodeId)
        {
            NodeInfo nodeInfo = GetCacheNodeById(nodeId);
            return nodeInfo.IsNull ? -1 : nodeInfo.WorkFlowId;
        }

        /// <summary>
        /// 栏目是否可以添加内容（存在且为常规栏目）
        /// </summary>
        public static bool CheckNodePermission(int nodeId)
        {
            NodeInfo nodeInfo = GetCacheNodeById(nodeId);
            return !nodeInfo.IsNull && nodeInfo.NodeType == NodeType.General;
        }

        /// <summary>
        /// 当前会员在栏目中是否有此操作权限
        /// </summary>
        public static bool IsNodePurview(int nodeId, OperateCode operateCode)
        {
            return UserPermissions.AccessCheck(operateCode, nodeId);
        }

        #endregion

        #region 导航与显示

        /// <summary>
        /// 栏目的导航，如 "根节点 >> 新闻 >> 国内"；没有此栏目时为空
        /// </summary>
        public static string ShowNodeNavigation(int nodeId)
        {
            return ShowNodeNavigation(nodeId, null);
        }

        /// <summary>
        /// 栏目的导航，各栏目链接到 url?NodeID=栏目ID（url 为空时不加链接）
        /// </summary>
        public static string ShowNodeNavigation(int nodeId, string url)
        {
            NodeInfo nodeInfo = GetCacheNodeById(nodeId);
            if (nodeInfo.IsNull)
            {
                return string.Empty;
            }
            var sb = new StringBuilder("根节点");
            foreach (NodeInfo node in GetPath(nodeInfo))
            {
                sb.Append(" >> ");
                sb.Append(string.IsNullOrEmpty(url) ? node.NodeName : "<a href=\"" + url + "?NodeID=" + node.NodeId + "\">" + node.NodeName + "</a>");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 从根栏目到栏目的名称，如 "新闻 >> 国内"
        /// </summary>
        public static string ShowNodesAndRootNavigation(int nodeId)
        {
            NodeInfo nodeInfo = GetCacheNodeById(nodeId);
            if (nodeInfo.IsNull)
            {
                return string.Empty;
            }
            var names = new List<string>();
            foreach (NodeInfo node in GetPath(nodeInfo))
            {
                names.Add(node.NodeName);
            }
            return string.Join(" >> ", names.ToArray());
        }

        /// <summary>
        /// 栏目树中一行的树形线条：各级缩进，最后是 ├（后面还有同级栏目）或 └
        /// </summary>
        public static string GetTreeLine(int depth, string parentPath, int nextId, int child)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < depth; i++)
            {
                sb.Append("&nbsp;&nbsp;&nbsp;");
            }
            if (depth > 0)
            {
                sb.Append(nextId > 0 ? "├" : "└");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 栏目树中一行的栏目目录，如 "[news]"；没有目录的栏目为空
        /// </summary>
        public static string GetNodeDir(int child, NodeType nodeType, string nodeDir)
        {
            return string.IsNullOrEmpty(nodeDir) ? string.Empty : "[" + nodeDir + "]";
        }

        #endregion

        #region 上传目录

        /// <summary>
        /// 解析上传目录的规则：{$RootDir} 为根栏目的目录，{$NodeDir} 为栏目的目录，{$Year}、{$Month}、{$Day} 为今天的年、月、日
        /// </summary>
        public static string ResolveUploadDir(NodeInfo nodeInfo, string rule)
        {
            DateTime now = DateTime.Now;
            NodeInfo rootNode = PagePath.GetRootNodeInfo(nodeInfo);
            return (rule ?? string.Empty).Replace("{$RootDir}", rootNode.NodeDir).Replace("{$NodeDir}", nodeInfo.NodeDir)
                .Replace("{$Year}", now.ToString("yyyy")).Replace("{$Month}", now.ToString("MM")).Replace("{$Day}", now.ToString("dd"));
        }

        /// <summary>
        /// 栏目中上传的文件的保存目录：按上传目录的规则解析的目录（以 / 结尾，文件名由调用者加在其后）
        /// </summary>
        public static string UploadPathParse(NodeInfo nodeInfo, string fileName)
        {
            return ResolveUploadDir(nodeInfo, SiteConfig.UploadFilesConfig.UploadFilePathRule).TrimEnd('/') + "/";
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 从根栏目到栏目本身
        /// </summary>
        private static IList<NodeInfo> GetPath(NodeInfo nodeInfo)
        {
            var path = new List<NodeInfo>();
            foreach (string id in (nodeInfo.ParentPath ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                NodeInfo parent = GetCacheNodeById(Convert.ToInt32(id));
                if (!parent.IsNull)
                {
                    path.Add(parent);
                }
            }
            path.Add(nodeInfo);
            return path;
        }

        #endregion
    }
}
