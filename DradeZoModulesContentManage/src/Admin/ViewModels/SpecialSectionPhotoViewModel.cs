/*
 * Describes a special-section photo set for the admin side, with the section, node, title,
 * summary, author, source, hits, times, inputter and content-page template annotated for the grid,
 * node-tree filter and edit forms. The photos are stored in Photos as a JSON array of
 * PhotoParameters. PhotosList and PhotosListAsync are two unmapped views that decode it into the
 * same cached field. PhotosList resolves each URL through the PathHelper service of the current
 * request, while PhotosListAsync calls the static PathHelper.GetContentUrlAsync. Whichever getter
 * runs first fills the cache, and the other then returns it unchanged. Only PhotosList has a
 * setter, which writes the list back into Photos.
 */
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Upload;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// 栏目图片
    /// </summary>
	[DisplayName("栏目图片")]
    public class SpecialSectionPhotoViewModel : BaseExtendContent, ISpecialSectionContent
    {
        /// <summary>
        ///内容Id
        /// </summary>
        [Id]
        public int ContentId { get; set; }

        /// <summary>
        /// 所属栏目
        /// </summary>
        [GridColumn("所属栏目", ComplexModelInclude = "SpecialSectionName,SpecialSectionId", Width = 60)]
        public SpecialSection BelongSection { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        [LegendAttribute("基本信息")]
        [GridSearch(ConditionalOperator.FullLike),
        GridColumn(Width = 400, Align = Align.Left),
        Required, Text("标题", 400)]
        public string Title { get; set; }

        /// <summary>
        /// 图集
        /// </summary>
        [UploadMultipleImage("图片集", "PhotoPhotos", "NodeId, NodeIdentifier")]
        [DynamicMetadata]
        public string Photos { get; set; }

        /// <summary>
        /// 图片链接地址
        /// </summary>
        [GridColumn(Hidden = true)]
        [DynamicMetadata]
        [LinkUrl(Watermark = "图片链接地址"), ToolTip("使用{SiteUrl:****}可链接到指定站点，* 表示站点标识符。")]
        public string LinkUrl { get; set; }

        /// <summary>
        /// 所属节点
        /// </summary>
        [SuperordinateId(ShowForEdit = true, Modifiable = true)]
        [TreeSelect("所属节点")]
        [GridFilter(Label = "所属节点", IsTreeFilter = true)]
        [GridColumn]
        [Legend("详细信息", IsOpen = true)]
        public int? NodeId { get; set; }

        /// <summary>
        /// 所属节点
        /// </summary>
        [ExcludeHistory, GridColumn("所属节点", ComplexModelInclude = "NodeName,NodeId", ComplexModelLink = "!/ContentManage/Photo/Manage?superordinateId={NodeId}", Order = 3)]
        public virtual Node Node { get; set; }

        /// <summary>
        /// 图片集简介
        /// </summary>
        [GridSearch]
        [UEditor("图片集简介")]
        public string Intro { get; set; }

        /// <summary>
        /// 关键词
        /// </summary>
        [Keywords("关键词", "Title,Intro")]
        public string Keyword { get; set; }

        /// <summary>
        /// 作者
        /// </summary>
        [Text("作者", 100)]
        public string Author { get; set; }

        /// <summary>
        /// 图片来源
        /// </summary>
        [Text("图片来源", 100)]
        public string CopyFrom { get; set; }

        /// <summary>
        /// 点击数
        /// </summary>
        [GridColumn]
        [Integer("点击数")]
        public int Hits { get; set; }

        /// <summary>
        /// 发布时间
        /// </summary>
        [GridColumn, GridFilter]
        [DateTime("发布时间", DefaultValue = "Now")]
        public DateTime PublishTime { get; set; }

        /// <summary>
        /// 础内容信息
        /// </summary>
        [GridColumn(Hidden = true)]
        public IContent ContentData { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [ExcludeHistory]
        [Unmodifiable]
        [GridColumn]
        [CurrentDateTime("创建时间")]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 录入者
        /// </summary>
        [ExcludeHistory]
        [Unmodifiable]
        [GridSearch]
        [CurrentAdmin("录入者")]
        public string Inputter { get; set; }


        /// <summary>
        /// 内容页模板
        /// </summary>
        [DynamicMetadata]
        [ViewPath("内容页模板", ViewPathType = default(ViewPathType))]
        public string ContentViewPath { get; set; }

        /// <summary>
        /// Cache shared by PhotosList and PhotosListAsync. It stays null until a read finds a
        /// non-empty Photos or until PhotosList is assigned. Direct writes to Photos afterwards are
        /// not seen by either getter.
        /// </summary>
        private IList<PhotoParameters> photosList;
        /// <summary>
        /// 图集
        /// </summary>
        [ExcludeHistory]
        [NotMapped]
        [GridColumn(ComplexModelInclude = "PhotoUrl,Intro")]
        [DisplayName("图片集")]
        public IList<PhotoParameters> PhotosList
        {
            get
            {
                // With Photos null or empty and nothing cached, the getter returns null. A cached
                // list, even an empty one, is returned as it is.
                if (!string.IsNullOrEmpty(Photos) && photosList == null)
                {
                    photosList = new List<PhotoParameters>();
                    // Photos must hold a JSON array of PhotoParameters objects. "[]" yields an
                    // empty cached list.
                    var list = Newtonsoft.Json.JsonConvert.DeserializeObject<List<PhotoParameters>>(Photos);
                    foreach (var photo in list)
                    {
                        // Resolved for each photo from the request services of
                        // HttpContextTemp.Current, so this getter needs a current request.
                        var pathHelper = HttpContextTemp.Current.RequestServices.GetService(typeof(Foundation.Utilities.PathHelper)) as Foundation.Utilities.PathHelper;
                        // Overwrites PhotoUrl on the decoded object, not in the stored Photos
                        // string.
                        photo.PhotoUrl = pathHelper.GetContentUrl(photo.PhotoUrl);//加载标签
                        photosList.Add(photo);
                    }
                }

                return photosList;
            }
            set
            {
                // Replaces the cache for both getters at once.
                photosList = value;
                if (photosList != null)
                {
                    // Writes the items as they now are. A list read from the getter carries its
                    // resolved URLs back into Photos.
                    Photos = Newtonsoft.Json.JsonConvert.SerializeObject(photosList);
                }
                else
                {
                    // Null clears Photos too, so both getters then return null.
                    Photos = null;
                }
            }
        }


        /// <summary>
        /// 图集
        /// </summary>
        [NotMapped]
        public IList<PhotoParameters> PhotosListAsync
        {
            // Read-only. The shared cache can be set only through PhotosList.
            get
            {
                // Same guard as PhotosList. If PhotosList already filled the cache, this returns
                // that list, whose URLs came from the request-scoped PathHelper and not from
                // GetContentUrlAsync.
                if (!string.IsNullOrEmpty(Photos) && photosList == null)
                {
                    photosList = new List<PhotoParameters>();
                    var list = Newtonsoft.Json.JsonConvert.DeserializeObject<List<PhotoParameters>>(Photos);
                    foreach (var photo in list)
                    {
                        // PathHelper is called as a static method here, so no request service
                        // lookup is needed. Its result is assigned straight to PhotoUrl on the
                        // decoded object.
                        photo.PhotoUrl = Foundation.Utilities.PathHelper.GetContentUrlAsync(photo.PhotoUrl);//加载标签
                        photosList.Add(photo);
                    }
                }

                return photosList;
            }
        }
    }
}
