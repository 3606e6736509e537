namespace LabelConverterSpirit.WinForm.Properties
{
    /// <summary>
    /// 强类型资源类，用于查找 Resources.resx 中的图片。
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// 返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("LabelConverterSpirit.WinForm.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// 为使用此强类型资源类的所有资源查找重写当前线程的 CurrentUICulture 属性。
        /// </summary>
        internal static System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        /// 查找 System.Drawing.Bitmap 类型的本地化资源 _49。
        /// </summary>
        internal static System.Drawing.Bitmap _49
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("_49", resourceCulture); }
        }

        /// <summary>
        /// 查找 System.Drawing.Bitmap 类型的本地化资源 folder。
        /// </summary>
        internal static System.Drawing.Bitmap folder
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("folder", resourceCulture); }
        }

        /// <summary>
        /// 查找 System.Drawing.Bitmap 类型的本地化资源 folder1。
        /// </summary>
        internal static System.Drawing.Bitmap folder1
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("folder1", resourceCulture); }
        }

        /// <summary>
        /// 查找 System.Drawing.Bitmap 类型的本地化资源 cross。
        /// </summary>
        internal static System.Drawing.Bitmap cross
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("cross", resourceCulture); }
        }

        /// <summary>
        /// 查找 System.Drawing.Bitmap 类型的本地化资源 arrow_refresh。
        /// </summary>
        internal static System.Drawing.Bitmap arrow_refresh
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("arrow_refresh", resourceCulture); }
        }

        /// <summary>
        /// 查找 System.Drawing.Bitmap 类型的本地化资源 accept。
        /// </summary>
        internal static System.Drawing.Bitmap accept
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("accept", resourceCulture); }
        }

        /// <summary>
        /// 查找 System.Drawing.Bitmap 类型的本地化资源 topPanel_BackgroundImage。
        /// </summary>
        internal static System.Drawing.Bitmap topPanel_BackgroundImage
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("topPanel_BackgroundImage", resourceCulture); }
        }
    }
}
