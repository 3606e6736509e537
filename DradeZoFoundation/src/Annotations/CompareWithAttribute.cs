/*
 * Declares a check that compares this property with the one named by OtherProperty, using the
 * given operator and data type. It derives from Attribute, not BaseAttribute, so it has no display
 * settings, and ErrorMessage can be set only by named argument.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 与另一字段比较的验证
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class CompareWithAttribute : Attribute
    {
        /// <summary>
        /// Passing only the other property's name gives an Equal string comparison that lets null
        /// values pass.
        /// </summary>
        public CompareWithAttribute(string otherProperty, ValidationCompareOperator compareOperator = ValidationCompareOperator.Equal, ValidationDataType dataType = ValidationDataType.String, bool allowNull = true)
        {
            OtherProperty = otherProperty;
            Operator = compareOperator;
            DataType = dataType;
            AllowNull = allowNull;
        }

        /// <summary>
        /// 比较的字段
        /// </summary>
        public string OtherProperty { get; set; }
        /// <summary>
        /// 比较运算符
        /// </summary>
        public ValidationCompareOperator Operator { get; set; }
        /// <summary>
        /// 比较的数据类型
        /// </summary>
        public ValidationDataType DataType { get; set; }
        /// <summary>
        /// 值为空时是否通过
        /// </summary>
        public bool AllowNull { get; set; }
        /// <summary>
        /// 比较不成立时的提示
        /// </summary>
        public string ErrorMessage { get; set; }
    }
}
