namespace DradeZo.TemplateEngine.Properties
{
    /// <summary>
    /// 强类型资源类，用于查找 Resources.resx 中模板引擎的提示和错误信息。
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
                    resourceMan = new System.Resources.ResourceManager("DradeZo.TemplateEngine.Properties.Resources", typeof(Resources).Assembly);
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
        /// 查找类似 标签库目录不存在！ 的本地化字符串。
        /// </summary>
        internal static string LabelLibDirNotExists
        {
            get { return ResourceManager.GetString("LabelLibDirNotExists", resourceCulture); }
        }

        /// <summary>
        /// 查找类似 内容分页参数格式错误！ 的本地化字符串。
        /// </summary>
        internal static string PagerLabel_Parse_Error
        {
            get { return ResourceManager.GetString("PagerLabel_Parse_Error", resourceCulture); }
        }

        /// <summary>
        /// 查找类似 &lt;select onchange="window.location.href=this.options[this.selectedIndex].value"&gt;{0}&lt;/select&gt; 的本地化字符串。
        /// </summary>
        internal static string PagerSelectTag
        {
            get { return ResourceManager.GetString("PagerSelectTag", resourceCulture); }
        }

        /// <summary>
        /// 查找类似 第{0}页： 的本地化字符串。
        /// </summary>
        internal static string PagerSelectTag_ItemText
        {
            get { return ResourceManager.GetString("PagerSelectTag_ItemText", resourceCulture); }
        }

        /// <summary>
        /// 查找类似 [err:数据源标签"{0}"格式错误，原因：{1}] 的本地化字符串。
        /// </summary>
        internal static string DataSource_Scheme_Error
        {
            get { return ResourceManager.GetString("DataSource_Scheme_Error", resourceCulture); }
        }

        /// <summary>
        /// 查找类似 [err:数据源标签"{0}"没有设置id属性！] 的本地化字符串。
        /// </summary>
        internal static string DataSource_Not_Set_Id
        {
            get { return ResourceManager.GetString("DataSource_Not_Set_Id", resourceCulture); }
        }

        /// <summary>
        /// 查找类似 [err:数据源标签"{0}"没有设置datasource属性！] 的本地化字符串。
        /// </summary>
        internal static string DataSource_Not_Set_DataSource
        {
            get { return ResourceManager.GetString("DataSource_Not_Set_DataSource", resourceCulture); }
        }

        /// <summary>
        /// 查找类似 [err:分页标签"{0}"格式错误，原因：{1}] 的本地化字符串。
        /// </summary>
        internal static string PagerLabel_Error
        {
            get { return ResourceManager.GetString("PagerLabel_Error", resourceCulture); }
        }

        /// <summary>
        /// 查找类似 [err:分页标签"{0}"的循环定义错误，原因：{1}] 的本地化字符串。
        /// </summary>
        internal static string PagerLabel_LoopDefine_Error
        {
            get { return ResourceManager.GetString("PagerLabel_LoopDefine_Error", resourceCulture); }
        }

        /// <summary>
        /// 查找类似 [err:标签"{0}"格式错误，原因：{1}] 的本地化字符串。
        /// </summary>
        internal static string Label_Scheme_Error
        {
            get { return ResourceManager.GetString("Label_Scheme_Error", resourceCulture); }
        }

        /// <summary>
        /// 查找类似 [err:标签"{0}"不存在！] 的本地化字符串。
        /// </summary>
        internal static string Label_Not_Exists
        {
            get { return ResourceManager.GetString("Label_Not_Exists", resourceCulture); }
        }

        /// <summary>
        /// 查找类似 [err:标签"{0}"的数据类型"{1}"无法识别！] 的本地化字符串。
        /// </summary>
        internal static string Label_DataType_Error
        {
            get { return ResourceManager.GetString("Label_DataType_Error", resourceCulture); }
        }

        /// <summary>
        /// 查找类似 [err:标签"{0}"的模板错误，原因：{1}] 的本地化字符串。
        /// </summary>
        internal static string Label_Template_Error
        {
            get { return ResourceManager.GetString("Label_Template_Error", resourceCulture); }
        }
    }
}
