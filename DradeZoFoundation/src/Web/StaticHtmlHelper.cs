/*
 * Reads two boolean switches from configuration on every call; each is false when its key is
 * missing.
 */
using DradeZo.Foundation.Abstractions;
using Microsoft.Extensions.Configuration;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 静态页面生成的全局开关：StaticHtml:Enable（可以生成静态页面）与 StaticHtml:StaticHtmlMode（以静态页面为准）
    /// </summary>
    public class StaticHtmlHelper : IInjectedService
    {
        private readonly IConfiguration configuration;

        public StaticHtmlHelper(IConfiguration configuration)
        {
            this.configuration = configuration;
        }

        public bool Enable()
        {
            // The configured text is converted to bool, so "true" and "True" both parse.
            return configuration.GetValue("StaticHtml:Enable", false);
        }

        public bool EnableStaticHtmlMode()
        {
            return configuration.GetValue("StaticHtml:StaticHtmlMode", false);
        }
    }
}
