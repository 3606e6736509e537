/*
 * Rendering choices for a BooleanAttribute field; Default is the zero value, so an attribute that
 * never sets UIType gets Default.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 布尔字段的界面类型
    /// </summary>
    public enum BooleanUIType
    {
        Default,
        CheckBox,
        Checkbox,
        IndependentCheckbox,
        ButtonCheckBox,
        VerticalButtonCheckBox,
        CheckBoxList,
        RadioBox,
        RadioButton,
        RadioList,
        DropDownList,
        SelectList,
        Switch,
        OnOrOff,
        Sequence
    }
}
