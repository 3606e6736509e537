/*
 * Describes a node in a category tree by its ID, parent ID, sort order and depth, and makes nodes
 * sortable by sort order through IComparable.
 */
using System;

namespace DradeZo.SiteFactory.Model.Category
{
    /// <summary>
    /// 树形分类的节点：节点ID、父节点ID（根节点为其自身）、排序和在树中的深度；按排序比较
    /// </summary>
    public class BaseCategoryInfo : IComparable<BaseCategoryInfo>
    {
        #region 属性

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
        /// 父节点ID（根节点为其自身的ID，添加时 -1 表示新的根节点）
        /// </summary>
        public int ParentId
        {
            get { return m_ParentId; }
            set { m_ParentId = value; }
        }

        private int m_OrderId;
        /// <summary>
        /// 排序
        /// </summary>
        public int OrderId
        {
            get { return m_OrderId; }
            set { m_OrderId = value; }
        }

        private int m_Depth;
        /// <summary>
        /// 在树中的深度（根为 0）
        /// </summary>
        public int Depth
        {
            get { return m_Depth; }
            set { m_Depth = value; }
        }

        #endregion

        /// <summary>
        /// 按排序比较
        /// </summary>
        public int CompareTo(BaseCategoryInfo other)
        {
            // Compares OrderId only. Nodes with OrderId 3 and 5 give a negative result. Equal
            // OrderIds give 0 whatever their NodeId or Depth. Any node sorts after null.
            return other == null ? 1 : m_OrderId.CompareTo(other.m_OrderId);
        }
    }
}
