using System.Collections.Generic;

namespace DradeZo.Framework.Controls
{
    /// <summary>
    /// 每种验证类型的正则表达式和默认错误提示。表达式在服务器端和浏览器的脚本里都要用，
    /// 所以只用两边都认的写法；验证器要求整个输入都匹配，表达式里不写 ^ 和 $；
    /// 两边都取最左边的分支，所以分支里长的写在前面。
    /// </summary>
    public static class ValidateTypeHelper
    {
        private static readonly Dictionary<ValidateType, string[]> s_Rules = new Dictionary<ValidateType, string[]>
        {
            { ValidateType.All, new[] { @"[\s\S]*", "输入的内容不正确" } },
            { ValidateType.Date, new[] { @"\d{4}[-/](1[0-2]|0?[1-9])[-/](3[01]|[12]\d|0?[1-9])( (2[0-3]|[01]?\d):[0-5]?\d(:[0-5]?\d)?)?", "请输入正确的日期，如 2008-08-08" } },
            { ValidateType.Email, new[] { @"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*", "请输入正确的Email地址" } },
            { ValidateType.Field, new[] { @"[a-zA-Z_][a-zA-Z0-9_]*", "只能输入字母、数字和下划线，并以字母或下划线开头" } },
            { ValidateType.IdCard, new[] { @"\d{17}[\dxX]|\d{15}", "请输入正确的身份证号码" } },
            { ValidateType.IP, new[] { @"((25[0-5]|2[0-4]\d|1?\d?\d)\.){3}(25[0-5]|2[0-4]\d|1?\d?\d)", "请输入正确的IP地址" } },
            { ValidateType.Mobile, new[] { @"0?1\d{10}", "请输入正确的手机号码" } },
            { ValidateType.Money, new[] { @"\d+(\.\d+)?", "请输入正确的金额或小数" } },
            { ValidateType.Number, new[] { @"-?\d+", "请输入整数" } },
            { ValidateType.PositiveNum, new[] { @"[1-9]\d*", "请输入正整数" } },
            { ValidateType.QQ, new[] { @"[1-9]\d{4,10}", "请输入正确的QQ号码" } },
            { ValidateType.Telephone, new[] { @"(\d{3,4}-)?\d{7,8}(-\d{1,4})?", "请输入正确的电话号码，如 010-12345678" } },
            { ValidateType.Url, new[] { @"(https?|ftp)://[\w-]+(\.[\w-]+)*(:\d+)?(/[\w\-./?%&=+#~@:,;]*)?", "请输入正确的网址，如 http://www.example.com" } },
            { ValidateType.ZipCode, new[] { @"\d{6}", "请输入正确的邮政编码" } }
        };

        /// <summary>
        /// 验证类型的正则表达式
        /// </summary>
        public static string GetRegularExpression(ValidateType type)
        {
            return s_Rules[type][0];
        }

        /// <summary>
        /// 验证类型的默认错误提示
        /// </summary>
        public static string GetErrorMessage(ValidateType type)
        {
            return s_Rules[type][1];
        }
    }
}
