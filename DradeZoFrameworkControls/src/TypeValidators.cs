namespace DradeZo.Framework.Controls
{
    // Each validator below is a RegexValidator fixed to one ValidateType; the pattern and the
    // default message come from ValidateTypeHelper. An empty input passes, as with every
    // regular-expression validator; a RequiredFieldValidator beside it makes the field required.

    /// <summary>日期验证</summary>
    [System.Web.UI.ToolboxData("<{0}:DateValidator ID=\"Vdate\" runat=\"server\"></{0}:DateValidator>")]
    public class DateValidator : RegexValidator
    {
        public DateValidator() { ValidateType = ValidateType.Date; }
    }

    /// <summary>Email格式验证</summary>
    [System.Web.UI.ToolboxData("<{0}:EmailValidator ID=\"Vemail\" runat=\"server\"></{0}:EmailValidator>")]
    public class EmailValidator : RegexValidator
    {
        public EmailValidator() { ValidateType = ValidateType.Email; }
    }

    /// <summary>手机号验证</summary>
    [System.Web.UI.ToolboxData("<{0}:MobileValidator ID=\"Vmobile\" runat=\"server\"></{0}:MobileValidator>")]
    public class MobileValidator : RegexValidator
    {
        public MobileValidator() { ValidateType = ValidateType.Mobile; }
    }

    /// <summary>价格或者小数类验证</summary>
    [System.Web.UI.ToolboxData("<{0}:MoneyValidator ID=\"Vmoney\" runat=\"server\"></{0}:MoneyValidator>")]
    public class MoneyValidator : RegexValidator
    {
        public MoneyValidator() { ValidateType = ValidateType.Money; }
    }

    /// <summary>整数类型验证</summary>
    [System.Web.UI.ToolboxData("<{0}:NumberValidator ID=\"Vnum\" runat=\"server\"></{0}:NumberValidator>")]
    public class NumberValidator : RegexValidator
    {
        public NumberValidator() { ValidateType = ValidateType.Number; }
    }

    /// <summary>正整数类型验证</summary>
    [System.Web.UI.ToolboxData("<{0}:PositiveNumValidator ID=\"Vpnum\" runat=\"server\"></{0}:PositiveNumValidator>")]
    public class PositiveNumValidator : RegexValidator
    {
        public PositiveNumValidator() { ValidateType = ValidateType.PositiveNum; }
    }

    /// <summary>座机号码验证</summary>
    [System.Web.UI.ToolboxData("<{0}:TelephoneValidator ID=\"Vtel\" runat=\"server\"></{0}:TelephoneValidator>")]
    public class TelephoneValidator : RegexValidator
    {
        public TelephoneValidator() { ValidateType = ValidateType.Telephone; }
    }

    /// <summary>URL格式验证</summary>
    [System.Web.UI.ToolboxData("<{0}:UrlValidator ID=\"Vurl\" runat=\"server\"></{0}:UrlValidator>")]
    public class UrlValidator : RegexValidator
    {
        public UrlValidator() { ValidateType = ValidateType.Url; }
    }

    /// <summary>邮政编码验证</summary>
    [System.Web.UI.ToolboxData("<{0}:ZipCodeValidator ID=\"Vzip\" runat=\"server\"></{0}:ZipCodeValidator>")]
    public class ZipCodeValidator : RegexValidator
    {
        public ZipCodeValidator() { ValidateType = ValidateType.ZipCode; }
    }
}
