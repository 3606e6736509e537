using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Models;

/// <summary>
/// 自定义树
/// </summary>
public class TreeMoldNode : TreeParentNode
{
    /// <summary>
    /// 内容模型名称
    /// </summary>
    public string MoldName { get; set; }

    /// <summary>
    /// 节点类型
    /// </summary>
    public int NodeType { get; set; }

    /// <summary>
    /// 模型类型
    /// </summary>
    public int MoldType { get; set; }
}
