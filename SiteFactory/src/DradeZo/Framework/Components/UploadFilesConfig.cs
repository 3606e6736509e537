using System;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 上传文件设置
    /// </summary>
    [Serializable]
    public class UploadFilesConfig
    {
        /// <summary>
        /// 是否允许上传文件
        /// </summary>
        public bool EnableUploadFiles { get; set; }

        /// <summary>
        /// 上传目录
        /// </summary>
        public string UploadDir { get; set; }

        /// <summary>
        /// 上传目录的保存规则
        /// </summary>
        public string UploadFilePathRule { get; set; }

        /// <summary>
        /// 上传文件名的保存规则
        /// </summary>
        public string UploadFileName { get; set; }

        /// <summary>
        /// 上传文件的最大字节数（KB）
        /// </summary>
        public int UploadFileMaxSize { get; set; }

        /// <summary>
        /// 允许上传的扩展名，以 | 分隔
        /// </summary>
        public string UploadFileExts { get; set; }

        /// <summary>
        /// 是否使用 Silverlight 上传
        /// </summary>
        public bool IsUseSilverlight { get; set; }

        /// <summary>
        /// 广告允许的文件类型
        /// </summary>
        public string AdzoneFileType { get; set; }

        /// <summary>
        /// 广告文件的目录
        /// </summary>
        public string AdzoneFilePath { get; set; }

        /// <summary>
        /// 作者允许的文件类型
        /// </summary>
        public string AuthorFileType { get; set; }

        /// <summary>
        /// 作者文件的目录
        /// </summary>
        public string AuthorFilePath { get; set; }

        /// <summary>
        /// 来源允许的文件类型
        /// </summary>
        public string SourceFileType { get; set; }

        /// <summary>
        /// 来源文件的目录
        /// </summary>
        public string SourceFilePath { get; set; }

        /// <summary>
        /// 品牌允许的文件类型
        /// </summary>
        public string TrademarkFileType { get; set; }

        /// <summary>
        /// 品牌文件的目录
        /// </summary>
        public string TrademarkFilePath { get; set; }

        /// <summary>
        /// 厂商允许的文件类型
        /// </summary>
        public string ProducerFileType { get; set; }

        /// <summary>
        /// 厂商文件的目录
        /// </summary>
        public string ProducerFilePath { get; set; }

        /// <summary>
        /// 商城允许的文件类型
        /// </summary>
        public string ShopFileType { get; set; }

        /// <summary>
        /// 商城文件的目录
        /// </summary>
        public string ShopFilePath { get; set; }

        /// <summary>
        /// 会员允许的文件类型
        /// </summary>
        public string UserFileType { get; set; }

        /// <summary>
        /// 会员文件的目录
        /// </summary>
        public string UserFilePath { get; set; }

        /// <summary>
        /// 简历允许的文件类型
        /// </summary>
        public string ResumeFileType { get; set; }

        /// <summary>
        /// 简历文件的目录
        /// </summary>
        public string ResumeFilePath { get; set; }

        /// <summary>
        /// 机构允许的文件类型
        /// </summary>
        public string OrganizationFileType { get; set; }

        /// <summary>
        /// 机构文件的目录
        /// </summary>
        public string OrganizationFilePath { get; set; }

        /// <summary>
        /// 商品款式允许的文件类型
        /// </summary>
        public string ProductstyleFileType { get; set; }

        /// <summary>
        /// 商品款式文件的目录
        /// </summary>
        public string ProductstyleFilePath { get; set; }

        /// <summary>
        /// 商品组图允许的文件类型
        /// </summary>
        public string ProductmultiplephotoFileType { get; set; }

        /// <summary>
        /// 商品组图文件的目录
        /// </summary>
        public string ProductmultiplephotoFilePath { get; set; }

        /// <summary>
        /// 短消息附件允许的文件类型
        /// </summary>
        public string MessageAttachFileType { get; set; }

        /// <summary>
        /// 短消息附件文件的目录
        /// </summary>
        public string MessageAttachFilePath { get; set; }

        /// <summary>
        /// 邮件附件允许的文件类型
        /// </summary>
        public string EmailAttachFileType { get; set; }

        /// <summary>
        /// 邮件附件文件的目录
        /// </summary>
        public string EmailAttachFilePath { get; set; }

        /// <summary>
        /// 博客允许的文件类型
        /// </summary>
        public string BlogFileType { get; set; }

        /// <summary>
        /// 博客文件的目录
        /// </summary>
        public string BlogFilePath { get; set; }

        /// <summary>
        /// 部门允许的文件类型
        /// </summary>
        public string DepartmentFileType { get; set; }

        /// <summary>
        /// 部门文件的目录
        /// </summary>
        public string DepartmentFilePath { get; set; }
    }
}
