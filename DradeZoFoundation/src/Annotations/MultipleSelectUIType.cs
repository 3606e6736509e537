/*
 * Interface types for a multiple-select field, numbered implicitly from 0; CheckBox (1) and
 * Checkbox (2) are distinct members.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 多选字段的界面类型
    /// </summary>
    public enum MultipleSelectUIType
    {
        CheckBoxList,
        CheckBox,
        Checkbox,
        CheckBoxLinkage,
        FontAwesomeStackedRadioBox,
        Grid,
        GridWindow,
        ModuleSelector,
        List,
        CheckBoxes
    }
}
