/*
 * Holds one neighbouring content item with its ids, title, links, node and publish time. Photos
 * keeps a JSON array of photo parameters. PhotosList parses that array on first read, rewrites
 * each photo URL through a PathHelper taken from the current request's services, and caches the
 * result. Setting PhotosList stores the list and reserializes it into Photos, so reads need a live
 * HTTP context.
 */
using Newtonsoft.Json;
using DradeZo.Foundation.Upload;
using System;
using System.Collections.Generic;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Annotations;

namespace DradeZo.Modules.ContentManage.ViewModel
{
    /// <summary>
    /// 上一条下一条
    /// </summary>
    public class PrevAndNextViewModel
    {
        /// <summary>
        /// 内容ID
        /// </summary>
        public int ContentId { get; set; }

        /// <summary>
        /// 外部数据源Id
        /// </summary>
        public int? ExternalSourceContentId { get; set; }

        /// <summary>
        /// 原始Id
        /// </summary>
        public int? SourceId { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 链接
        /// </summary>
        public string LinkUrl { get; set; }

        /// <summary>
        /// 页面URL
        /// </summary>
        public string ContentRouteUrl { get; set; }

        /// <summary>
        /// 栏目ID
        /// </summary>
        public int? NodeId { get; set; }
        /// <summary>
        /// 图集字段
        /// </summary>
		public string Photos { get; set; }

        /// <summary>
        /// Parsed cache for PhotosList; it stays null until the first parse or set.
        /// </summary>
        private IList<PhotoParameters> photosList;

        /// <summary>
        /// 多图片
        /// </summary>
        public IList<PhotoParameters> PhotosList
        {
            get
            {
                // Parsing happens only once: after the cache is filled, later direct changes to
                // Photos are not reflected here.
                if (!Photos.IsNullOrEmpty() && photosList == null)
                {
                    photosList = new List<PhotoParameters>();
                    var photoLists = JsonConvert.DeserializeObject<List<PhotoParameters>>(Photos);
                    foreach (var photo in photoLists)
                    {
                        var pathHelper = HttpContextTemp.Current.RequestServices.GetService(typeof(PathHelper)) as PathHelper;
                        photo.PhotoUrl = pathHelper.GetContentUrl(photo.PhotoUrl);
                        photosList.Add(photo);
                    }
                }

                // Null when Photos is empty and no list was set.
                return photosList;
            }
            set
            {
                photosList = value;
                // Assigning null also clears Photos.
                Photos = (photosList == null) ? null : JsonConvert.SerializeObject(photosList);
            }
        }

        /// <summary>
        /// 发布时间
        /// </summary>
        public DateTime PublishTime { get; set; }

    }
}
