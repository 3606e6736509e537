using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.Contents
{
    /// <summary>
    /// 专题树的一行：所有专题（Id -1）、专题类别或专题
    /// </summary>
    public class SpecialTree
    {
        /// <summary>
        /// 专题ID，专题类别时为类别ID，所有专题为 -1
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 是否为专题类别
        /// </summary>
        public bool IsSpecialCategory { get; set; }

        /// <summary>
        /// 树形线条
        /// </summary>
        public TreeLineType TreeLineType { get; set; }
    }
}
