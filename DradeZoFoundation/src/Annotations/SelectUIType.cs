/*
 * Interface types for a selection field, numbered implicitly from DropDownList = 0; names that
 * differ only in case or wording, such as CheckBoxList and CheckboxList or Radio and RadioButton,
 * stay distinct values.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 选择类字段的界面类型
    /// </summary>
    public enum SelectUIType
    {
        DropDownList,
        Select,
        SelectList,
        Option,
        RadioButtonList,
        RadioButton,
        Radio,
        RadioList,
        RadioGroup,
        DynamicEnumRadioGroup,
        CheckBox,
        CheckBoxList,
        CheckboxList,
        ComboBox,
        EnhancedDropDownList,
        SearchableDropDownList,
        FontAwesomeStackedRadioBox,
        IconList,
        MultipleNodeSelect,
        TagsInput,
        ExclusiveRadio
    }
}
