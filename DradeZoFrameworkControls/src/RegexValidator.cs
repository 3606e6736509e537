/*
 * Validates input against a regular expression that is chosen by an enumerated category rather
 * than typed in. The category is stored in ViewState. On every load, the validation expression,
 * and the error message if none is set, are taken from a helper keyed by that category.
 */
using System;
using System.ComponentModel;
using System.Web.UI.WebControls;

namespace DradeZo.Framework.Controls
{
    [System.Web.UI.ToolboxData("<{0}:RegexValidator ID=\"Vreg\" runat=\"server\"></{0}:RegexValidator>")]
    public class RegexValidator : RegularExpressionValidator
    {
        [DefaultValue(""), Description("对数据的验证类型"), Localizable(true), Category("自定义")]
        public ValidateType ValidateType
        {
            get
            {
                // A value read back from ViewState survives postbacks; if it was never set, the
                // getter reports All.
                object obj = ViewState["ValidateType"];
                if (obj != null)
                    return (ValidateType)obj;
                return ValidateType.All;
            }
            set
            {
                ViewState["ValidateType"] = value;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // This runs on every load and overwrites ValidationExpression, so an expression set in
            // markup is replaced by the category's pattern.
            ValidationExpression = ValidateTypeHelper.GetRegularExpression(ValidateType);
            // The error message is filled only when it is empty, so a message set on the control
            // is kept.
            if (string.IsNullOrEmpty(ErrorMessage))
            {
                ErrorMessage = ValidateTypeHelper.GetErrorMessage(ValidateType);
            }
        }
    }

    /// <summary>
    /// The categories map to patterns and messages through ValidateTypeHelper; All is the value
    /// returned when none was stored.
    /// </summary>
    public enum ValidateType
    {
        /// <summary>
        /// 所有验证类型
        /// </summary>
        All = 0,
        /// <summary>
        /// 日期类型
        /// </summary>
        Date = 1,
        /// <summary>
        /// Email格式验证
        /// </summary>
        Email = 2,
        Field = 3,
        /// <summary>
        /// 身份证验证
        /// </summary>
        IdCard = 4,
        /// <summary>
        /// IP格式验证
        /// </summary>
        IP = 5,
        /// <summary>
        /// 手机号验证
        /// </summary>
        Mobile = 6,
        /// <summary>
        /// 价格或者小数类验证
        /// </summary>
        Money = 7,
        /// <summary>
        /// 整数类型验证
        /// </summary>
        Number = 8,
        /// <summary>
        /// 正整数类型验证
        /// </summary>
        PositiveNum = 9,
        /// <summary>
        /// QQ号码验证
        /// </summary>
        QQ = 10,
        /// <summary>
        /// 座机号码验证
        /// </summary>
        Telephone = 11,
        /// <summary>
        /// URL格式验证
        /// </summary>
        Url = 12,
        /// <summary>
        /// 邮政编码验证
        /// </summary>
        ZipCode = 13
    }

}
