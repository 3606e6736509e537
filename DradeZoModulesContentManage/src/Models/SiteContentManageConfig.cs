using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using Toolbelt.ComponentModel.DataAnnotations.Schema.V5;

namespace DradeZo.Modules.ContentManage.Models;

/// <summary>
///     站点内容管理配置
/// </summary>
[DisplayName("内容管理配置")]
public class SiteContentManageConfig : ISiteConstraint
{
  /// <summary>
  /// 站点内容管理配置Id
  /// </summary>
  [Id]
  public int SiteContentManageConfigId { get; set; }

  /// <summary>
  ///     站点Id
  /// </summary>
  [SuperordinateId]
  [Description("关联站点Id")]
  public int SiteId { get; set; }

  /// <summary>
  ///     站点
  /// </summary>
  public virtual Site Site { get; set; }

  /// <summary>
  ///     启用评论
  /// </summary>
  [Boolean("是否开启评论")]
  public bool EnabledComment { get; set; }

  /// <summary>
  ///     文章评论列表页
  /// </summary>
  [ViewPath("文章评论列表页模板")]
  public string ArticleCommentListViewPath { get; set; }

  /// <summary>
  ///     获取或设置 报送数据被退稿通知启用与否
  /// </summary>
  [Boolean("启用报送数据被退稿通知", Hidden = true)]
  public bool EnabledPushMessageNotice { get; set; }

  /// <summary>
  ///     获取或设置 报送数据被退稿通知模板
  /// </summary>
  [ToolTip("{Title}：例如内容标题")]
  [MultilineText("报送数据被退稿通知模板", Hidden = true)]
  public string PushMessageNoticeTemplate { get; set; }

  /// <summary>
  ///   下载外链图片失败时的处理方式
  /// </summary>
  [Boolean("下载外链图片失败时的处理方式", FalseText = "仅提示，仍保存文章到数据库中", TrueText = "所有外链图片都下载成功时才继续保存文章到数据库中", DefaultValue = false, UIType = BooleanUIType.RadioButton)]
  public bool DownloadImageExceptionHandle { get; set; }

  /// <summary>
  /// 开启/关闭 - 作者稿费
  /// </summary>
  [Boolean("是否启用稿费功能")]
  public bool EnabledRemuneration { get; set; }

  /// <summary>
  /// 开启/关闭 - 相关图片功能
  /// </summary>
  [Boolean("是否启用相关图片功能")]
  public bool EnabledRelatedPhotos { get; set; }

  /// <summary>
  /// 开关 - 文章签收功能
  /// </summary>
  [DynamicMetadata]
  [Boolean("启用文章签收", DefaultValue = true)]
  public bool EnableSignin { get; set; }

  /// <summary>
  /// 开关 - 启用用户投稿功能
  /// </summary>
  [Boolean("启用用户投稿", DefaultValue = true)]
  public bool EnableUserContribute { get; set; }

  /// <summary>
  /// 用户投稿编辑器类型
  /// </summary>
  [Enum("用户投稿编辑器类型", SelectUIType.Select)]
  public UserContributeEditorType UserContributeEditorType { get; set; }

  /// <summary>
  /// 微信分享的图片类型
  /// </summary>
  [Enum("微信分享的图片读取方式", SelectUIType.ComboBox)]
  public ShareImageType ShareImageType { get; set; }

  /// <summary>
  /// 微信分享图片
  /// </summary>
  [UploadImage("微信分享默认图片", "ContentDefaultShareImage", true)]
  public string DefaultShareImage { get; set; }
}
