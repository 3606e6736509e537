using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 整数多选
    /// </summary>
    public class IntegerMultipleSelectAttribute : BaseAttribute
    {
        public IntegerMultipleSelectAttribute(string displayName) : base(displayName)
        {
        }
        public IntegerMultipleSelectAttribute(string displayName, MultipleSelectUIType uiType) : base(displayName)
        {
            UIType = uiType;
        }

        /// <summary>
        /// 界面类型
        /// </summary>
        public MultipleSelectUIType UIType { get; set; }
        /// <summary>
        /// 选项所属的控制器（链接到它的管理页）
        /// </summary>
        public string LinkController { get; set; }
        /// <summary>
        /// 可选项一栏的标题
        /// </summary>
        public string SelectableHeader { get; set; }
        /// <summary>
        /// 已选项一栏的标题
        /// </summary>
        public string SelectionHeader { get; set; }

        /// <summary>
        /// 绑定的属性名
        /// </summary>
        public string BindPropertyName { get; set; }
        /// <summary>
        /// 分组名称
        /// </summary>
        public string GroupName { get; set; }
    }
}
