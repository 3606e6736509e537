/*
 * Holds the content-management module's settings as one object: statistics and source-list
 * switches, identifier and archive file-number rule templates, timing and cache values,
 * notification choices, and 31 upload configurations for images, files, video and audio used by
 * articles, photos, videos, nodes, specials, departments, public information and archives. The
 * parameterless constructor fills every upload config and most scalar settings with defaults. The
 * attributes on each property tell an edit form how to label, group, bound and hide it. Upload
 * path rules are templates built from brace tokens such as {SiteIdentifier}, {Year}, {Guid} and
 * {Random}. The only accessor with its own logic is ExcludeDepartmentIds, which trims its value on
 * read.
 */
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Upload;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
	/// <summary>
	/// The class-level attributes set the form's display name and label layout. The Legend
	/// attributes on properties below open new sections, and many of those sections start collapsed
	/// through IsOpen = false.
	/// </summary>
	[EditLayOut(LabelColumns = 3)]
	[DisplayName("内容管理配置")]
	public class ContentManageConfig : BaseConfig<ContentManageConfig>
	{
		/// <summary>
		/// Backing store for ExcludeDepartmentIds. It keeps the assigned text exactly as given,
		/// including surrounding whitespace, because trimming happens only when the property is
		/// read.
		/// </summary>
		private string excludeDepartmentIds;

		/// <summary>
		/// Only the constructor sets these defaults. ContentSources, DisplayCopyFrom,
		/// SpecialRoutePrefix and ExcludeDepartmentIds
		/// get no value here, so they stay null until assigned and readers must allow for that.
		/// </summary>
		public ContentManageConfig()
		{
			// A default of 1 sits at the bottom of the 1 to 20 range that the Integer attribute on
			// StatisticalDeadline allows.
			this.StatisticalDeadline = 1;
			// With source entry not required, an empty source on a content item passes this
			// setting.
			this.ContentSourceRequired = false;
			// True lets editors type a source outside the ContentSources list. That list itself
			// starts null, so with this default there is no list to restrict to anyway.
			this.ShowContentOutside = true;
			// A default of 8 is the maximum of the 5 to 8 range on the property's Integer
			// attribute, so the {SerialNumber} part of a public-information identifier gets the
			// longest width allowed.
			this.PublicInformationSerialNumberLength = 8;
			// The template mixes fixed digits with the {SiteCode}, {NodeCode}, {Year}, {Month},
			// {Day} and {SerialNumber} tokens. Its serial width comes from
			// PublicInformationSerialNumberLength rather than from a suffix inside the token.
			this.PublicInformationIdentifierRule = @"307021102000{SiteCode}3000{NodeCode}/{Year}{Month}{Day}{SerialNumber}";
			// Unlike the public-information rule, the serial width here sits in the token itself
			// as {SerialNumber_8}. Per the property's tooltip, the content ID is cut to its
			// rightmost 8 digits or left-padded with zeros: ID 123 becomes 00000123, and ID
			// 1234567890 becomes 34567890.
			this.IdentifierRule = @"307022103{SiteCode}0003000{NodeCode}/{Date}{Time}{SerialNumber_8}";
			this.ContentAuthorRequired = false;
			// The property's Boolean attribute sets ShowForEdit and ShowForDisplay to false, so
			// this constructor value is the only default the class gives it.
			this.ShowArchivedContent = false;
			// A single-line default gives the multi-line, [Required] list exactly one entry, so a
			// freshly built config is not empty there.
			this.PublicationFormSources = "互联网公开";
			// Same single-entry default pattern as PublicationFormSources, which also keeps this
			// [Required] list non-empty.
			this.SecretMattersSources = "不涉及";
			// 3145728 bytes is 3 MiB (3 × 1048576). The file name comes from {Guid} under
			// year/month/day folders. Precompression is on and ScaleWidth is 1000, unlike the
			// share-image config below, which disables both.
			this.ArticleFeaturedImageUploadConfig = new UploadImageConfig
			{
				EnableUpload = true,
				FileSingleSizeLimit = 3145728,
				Extensions = @"bmp,gif,jpg,jpeg,png",
				UploadPathRule = @"{SiteIdentifier}/ContentManage/Article/image/{Year}/{Month}/{Day}/{Guid}",
				EnableWatermark = false,
				ScaleWidth = 1000,
				ScaleHeight = 0,
				HoldOriginal = false,
				Precompression = true
			};
			// This config keeps the 3 MiB limit and image extensions of the featured image, but it
			// writes to a Share folder with ScaleWidth 0 and no precompression.
			this.ContentDefaultShareImageUploadConfig = new UploadImageConfig
			{
				EnableUpload = true,
				FileSingleSizeLimit = 3145728,
				Extensions = @"bmp,gif,jpg,jpeg,png",
				UploadPathRule = @"{SiteIdentifier}/ContentManage/Share/image/{Year}/{Month}/{Day}/{Guid}",
				EnableWatermark = false,
				ScaleWidth = 0,
				ScaleHeight = 0,
				HoldOriginal = false,
				Precompression = false
			};
			// 31457280 bytes is 30 MiB, ten times the featured-image limit. This is the only
			// upload config in the constructor with EnableWatermark set to true. Its
			// UploadPathRule is identical to ArticleFeaturedImageUploadConfig, so editor images
			// and featured images land in the same folder tree.
			this.ArticleContentImageUploadConfig = new UploadEditorImageConfig
			{
				FileSingleSizeLimit = 31457280,
				Extensions = @"bmp,gif,jpg,jpeg,png",
				UploadPathRule = @"{SiteIdentifier}/ContentManage/Article/image/{Year}/{Month}/{Day}/{Guid}",
				EnableWatermark = true,
				ScaleWidth = 1000,
				ScaleHeight = 0,
				HoldOriginal = false
			};
			// 20725760 bytes is about 19.77 MiB. Files here are named by {Random} rather than
			// {Guid}, under a File folder beside the article image folder.
			this.ArticleContentFileUploadConfig = new UploadEditorFileConfig
			{
				FileSingleSizeLimit = 20725760,
				Extensions = @"rar,doc,docx,ppt,pptx,xls,xlsx,gif,jpg,png,pdf,aac,mp3",
				UploadPathRule = @"{SiteIdentifier}/ContentManage/Article/File/{Year}/{Month}/{Day}/{Random}"
			};
			// 209715200 bytes is 200 MiB. Video and audio share that limit and differ in their
			// extension lists and their Video or Audio folder.
			this.ArticleContentVideoUploadConfig = new UploadEditorFileConfig
			{
				FileSingleSizeLimit = 209715200,
				Extensions = @"mp4,3gp,flv,swf,mkv,avi",
				UploadPathRule = @"{SiteIdentifier}/ContentManage/Article/Video/{Year}/{Month}/{Day}/{Random}"
			};
			// The extension list overlaps the article file config on mp3 and aac. Which config
			// applies to such a file depends on which property the caller picks, not on the
			// extension.
			this.ArticleContentAudioUploadConfig = new UploadEditorFileConfig
			{
				FileSingleSizeLimit = 209715200,
				Extensions = @"mp3,wma,ape,flac,aac,ac3,mmf,amr,m4a,m4r,wav,wavpack,mp2",
				UploadPathRule = @"{SiteIdentifier}/ContentManage/Article/Audio/{Year}/{Month}/{Day}/{Random}"
			};
			// The limits are consistent: 10 files × 2097152 bytes (2 MiB each) = 20971520 bytes,
			// which is exactly FileSizeLimit (20 MiB). Automatic upload is off, unlike the video
			// URL config.
			this.ArticleRelatedPhotosConfig = new UploadMultipleImageConfig
			{
				EnableUpload = true,
				EnableAutoUpload = false,
				FileNumLimit = 10,
				FileSingleSizeLimit = 2097152,
				FileSizeLimit = 20971520,
				Extensions = @"bmp,gif,jpg,jpeg,png",
				UploadPathRule = @"{SiteIdentifier}/ContentManage/Article/Photo/{Year}/{Month}/{Day}/{Random}",
				EnableWatermark = false,
				ScaleWidth = 1000,
				ScaleHeight = 0,
				HoldOriginal = false,
				Precompression = true
			};
			// This is one of six link-URL file configs with the same 200 MiB limit and extension
			// list. They differ only in the folder segment of UploadPathRule, so a change to
			// limits or extensions has to be repeated in each one.
			this.ArticleLinkUrlUrlUploadConfig = new UploadFileConfig
			{
				EnableUpload = true,
				FileSingleSizeLimit = 209715200,
				Extensions = @"rar,doc,docx,ppt,pptx,xls,xlsx,txt,png,jpg,gif,bmp,wmv,rm,rmvb,3gp,mp4,avi,mkv,flv",
				UploadPathRule = @"{SiteIdentifier}/ContentManage/Article/File/{Year}/{Month}/{Day}/{Random}"
			};
			// Same as the article link config except that the path segment is Content rather than
			// Article.
			this.ContentLinkUrlUrlUploadConfig = new UploadFileConfig
			{
				EnableUpload = true,
				FileSingleSizeLimit = 209715200,
				Extensions = @"rar,doc,docx,ppt,pptx,xls,xlsx,txt,png,jpg,gif,bmp,wmv,rm,rmvb,3gp,mp4,avi,mkv,flv",
				UploadPathRule = @"{SiteIdentifier}/ContentManage/Content/File/{Year}/{Month}/{Day}/{Random}"
			};
			// This matches ArticleRelatedPhotosConfig field for field, 10 files at 2 MiB each for
			// 20 MiB total, except that the path drops the Article segment.
			this.PhotoPhotosUploadConfig = new UploadMultipleImageConfig
			{
				EnableUpload = true,
				EnableAutoUpload = false,
				FileNumLimit = 10,
				FileSingleSizeLimit = 2097152,
				FileSizeLimit = 20971520,
				Extensions = @"bmp,gif,jpg,jpeg,png",
				UploadPathRule = @"{SiteIdentifier}/ContentManage/Photo/{Year}/{Month}/{Day}/{Random}",
				EnableWatermark = false,
				ScaleWidth = 1000,
				ScaleHeight = 0,
				HoldOriginal = false,
				Precompression = true
			};
			// This link-URL config writes under Photo/File.
			this.PhotoLinkUrlUrlUploadConfig = new UploadFileConfig
			{
				EnableUpload = true,
				FileSingleSizeLimit = 209715200,
				Extensions = @"rar,doc,docx,ppt,pptx,xls,xlsx,txt,png,jpg,gif,bmp,wmv,rm,rmvb,3gp,mp4,avi,mkv,flv",
				UploadPathRule = @"{SiteIdentifier}/ContentManage/Photo/File/{Year}/{Month}/{Day}/{Random}"
			};
			// The file name uses {Origin} instead of {Guid}, and the folder is the same
			// Video/{Year}/{Month}/{Day} tree used by VideoVideoUrlUploadConfig.
			this.VideoFeaturedImageUploadConfig = new UploadImageConfig
			{
				EnableUpload = true,
				FileSingleSizeLimit = 3145728,
				Extensions = @"bmp,gif,jpg,jpeg,png",
				UploadPathRule = @"{SiteIdentifier}/ContentManage/Video/{Year}/{Month}/{Day}/{Origin}",
				EnableWatermark = false,
				ScaleWidth = 0,
				ScaleHeight = 0,
				HoldOriginal = false,
				Precompression = false
			};
			// FileSingleSizeLimit and FileSizeLimit are both 20971520 bytes (20 MiB), so a single
			// file at the maximum size already reaches the total figure. This is the only
			// multiple-file config here with EnableAutoUpload set to true.
			this.VideoVideoUrlUploadConfig = new UploadMultipleFileConfig
			{
				EnableUpload = true,
				EnableAutoUpload = true,
				FileNumLimit = 10,
				FileSingleSizeLimit = 20971520,
				FileSizeLimit = 20971520,
				Extensions = @"mp4,3gp,flv",
				UploadPathRule = @"{SiteIdentifier}/ContentManage/Video/{Year}/{Month}/{Day}/{Origin}"
			};
			// This link-URL config writes under Video/File.
			this.VideoLinkUrlUrlUploadConfig = new UploadFileConfig
			{
				EnableUpload = true,
				FileSingleSizeLimit = 209715200,
				Extensions = @"rar,doc,docx,ppt,pptx,xls,xlsx,txt,png,jpg,gif,bmp,wmv,rm,rmvb,3gp,mp4,avi,mkv,flv",
				UploadPathRule = @"{SiteIdentifier}/ContentManage/Video/File/{Year}/{Month}/{Day}/{Random}"
			};
			// Node uploads drop the year/month/day folders. Featured images go straight to
			// Node/FeaturedImage and keep {Origin} as the name, so two uploads resolving to the
			// same name target the same path.
			this.NodeFeaturedImageUploadConfig = new UploadImageConfig
			{
				EnableUpload = true,
				FileSingleSizeLimit = 3145728,
				Extensions = @"bmp,gif,jpg,jpeg,png",
				UploadPathRule = @"{SiteIdentifier}/ContentManage/Node/FeaturedImage/{Origin}",
				EnableWatermark = false,
				ScaleWidth = 0,
				ScaleHeight = 0,
				HoldOriginal = false,
				Precompression = false
			};
			// The folder is flat with no date levels, and names use {Guid}.
			this.NodeDescriptionImageUploadConfig = new UploadEditorImageConfig
			{
				FileSingleSizeLimit = 3145728,
				Extensions = @"jpg,jpeg,gif,bmp,png",
				UploadPathRule = @"{SiteIdentifier}/ContentManage/Node/image/{Guid}",
				EnableWatermark = false,
				ScaleWidth = 0,
				ScaleHeight = 0,
				HoldOriginal = false
			};
			// Node description files and videos (below) both allow 20 MiB and use {Random} names
			// in flat folders.
			this.NodeDescriptionFileUploadConfig = new UploadEditorFileConfig
			{
				FileSingleSizeLimit = 20971520,
				Extensions = @"rar,doc,docx,ppt,pptx,xls,xlsx,gif,jpg,png,pdf",
				UploadPathRule = @"{SiteIdentifier}/ContentManage/Node/File/{Random}"
			};
			// The video extensions here are only mp4, 3gp and flv, the same set as the video URL
			// and public-information video configs.
			this.NodeDescriptionVideoUploadConfig = new UploadEditorFileConfig
			{
				FileSingleSizeLimit = 20971520,
				Extensions = @"mp4,3gp,flv",
				UploadPathRule = @"{SiteIdentifier}/ContentManage/Node/Video/{Random}"
			};
			// The five Special configs all have FileSingleSizeLimit 0, and their properties are
			// marked ShowForEdit = false and ShowForDisplay = false. The two image configs among
			// them also set EnableUpload to false.
			this.SpecialFeaturedImageUploadConfig = new UploadImageConfig
			{
				EnableUpload = false,
				FileSingleSizeLimit = 0,
				Extensions = @"rar,doc,docx,ppt,pptx,xls,xlsx,gif,jpg,png,zip,pdf",
				EnableWatermark = false,
				ScaleWidth = 0,
				ScaleHeight = 0,
				HoldOriginal = false,
				Precompression = false,
				UploadPathRule = @"{SiteIdentifier}/ContentManage/SpecialFeaturedImage/Image/{Random}"
			};
			// Same settings as SpecialFeaturedImageUploadConfig, apart from the
			// SpecialSectionFeatured folder.
			this.SpecialSectionFeaturedImageUploadConfig = new UploadImageConfig
			{
				EnableUpload = false,
				FileSingleSizeLimit = 0,
				Extensions = @"rar,doc,docx,ppt,pptx,xls,xlsx,gif,jpg,png,zip,pdf",
				EnableWatermark = false,
				ScaleWidth = 0,
				ScaleHeight = 0,
				HoldOriginal = false,
				Precompression = false,
				UploadPathRule = @"{SiteIdentifier}/ContentManage/SpecialSectionFeatured/Image/{Random}"
			};
			// Editor image configs expose no EnableUpload in this constructor. So besides the
			// path, FileSingleSizeLimit 0 is what sets this one apart from the node and article
			// editor image configs.
			this.SpecialDescriptionImageUploadConfig = new UploadEditorImageConfig
			{
				FileSingleSizeLimit = 0,
				Extensions = @"rar,doc,docx,ppt,pptx,xls,xlsx,gif,jpg,png,zip,pdf",
				EnableWatermark = false,
				ScaleWidth = 0,
				ScaleHeight = 0,
				HoldOriginal = false,
				UploadPathRule = @"{SiteIdentifier}/ContentManage/SpecialDescriptionImage/Image/{Random}"
			};
			// Special description files use a size limit of 0 and {Random} names in a flat folder.
			this.SpecialDescriptionFileUploadConfig = new UploadEditorFileConfig
			{
				FileSingleSizeLimit = 0,
				Extensions = @"rar,doc,docx,ppt,pptx,xls,xlsx,gif,jpg,png,zip,pdf",
				UploadPathRule = @"{SiteIdentifier}/ContentManage/SpecialDescription/File/{Random}"
			};
			// Despite the video role, the extension list is the same document-and-image list as
			// the other Special configs.
			this.SpecialDescriptionVideoUploadConfig = new UploadEditorFileConfig
			{
				FileSingleSizeLimit = 0,
				Extensions = @"rar,doc,docx,ppt,pptx,xls,xlsx,gif,jpg,png,zip,pdf",
				UploadPathRule = @"{SiteIdentifier}/ContentManage/SpecialDescription/Video/{Random}"
			};
			// This config matches ArticleFeaturedImageUploadConfig except that ScaleWidth is 0 and
			// precompression is off. It writes under DispatchDepartment.
			this.DepartmentFeaturedImageUploadConfig = new UploadImageConfig
			{
				EnableUpload = true,
				FileSingleSizeLimit = 3145728,
				Extensions = @"bmp,gif,jpg,jpeg,png",
				UploadPathRule = @"{SiteIdentifier}/ContentManage/DispatchDepartment/image/{Year}/{Month}/{Day}/{Guid}",
				EnableWatermark = false,
				ScaleWidth = 0,
				ScaleHeight = 0,
				HoldOriginal = false,
				Precompression = false
			};
			// These four configs write under InfoPublicity rather than ContentManage, unlike
			// every other path in this class.
			this.PublicInformationContentImageUploadConfig = new UploadEditorImageConfig
			{
				FileSingleSizeLimit = 20971520,
				Extensions = @"rar,doc,docx,ppt,pptx,xls,xlsx,gif,jpg,png,pdf",
				UploadPathRule = @"{SiteIdentifier}/InfoPublicity/PublicInformation/File/{Year}/{Month}/{Day}/{Random}"
			};
			// The file config shares its exact folder template with the public-information image
			// config just above, so both kinds of upload land together.
			this.PublicInformationContentFileUploadConfig = new UploadEditorFileConfig
			{
				FileSingleSizeLimit = 20971520,
				Extensions = @"rar,doc,docx,ppt,pptx,xls,xlsx,gif,jpg,png,pdf",
				UploadPathRule = @"{SiteIdentifier}/InfoPublicity/PublicInformation/File/{Year}/{Month}/{Day}/{Random}"
			};
			// Public-information videos use 20 MiB with mp4, 3gp and flv only, in a dated Video
			// folder.
			this.PublicInformationContentVideoUploadConfig = new UploadEditorFileConfig
			{
				FileSingleSizeLimit = 20971520,
				Extensions = @"mp4,3gp,flv",
				UploadPathRule = @"{SiteIdentifier}/InfoPublicity/PublicInformation/Video/{Year}/{Month}/{Day}/{Random}"
			};
			// Only xlsx is accepted, so older xls workbooks are refused for this import. The path
			// sits under SubjectCategory/Import.
			this.PublicInformationExcelFileUploadConfig = new UploadFileConfig
			{
				EnableUpload = true,
				FileSingleSizeLimit = 20971520,
				Extensions = @"xlsx",
				UploadPathRule = @"{SiteIdentifier}/InfoPublicity/SubjectCategory/Import/File/{Year}/{Month}/{Day}/{Random}"
			};
			// This link-URL config stays under ContentManage/PublicInformation, unlike the four
			// InfoPublicity configs just above.
			this.PublicInformationLinkUrlUrlUploadConfig = new UploadFileConfig
			{
				EnableUpload = true,
				FileSingleSizeLimit = 209715200,
				Extensions = @"rar,doc,docx,ppt,pptx,xls,xlsx,txt,png,jpg,gif,bmp,wmv,rm,rmvb,3gp,mp4,avi,mkv,flv",
				UploadPathRule = @"{SiteIdentifier}/ContentManage/PublicInformation/File/{Year}/{Month}/{Day}/{Random}"
			};
			// Archive files allow 20 MiB and the document-and-image list, including pdf.
			this.ArchiveFileUrlUploadConfig = new UploadFileConfig
			{
				EnableUpload = true,
				FileSingleSizeLimit = 20971520,
				Extensions = @"rar,doc,docx,ppt,pptx,xls,xlsx,gif,jpg,png,pdf",
				UploadPathRule = @"{SiteIdentifier}/ContentManage/Archive/File/{Year}/{Month}/{Day}/{Random}"
			};
			// The path template is identical to ArchiveFileUrlUploadConfig, so archive attachments
			// and archive link files share one Archive/File folder tree. Link files may be up to
			// 200 MiB rather than 20 MiB.
			this.ArchiveLinkUrlUrlUploadConfig = new UploadFileConfig
			{
				EnableUpload = true,
				FileSingleSizeLimit = 209715200,
				Extensions = @"rar,doc,docx,ppt,pptx,xls,xlsx,txt,png,jpg,gif,bmp,wmv,rm,rmvb,3gp,mp4,avi,mkv,flv",
				UploadPathRule = @"{SiteIdentifier}/ContentManage/Archive/File/{Year}/{Month}/{Day}/{Random}"
			};
			// A value of 5 minutes matches both the minimum and the DefaultValue "5" on the
			// Integer attribute, within its 5 to 60 range.
			this.FrontPreviewCacheTime = 5;
			// A value of 10 seconds matches the attribute's DefaultValue "10", within the 5 to 60
			// range.
			this.TimedPublishCycleConfiguration = 10;
			// Node hiding on a schedule is off by default, even though CronExpressions below is
			// given a schedule.
			this.EnableTimingHiddenNode = false;
			this.CronExpressions = @"*/1 * * * * ";
			// The Boolean attribute carries DefaultValue = false, but a new instance holds the
			// true assigned here, because attributes never set property values themselves.
			this.EnableAudioConvert = true;
			// The property uses an EnumFlags checkbox list, so several notification flags can be
			// combined. The default selects the single ShortMessage flag.
			this.NotificationType = NotificationType.ShortMessage;
			// Screenshots are off by default, matching the attribute's DefaultValue = false.
			this.EnableScreenshot = false;
			// Article sign-in is off by default.
			this.EnableSignin = false;
			// Both push-to-main-site switches default to false, so by default an accepted
			// submission can be neither withdrawn nor modified.
			this.PushToMainSiteApproveAllowCancel = false;
			this.PushToMainSiteApproveAllowModify = false;
			// A default of 4 lies inside the 1 to 8 range on the property's Integer attribute.
			this.ArchiveFileNumberSerialNumberLength = 4;
			// The default template joins year, department ID, confidentiality period and file box
			// with hyphens and ends on a hyphen. It contains no {SerialNumber} token.
			this.ArchiveFileNumberRule = @"{Year}-{DepartmentId}-{ConfidentialityPeriodId}-{FileBox}-";
			// A default of 4 is the minimum of the 4 to 8 range and matches the attribute's
			// DefaultValue "4".
			this.ArchivePasswordLength = 4;
		}

		/// <summary>
		/// 统计截止日期配置
		/// </summary>
		[Legend("统计截止日期配置", IsOpen = false)]
		[Integer("每月统计截止日期", MinValue = 1, MaxValue = 20, Unit = "日")]
		[ToolTip("设置每个月统计截止日期，从1号到20号之间")]
		public int StatisticalDeadline { get; set; }

		/// <summary>
		/// 信息来源配置
		/// </summary>
		[Legend("信息来源配置", IsOpen = false)]
		[Boolean("信息来源必填", "是", "否")]
		public bool ContentSourceRequired { get; set; }

		/// <summary>
		/// 信息来源列表
		/// </summary>
		[MultilineText("信息来源列表")]
		[ToolTip("信息来源列表，每行写一个，用回车换行再写另一个")]
		public string ContentSources { get; set; }

		/// <summary>
		/// 录入范围
		/// </summary>
		[Boolean("录入范围", "可以录入来源列表之外的内容", "仅可选择来源列表之中的内容", UIType = BooleanUIType.SelectList)]
		public bool ShowContentOutside { get; set; }

		/// <summary>
		/// 来源空时显示
		/// </summary>
		[Text("当“来源”为空时显示的文字")]
		public string DisplayCopyFrom { get; set; }

		/// <summary>
		/// 公开信息流水号长度
		/// </summary>
		[Required]
		[Legend("内容管理 常规配置", false)]
		[ToolTip("公开信息索引号规则中{SerialNumber}流水号长度配置")]
		[Integer("公开信息流水号长度", MaxValue = 8, MinValue = 5)]
		public int PublicInformationSerialNumberLength { get; set; }

		/// <summary>
		/// 公开信息索引号规则
		/// </summary>
		[ToolTip("{SiteCode}：站点编码，请在站点参数中配置<br/>{OrganizationCode}：组织机构代码，请在节点所属的全局部门参数中配置<br/>{DepartmentIdentifier}：部门标识符，请在部门参数中配置<br/>{NodeCode}：节点编码，请在节点参数中配置<br/>{Year}：当前年份<br/>{Month}：当前月份<br/>{Day}：当前天<br/>{SerialNumber}：5-8位流水号")]
		[ContentManagePublicInformationIdentifierRulePicker("公开信息索引号规则")]
		public string PublicInformationIdentifierRule { get; set; }

		/// <summary>
		/// 索引号规则
		/// </summary>
		[ToolTip("本索引号规则适用于文章，图片，视频，内容4个模型的数据。<br/>{SiteCode}：站点编码，请在站点参数中配置<br/>{OrganizationCode}：组织机构代码，请在节点所属的全局部门参数中配置<br/>{NodeCode}：节点编码，请在节点参数中配置<br/>{Date}：创建日期，为8位数字（年月日）<br/>{Time}：发布时间，为6位数字（时分秒）<br/>{SerialNumber_8}：资源顺序号，8为顺序号的位数（可改成其他数字，建议不小于5）。系统用内容ID来做为顺序号，如果内容ID的位数大于设定值，取最右边的相应位数；如果内容ID的位数小于设定值，则在内容ID的前面以0补足。")]
		[ContentManageIdentifierRulePicker("索引号规则")]
		public string IdentifierRule { get; set; }

		/// <summary>
		/// 信息作者配置
		/// </summary>
		[Legend("其他字段配置", IsOpen = false)]
		[Boolean("信息作者必填", "是", "否")]
		public bool ContentAuthorRequired { get; set; }

		/// <summary>
		/// 前台是否显示归档内容
		/// </summary>
		[Boolean("前台是否显示归档内容", "前台显示（会加上归档标识）", "前台不显示", ShowForEdit = false, ShowForDisplay = false)]
		public bool ShowArchivedContent { get; set; }

		/// <summary>
		/// 发布形式列表
		/// </summary>
		[Required]
		[MultilineText("信息发布形式列表")]
		[ToolTip("发布形式列表，每行写一个，用回车换行再写另一个")]
		public string PublicationFormSources { get; set; }

		/// <summary>
		/// 涉及秘密列表
		/// </summary>
		[Required]
		[MultilineText("涉及秘密事项列表")]
		[ToolTip("涉及秘密事项列表，每行写一个，用回车换行再写另一个")]
		public string SecretMattersSources { get; set; }

		/// <summary>
		/// 封面图片上传配置
		/// </summary>
		[Legend("封面图片 图片上传配置", IsOpen = false)]
		[UploadImageConfig(UploadPathRuleToolTip = "<br/>{NodeId}：节点Id<br/>{NodeIdentifier}：节点标识符")]
		public UploadImageConfig ArticleFeaturedImageUploadConfig { get; set; }

		/// <summary>
		/// 微信分享默认封面
		/// </summary>
		[Legend("微信分享默认图片 图片上传配置", IsOpen = false)]
		[UploadImageConfig(UploadPathRuleToolTip = "<br/>{NodeId}：节点Id<br/>{NodeIdentifier}：节点标识符")]
		public UploadImageConfig ContentDefaultShareImageUploadConfig { get; set; }

		/// <summary>
		/// 文章内容 图片上传配置
		/// </summary>
		[Legend("文章内容 图片上传配置")]
		[UploadImageConfig(UploadPathRuleToolTip = "<br/>{NodeId}：节点Id<br/>{NodeIdentifier}：节点标识符")]
		public UploadEditorImageConfig ArticleContentImageUploadConfig { get; set; }

		/// <summary>
		/// 文章内容 文件上传配置
		/// </summary>
		[Legend("文章内容 文件上传配置")]
		[UploadFileConfig(UploadPathRuleToolTip = "<br/>{NodeId}：节点Id<br/>{NodeIdentifier}：节点标识符")]
		public UploadEditorFileConfig ArticleContentFileUploadConfig { get; set; }

		/// <summary>
		/// 文章内容 视频上传配置
		/// </summary>
		[Legend("文章内容 视频上传配置")]
		[UploadFileConfig(UploadPathRuleToolTip = "<br/>{NodeId}：节点Id<br/>{NodeIdentifier}：节点标识符")]
		public UploadEditorFileConfig ArticleContentVideoUploadConfig { get; set; }

		/// <summary>
		/// 文章内容 音频上传配置
		/// </summary>
		[Legend("文章内容 音频上传配置")]
		[UploadFileConfig(UploadPathRuleToolTip = "<br/>{NodeId}：节点Id<br/>{NodeIdentifier}：节点标识符")]
		public UploadEditorFileConfig ArticleContentAudioUploadConfig { get; set; }

		/// <summary>
		/// 文章相关图片 上传配置
		/// </summary>
		[Legend("文章相关图片 上传配置")]
		[UploadImageConfig(UploadPathRuleToolTip = "<br/>{NodeId}：节点Id<br/>{NodeIdentifier}：节点标识符")]
		public UploadMultipleImageConfig ArticleRelatedPhotosConfig { get; set; }

		/// <summary>
		/// 文章链接地址 文件上传配置
		/// </summary>
		[Legend("文章链接地址 文件上传配置")]
		[UploadFileConfig(UploadPathRuleToolTip = "<br/>{NodeId}：节点Id<br/>{NodeIdentifier}：节点标识符")]
		public UploadFileConfig ArticleLinkUrlUrlUploadConfig { get; set; }

		/// <summary>
		/// 内容链接地址 文件上传配置
		/// </summary>
		[Legend("内容链接地址 文件上传配置")]
		[UploadFileConfig(UploadPathRuleToolTip = "<br/>{NodeId}：节点Id<br/>{NodeIdentifier}：节点标识符")]
		public UploadFileConfig ContentLinkUrlUrlUploadConfig { get; set; }

		/// <summary>
		/// 图片集 图片上传配置
		/// </summary>
		[Legend("图片集 图片上传配置")]
		[UploadImageConfig(UploadPathRuleToolTip = "<br/>{NodeId}：节点Id<br/>{NodeIdentifier}：节点标识符")]
		public UploadMultipleImageConfig PhotoPhotosUploadConfig { get; set; }

		/// <summary>
		/// 图片链接地址 文件上传配置
		/// </summary>
		[Legend("图片链接地址 文件上传配置")]
		[UploadFileConfig(UploadPathRuleToolTip = "<br/>{NodeId}：节点Id<br/>{NodeIdentifier}：节点标识符")]
		public UploadFileConfig PhotoLinkUrlUrlUploadConfig { get; set; }

		/// <summary>
		/// 视频图片 图片上传配置
		/// </summary>
		[Legend("视频图片 图片上传配置")]
		[UploadImageConfig(UploadPathRuleToolTip = "<br/>{NodeId}：节点Id<br/>{NodeIdentifier}：节点标识符")]
		public UploadImageConfig VideoFeaturedImageUploadConfig { get; set; }

		/// <summary>
		/// 视频地址 文件上传配置
		/// </summary>
		[Legend("视频地址 文件上传配置")]
		[UploadFileConfig(UploadPathRuleToolTip = "<br/>{NodeId}：节点Id<br/>{NodeIdentifier}：节点标识符")]
		public UploadMultipleFileConfig VideoVideoUrlUploadConfig { get; set; }

		/// <summary>
		/// 视频链接地址 文件上传配置
		/// </summary>
		[Legend("视频链接地址 文件上传配置")]
		[UploadFileConfig(UploadPathRuleToolTip = "<br/>{NodeId}：节点Id<br/>{NodeIdentifier}：节点标识符")]
		public UploadFileConfig VideoLinkUrlUrlUploadConfig { get; set; }

		/// <summary>
		/// 节点图片 图片上传配置
		/// </summary>
		[Legend("节点图片 图片上传配置")]
		[UploadImageConfig(UploadPathRuleToolTip = "<br/>{NodeId}：节点Id<br/>{NodeIdentifier}：节点标识符")]
		public UploadImageConfig NodeFeaturedImageUploadConfig { get; set; }

		/// <summary>
		/// 节点描述 图片上传配置
		/// </summary>
		[Legend("节点描述 图片上传配置")]
		[UploadImageConfig(UploadPathRuleToolTip = "<br/>{NodeId}：节点Id<br/>{NodeIdentifier}：节点标识符")]
		public UploadEditorImageConfig NodeDescriptionImageUploadConfig { get; set; }

		/// <summary>
		/// 节点描述 文件上传配置
		/// </summary>
		[Legend("节点描述 文件上传配置")]
		[UploadFileConfig(UploadPathRuleToolTip = "<br/>{NodeId}：节点Id<br/>{NodeIdentifier}：节点标识符")]
		public UploadEditorFileConfig NodeDescriptionFileUploadConfig { get; set; }

		/// <summary>
		/// 节点描述 视频上传配置
		/// </summary>
		[Legend("节点描述 视频上传配置")]
		[UploadFileConfig(UploadPathRuleToolTip = "<br/>{NodeId}：节点Id<br/>{NodeIdentifier}：节点标识符")]
		public UploadEditorFileConfig NodeDescriptionVideoUploadConfig { get; set; }

		/// <summary>
		/// 专题封面图片主配置
		/// </summary>
		[UploadImageConfig(UploadPathRuleToolTip = "<br/>{NodeId}：节点Id<br/>{NodeIdentifier}：节点标识符", ShowForEdit = false, ShowForDisplay = false)]
		public UploadImageConfig SpecialFeaturedImageUploadConfig { get; set; }

		/// <summary>
		/// 专题首页封面主配置
		/// </summary>
		[UploadImageConfig(UploadPathRuleToolTip = "<br/>{NodeId}：节点Id<br/>{NodeIdentifier}：节点标识符", ShowForEdit = false, ShowForDisplay = false)]
		public UploadImageConfig SpecialSectionFeaturedImageUploadConfig { get; set; }

		/// <summary>
		/// 专题描述图片上传配置
		/// </summary>
		[UploadImageConfig(UploadPathRuleToolTip = "<br/>{NodeId}：节点Id<br/>{NodeIdentifier}：节点标识符", ShowForEdit = false, ShowForDisplay = false)]
		public UploadEditorImageConfig SpecialDescriptionImageUploadConfig { get; set; }

		/// <summary>
		/// 专题描述附件上传配置
		/// </summary>
		[UploadFileConfig(UploadPathRuleToolTip = "<br/>{NodeId}：节点Id<br/>{NodeIdentifier}：节点标识符", ShowForEdit = false, ShowForDisplay = false)]
		public UploadEditorFileConfig SpecialDescriptionFileUploadConfig { get; set; }

		/// <summary>
		/// 专题描述视频上传配置
		/// </summary>
		[UploadFileConfig(UploadPathRuleToolTip = "<br/>{NodeId}：节点Id<br/>{NodeIdentifier}：节点标识符", ShowForEdit = false, ShowForDisplay = false)]
		public UploadEditorFileConfig SpecialDescriptionVideoUploadConfig { get; set; }

		/// <summary>
		/// 专题路由配置前缀
		/// </summary>
		[Text("专题路由配置前缀", ShowForEdit = false, ShowForDisplay = false)]
		public string SpecialRoutePrefix { get; set; }

		/// <summary>
		/// 发文部门图片 图片上传配置
		/// </summary>
		[Legend("发文部门图片 图片上传配置", IsOpen = false)]
		[UploadImageConfig(UploadPathRuleToolTip = "<br/>{NodeId}：节点Id<br/>{NodeIdentifier}：节点标识符")]
		public UploadImageConfig DepartmentFeaturedImageUploadConfig { get; set; }

		/// <summary>
		/// 公开信息 详细内容图片上传配置
		/// </summary>
		[Legend("公开信息 详细内容图片上传配置")]
		[UploadImageConfig]
		public UploadEditorImageConfig PublicInformationContentImageUploadConfig { get; set; }

		/// <summary>
		/// 公开信息 详细内容文件上传配置
		/// </summary>
		[Legend("公开信息 详细内容文件上传配置")]
		[UploadFileConfig]
		public UploadEditorFileConfig PublicInformationContentFileUploadConfig { get; set; }

		/// <summary>
		/// 公开信息 详细内容视频上传配置
		/// </summary>
		[Legend("公开信息 详细内容视频上传配置")]
		[UploadFileConfig]
		public UploadEditorFileConfig PublicInformationContentVideoUploadConfig { get; set; }

		/// <summary>
		/// 信息公开目录模型公开信息导入上传配置
		/// </summary>
		[Legend("信息公开目录模型公开信息导入 文件上传配置")]
		[UploadFileConfig]
		public UploadFileConfig PublicInformationExcelFileUploadConfig { get; set; }

		/// <summary>
		/// 公开信息链接地址 文件上传配置
		/// </summary>
		[Legend("公开信息链接地址 文件上传配置")]
		[UploadFileConfig(UploadPathRuleToolTip = "<br/>{NodeId}：节点Id<br/>{NodeIdentifier}：节点标识符")]
		public UploadFileConfig PublicInformationLinkUrlUrlUploadConfig { get; set; }

		/// <summary>
		/// 档案文件上传配置
		/// </summary>
		[Legend("档案文件上传配置", IsOpen = false)]
		[UploadFileConfig(UploadPathRuleToolTip = "<br/>{NodeId}：节点Id<br/>{NodeIdentifier}：节点标识符")]
		public UploadFileConfig ArchiveFileUrlUploadConfig { get; set; }

		/// <summary>
		/// 档案链接地址 文件上传配置
		/// </summary>
		[Legend("档案链接地址 文件上传配置")]
		[UploadFileConfig(UploadPathRuleToolTip = "<br/>{NodeId}：节点Id<br/>{NodeIdentifier}：节点标识符")]
		public UploadFileConfig ArchiveLinkUrlUrlUploadConfig { get; set; }

		/// <summary>
		/// 前台预览缓存时长配置
		/// </summary>
		[Legend("前台预览缓存时长配置", IsOpen = false)]
		[Integer("缓存时长", Unit = "分钟", MinValue = 5, MaxValue = 60, DefaultValue = "5")]
		public int FrontPreviewCacheTime { get; set; }

		/// <summary>
		/// 定时发布/取消发布周期配置
		/// </summary>
		[Legend("定时发布/取消发布周期配置", IsOpen = false)]
		[Integer("定时周期", Unit = "秒", MinValue = 5, MaxValue = 60, DefaultValue = "10")]
		public int TimedPublishCycleConfiguration { get; set; }

		/// <summary>
		/// 定时隐藏节点配置
		/// </summary>
		[Legend("定时隐藏节点配置", IsOpen = false)]
		[Boolean("是否定时隐藏节点", "是", "否", BooleanUIType.RadioBox, DefaultValue = false)]
		public bool EnableTimingHiddenNode { get; set; }

		/// <summary>
		/// 定时执行时间
		/// </summary>
		[Cron("定时执行时间")]
		public string CronExpressions { get; set; }

		/// <summary>
		/// 多媒体转换配置
		/// </summary>
		[Legend("多媒体转换配置", IsOpen = false)]
		[Boolean("启用音频转换", "是", "否", BooleanUIType.RadioBox, DefaultValue = false, ShowForEdit = true, ShowForDisplay = true)]
		public bool EnableAudioConvert { get; set; }

		/// <summary>
		/// 消息通知配置
		/// </summary>
		[Legend("消息通知配置", IsOpen = false)]
		[EnumFlags("会员投稿消息通知方式", MultipleSelectUIType.CheckBoxList)]
		public NotificationType NotificationType { get; set; }

		/// <summary>
		/// 启用截图
		/// </summary>
		[Boolean("启用截图", "是", "否", BooleanUIType.RadioBox, DefaultValue = false, ShowForEdit = true, ShowForDisplay = true)]
		public bool EnableScreenshot { get; set; }

		/// <summary>
		/// 排除的部门Id
		/// </summary>
		[Text("排除的部门Id", MaxLength = 8000, Hidden = true)]
		public string ExcludeDepartmentIds
		{
			// The null-conditional call keeps a null value null instead of throwing. Otherwise the
			// result is trimmed, so a stored "  12,15 " reads back as "12,15". Any code that reads
			// through this getter sees the trimmed form.
			get => this.excludeDepartmentIds?.Trim();
			// The raw value is stored untrimmed, so reading the property straight after assigning
			// it can return a different string than the one assigned.
			set => this.excludeDepartmentIds = value;
		}

		/// <summary>
		/// 启用文章签收
		/// </summary>
		[Legend("文章签收配置", IsOpen = false)]
		[Boolean("启用文章签收")]
		public bool EnableSignin { get; set; }

		/// <summary>
		/// 子站报送到主站且已采用的内容允许撤回
		/// </summary>
		[Legend("推/报送配置", IsOpen = false)]
		[Boolean("子站报送到主站且已采用的内容允许撤回")]
		public bool PushToMainSiteApproveAllowCancel { get; set; }

		/// <summary>
		/// 子站报送到主站且已采用的内容允许修改
		/// </summary>
		[Boolean("子站报送到主站且已采用的内容允许修改")]
		public bool PushToMainSiteApproveAllowModify { get; set; }

		/// <summary>
		/// 档案文件编号流水号长度
		/// </summary>
		[Required]
		[Legend("档案管理配置", IsOpen = false)]
		[ToolTip("档案文件编号规则中{SerialNumber}流水号长度配置")]
		[Integer("档案文件编号流水号长度", MaxValue = 8, MinValue = 1)]
		public int ArchiveFileNumberSerialNumberLength { get; set; }

		/// <summary>
		/// 档案文件编号规则
		/// </summary>
		[ToolTip("{ConfidentialityPeriodId}：保密期限<br/>{ArchivesRoom}：档案室<br/>{FileCabinet}：档案柜<br/>{FileBox}：档案盒<br/>{SiteCode}：站点编码，请在站点参数中配置<br/>{OrganizationCode}：组织机构代码，请在节点所属的全局部门参数中配置<br/>{DepartmentIdentifier}：部门标识符，请在部门参数中配置<br/>{DepartmentId}：部门ID<br/>{NodeCode}：节点编码，请在节点参数中配置<br/>{Year}：当前年份<br/>{Month}：当前月份<br/>{Day}：当前天")]
		[ContentManageArchiveFileNumberRulePicker("档案文件编号规则")]
		public string ArchiveFileNumberRule { get; set; }

		/// <summary>
		/// 档案下载密码长度
		/// </summary>
		[Required]
		[Integer("档案下载密码长度配置", MaxValue = 8, MinValue = 4, DefaultValue = "4")]
		public int ArchivePasswordLength { get; set; }
	}
}
