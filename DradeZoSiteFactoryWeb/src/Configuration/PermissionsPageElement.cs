using System.Configuration;

#pragma warning disable 1591
namespace DradeZo.SiteFactory.Web.Configuration
{
    /// <summary>
    /// 一个页面的操作代码（"None" 为不检查，多个以逗号分隔）和多个代码的检查方式（"or"、"and"）。
    /// </summary>
    public sealed class PermissionsPageElement : SecurityCheckPageElement
    {
        [ConfigurationProperty("operateCode", IsRequired = true)]
        public string OperateCode
        {
            get { return (string)base["operateCode"]; }
            set { base["operateCode"] = value; }
        }

        [ConfigurationProperty("checkType", DefaultValue = "")]
        public string CheckType
        {
            get { return (string)base["checkType"]; }
            set { base["checkType"] = value; }
        }
    }
}
