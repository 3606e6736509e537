using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 站点选项
    /// </summary>
    [Serializable]
    public class SiteOption
    {
        /// <summary>
        /// 后台管理目录
        /// </summary>
        public string ManageDir { get; set; }

        /// <summary>
        /// 后台管理认证码
        /// </summary>
        public string SiteManageCode { get; set; }

        /// <summary>
        /// 网站是否开放
        /// </summary>
        public bool SiteStatus { get; set; }

        /// <summary>
        /// 模板目录，相对于网站根目录
        /// </summary>
        public string TemplateDir { get; set; }

        /// <summary>
        /// 模板目录下的标签库目录名
        /// </summary>
        public string LabelDirConfig { get; set; }

        /// <summary>
        /// 模板目录下的分页标签库目录名
        /// </summary>
        public string PagerLabelDirConfig { get; set; }

        /// <summary>
        /// 广告目录
        /// </summary>
        public string AdvertisementDir { get; set; }

        /// <summary>
        /// 包含文件目录
        /// </summary>
        public string IncludeFilePath { get; set; }

        /// <summary>
        /// 生成静态页的目录
        /// </summary>
        public string CreateHtmlPath { get; set; }

        /// <summary>
        /// 是否启用点券、资金与积分
        /// </summary>
        public bool EnablePointMoneyExp { get; set; }

        /// <summary>
        /// 是否刷新点击数
        /// </summary>
        public bool EnableRefreshHits { get; set; }

        /// <summary>
        /// 主域名，用于 Cookie 的域
        /// </summary>
        public string MainDomain { get; set; }

        /// <summary>
        /// 后台登录的有效时间（分钟）
        /// </summary>
        public int TicketTime { get; set; }

        /// <summary>
        /// 升级识别码
        /// </summary>
        public string UpgradeIdentifyingCode { get; set; }

        /// <summary>
        /// 站点的密码散列码
        /// </summary>
        public string SiteHashCode { get; set; }

        /// <summary>
        /// 可选的前台语言
        /// </summary>
        public Collection<SiteConfigCulture> SiteConfigCultureList { get; set; }

        /// <summary>
        /// 默认的前台语言
        /// </summary>
        public string SiteConfigDefaultCulture { get; set; }

        /// <summary>
        /// 标签库的虚拟路径：模板目录下的 LabelDirConfig
        /// </summary>
        [XmlIgnore]
        public string LabelDir
        {
            get { return TemplateDir + "/" + LabelDirConfig; }
        }

        /// <summary>
        /// 分页标签库的虚拟路径：模板目录下的 PagerLabelDirConfig
        /// </summary>
        [XmlIgnore]
        public string PagerLabelDir
        {
            get { return TemplateDir + "/" + PagerLabelDirConfig; }
        }

        /// <summary>
        /// 上传目录，保存在上传文件设置里
        /// </summary>
        [XmlIgnore]
        public string UploadDir
        {
            get { return SiteConfig.UploadFilesConfig.UploadDir; }
        }

        /// <summary>
        /// 是否允许上传文件，保存在上传文件设置里
        /// </summary>
        [XmlIgnore]
        public bool EnableUploadFiles
        {
            get { return SiteConfig.UploadFilesConfig.EnableUploadFiles; }
        }

        /// <summary>
        /// 是否启用软键盘输入密码
        /// </summary>
        public bool EnableSoftKey { get; set; }

        /// <summary>
        /// 热门内容的点击数
        /// </summary>
        public int HitsOfHot { get; set; }

        /// <summary>
        /// 是否使用绝对路径
        /// </summary>
        public bool IsAbsoluatePath { get; set; }
    }
}
