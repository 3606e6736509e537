using System;

namespace DradeZo.Modules.ContentManage.Business;

/// <summary>
/// 外部链接清除字段
/// 1.在内容模型的分组的字段中，设置ClearMatch为此特性的模型类型的对应的字段名
/// 2.编辑内容的模型中，字段处理时，当判断是外部链接时，应当清除这些特定字段
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class ExternalLinkClearFieldAttribute : Attribute
{
    /// <summary>
    /// 构造外部链接清除字段特性
    /// </summary>
    /// <param name="isHtml">是否为Html编辑器</param>
    public ExternalLinkClearFieldAttribute(bool isHtml = false)
    {
        // Defaults to false, so a bare [ExternalLinkClearField] marks a plain, non-HTML field.
        IsHtml = isHtml;
    }

    //keyword后面加上ishtml参数这个字段 在后台管理内容前台显示的时候判断这个字段是否是Html编辑器 是的话就进行清空处理 不然会出现相应错误
    public bool IsHtml { get; set; }
}
