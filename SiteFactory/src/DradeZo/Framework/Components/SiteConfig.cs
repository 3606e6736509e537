/*
 * Gives static, typed access to the site's configuration sections, all of which are kept by
 * BaseConfig. Each section property asks BaseConfig for the instance held for its type. When that
 * lookup yields null or an object of another type, the property returns a new default instance
 * instead. The menu path and the module and product checks all read SiteInfo, so they follow
 * whatever BaseConfig holds for it. Changes go back through BaseConfig.Update, one section at a
 * time or in a batch, and this class keeps no state of its own.
 */
using System;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 站点配置 表现 SiteConfig
    /// </summary>
    public sealed class SiteConfig
    {

        /// <summary>
        /// 站点信息 
        /// </summary>
        public static SiteInfo SiteInfo
        {
            get
            {
                // The as cast gives null both when nothing is found and when the stored object is
                // of another type, and the fallback on the next line covers both cases. The
                // default instance is not stored here, so each such call builds a fresh one, and
                // edits to it are kept only if it is passed to UpdateConfig.
                SiteInfo config = BaseConfig.GetInstance(typeof(SiteInfo)) as SiteInfo;
                if (config == null) { config = new SiteInfo(); }
                return config;
            }
        }

        /// <summary>
        /// 站点产品类型
        /// </summary>
        public static SiteOption SiteOption
        {
            get
            {
                // Same lookup and fallback as SiteInfo; every section property below repeats this
                // pattern for its own type.
                SiteOption config = BaseConfig.GetInstance(typeof(SiteOption)) as SiteOption;
                if (config == null) { config = new SiteOption(); }
                return config;
            }
        }

        /// <summary>
        /// 站点产品类型,来自于配置文件加载
        /// </summary>
        public static SiteOption SiteOptionFromConfig
        {
            get
            {
                // Unlike SiteOption above, this goes through BaseConfig.GetInstanceFromConfig
                // rather than GetInstance, but keeps the same null fallback.
                SiteOption config = BaseConfig.GetInstanceFromConfig(typeof(SiteOption)) as SiteOption;
                if (config == null) { config = new SiteOption(); }
                return config;
            }
        }

        /// <summary>
        /// 站点等级设置
        /// </summary>
        public static ScoreRankConfig ScoreRankConfig
        {
            get
            {
                ScoreRankConfig config = BaseConfig.GetInstance(typeof(ScoreRankConfig)) as ScoreRankConfig;
                if (config == null) { config = new ScoreRankConfig(); }
                return config;
            }
        }

        /// <summary>
        /// 站点用户设置
        /// </summary>
        public static UserConfig UserConfig
        {
            get
            {
                UserConfig config = BaseConfig.GetInstance(typeof(UserConfig)) as UserConfig;
                if (config == null) { config = new UserConfig(); }
                return config;
            }
        }
        /// <summary>
        /// 站点店铺设置
        /// </summary>
        public static ShopConfig ShopConfig
        {
            get
            {
                ShopConfig config = BaseConfig.GetInstance(typeof(ShopConfig)) as ShopConfig;
                if (config == null) { config = new ShopConfig(); }
                return config;
            }
        }

        /// <summary>
        /// 站点邮件设置
        /// </summary>
        public static MailConfig MailConfig
        {
            get
            {
                MailConfig config = BaseConfig.GetInstance(typeof(MailConfig)) as MailConfig;
                if (config == null) { config = new MailConfig(); }
                return config;
            }
        }

        /// <summary>
        /// IP锁定设置
        /// </summary>
        public static IPLockConfig IPLockConfig
        {
            get
            {
                IPLockConfig config = BaseConfig.GetInstance(typeof(IPLockConfig)) as IPLockConfig;
                if (config == null) { config = new IPLockConfig(); }
                return config;
            }
        }

        /// <summary>
        /// 栏目缩略图等级设置
        /// </summary>
        public static ThumbsConfig ThumbsConfig
        {
            get
            {
                ThumbsConfig config = BaseConfig.GetInstance(typeof(ThumbsConfig)) as ThumbsConfig;
                if (config == null) { config = new ThumbsConfig(); }
                return config;
            }

        }

        /// <summary>
        /// 图片水印设置
        /// </summary>
        public static WaterMarkConfig WaterMarkConfig
        {
            get
            {
                WaterMarkConfig config = BaseConfig.GetInstance(typeof(WaterMarkConfig)) as WaterMarkConfig;
                if (config == null) { config = new WaterMarkConfig(); }
                return config;
            }
        }

        public static SmsConfig SmsConfig
        {
            get
            {
                // SMS settings, looked up and defaulted the same way as the other sections.
                SmsConfig config = BaseConfig.GetInstance(typeof(SmsConfig)) as SmsConfig;
                if (config == null) { config = new SmsConfig(); }
                return config;
            }
        }

        /// <summary>
        /// 上传文件设置
        /// </summary>
        public static UploadFilesConfig UploadFilesConfig
        {
            get
            {
                UploadFilesConfig config = BaseConfig.GetInstance(typeof(UploadFilesConfig)) as UploadFilesConfig;
                if (config == null) { config = new UploadFilesConfig(); }
                return config;
            }
        }

        /// <summary>
        /// 推广设置
        /// </summary>
        public static PromotionConfig PromotionConfig
        {
            get
            {
                PromotionConfig config = BaseConfig.GetInstance(typeof(PromotionConfig)) as PromotionConfig;
                if (config == null) { config = new PromotionConfig(); }
                return config;
            }
        }

        /// <summary>
        /// 问答设置
        /// </summary>
        public static QAConfig QAConfig
        {
            get
            {
                QAConfig config = BaseConfig.GetInstance(typeof(QAConfig)) as QAConfig;
                if (config == null) { config = new QAConfig(); }
                return config;
            }
        }

        /// <summary>
        /// 政务设置
        /// </summary>
        public static GVConfig GVConfig
        {
            get
            {
                GVConfig config = BaseConfig.GetInstance(typeof(GVConfig)) as GVConfig;
                if (config == null) { config = new GVConfig(); }
                return config;
            }
        }

        /// <summary>
        /// 后台左侧菜单的配置文件
        /// 注意：是相对于网站根目录
        /// </summary>
        public static string MainMenuFilepath
        {
            get
            {
                // Lowercasing makes the match ignore case, so "ECS" and "Ecs" both pick ECS.xml; a
                // null Product would throw here before the switch runs.
                string product = SiteConfig.SiteInfo.Product.ToLower();
                switch (product)
                {
                    case "sitefactory":
                        return "Admin/Common/MainMenu/SiteFactory.xml";
                    case "ecs":
                        return "Admin/Common/MainMenu/ECS.xml";
                    case "eps":
                        return "Admin/Common/MainMenu/EPS.xml";
                    case "pririfen":
                        return "Admin/Common/MainMenu/PririFen.xml";
                    case "government":
                        return "Admin/Common/MainMenu/Government.xml";
                    // Any product name not listed above, including an empty one, gets the combined
                    // menu file.
                    default:
                        return "Admin/Common/MainMenu/ALL.xml";
                }
            }
        }


        public static string UserMenuFilepath
        {
            get
            {
                // The user-side menu is one fixed file, whatever the product.
                return "User/Common/MainMenu.xml";
            }
        }

        /// <summary>
        /// 配置文件的路径
        /// </summary>
        public static string GetConfigPath<T>()
        {
            // The path is looked up by the static type argument, so calling with a base type asks
            // for that type's path, not the runtime type of any particular object.
            return BaseConfig.GetConfigPath(typeof(T));
        }

        /// <summary>
        /// 把配置写入它的配置文件
        /// </summary>
        public static void UpdateConfig<T>(T config)
        {
            // Writes a single section back; Update below does the same for several sections in one
            // call.
            BaseConfig.Update(config);
        }

        /// <summary>
        /// 站点是否启用了模块
        /// </summary>
        public static bool CheckModule(ModuleOptions module)
        {
            // A bit test that is true only when every bit of module is also set in ModuleOption.
            // With ModuleOption 5 (bits 1 and 4), module 4 gives 5 & 4 = 4, so true; module 6
            // gives 5 & 6 = 4, which is not 6, so false. A module value of 0 always passes.
            return (SiteConfig.SiteInfo.ModuleOption & module) == module;
        }

        /// <summary>
        /// 站点是否是这一产品类别
        /// </summary>
        public static bool CheckProduct(ProductOptions product)
        {
            // Exact equality, unlike the bit test in CheckModule, so a stored value carrying extra
            // bits beyond product returns false.
            return SiteConfig.SiteInfo.ProductOption == product;
        }

        /// <summary>
        /// 批量更新 
        /// </summary>
        /// <param name="objects"></param>
        public static void Update(params object[] objects)
        {
            // Objects are written in argument order, and a call with no arguments does nothing. If
            // one write throws, the rest are skipped while earlier ones stay written; a null array
            // throws at objects.Length.
            for (int i = 0; i < objects.Length; i++)
            {
                object config = objects[i];
                BaseConfig.Update(config);

            }

        }

    }
}
