/*
 * A BaseConfig-backed setting that holds one IP whitelist string. By its class name, it applies to
 * the API that deletes content view caches.
 */
using DradeZo.Foundation.Config;

namespace DradeZo.Modules.ContentManage.Models
{
    public class IPLimitDeleteContentViewCacheApiConfig : BaseConfig<IPLimitDeleteContentViewCacheApiConfig>
    {

        public IPLimitDeleteContentViewCacheApiConfig()
        {
            // Starts as an empty string rather than null, so a fresh config holds no addresses.
            IPWhiteList = string.Empty;
        }

        public string IPWhiteList { get; set; }
    }
}
