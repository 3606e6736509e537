using System.ComponentModel.DataAnnotations.Schema;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 嵌套集合（左右值）树的节点：子孙节点的左右值都在祖先节点的左右值之间，Depth 为层级（根为 0）
    /// </summary>
    public abstract class NestedTree
    {
        /// <summary>
        /// 父节点Id，由左右值算出，不存入数据库
        /// </summary>
        [NotMapped]
        public virtual int? ParentId { get; set; }

        /// <summary>
        /// 左值
        /// </summary>
        public int Left { get; set; }

        /// <summary>
        /// 右值
        /// </summary>
        public int Right { get; set; }

        /// <summary>
        /// 层级
        /// </summary>
        public int Depth { get; set; }

        /// <summary>
        /// 是否叶子节点（没有子节点：右值紧接左值）
        /// </summary>
        [NotMapped]
        public bool IsLeaf => Right - Left == 1;
    }
}
