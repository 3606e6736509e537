/*
 * Gets the chart data for content publishing statistics by sending each request to the statistic
 * logic for its mold type. The constructor receives six read-only collaborators: a generic
 * BaseContentManageStatisticLogic for each of Article, Content, Video, Photo and Archive, and a
 * separate PublicInformationStatisticLogic. The request object goes unchanged to the chosen logic,
 * which builds the chart. The class also inherits BaseLogic over a ContentManageStatistic
 * repository, but GetChartData does not use it directly.
 */
using System.Collections.Generic;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebChart;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 内容管理统计业务逻辑
    /// </summary>
    public class ContentManageStatisticLogic : BaseLogic<ContentManageStatistic, GenericRepository<ContentManageStatistic, ContentManageDbContext>>, IInjectedService
    {
        /// <summary>
        /// 公告发布统计业务逻辑
        /// </summary>
        private readonly PublicInformationStatisticLogic publicInformationStatisticLogic;

        /// <summary>
        /// 文章发布统计业务逻辑
        /// </summary>
        private readonly BaseContentManageStatisticLogic<Article> baseContentManageStatisticLogicArticle;

        /// <summary>
        /// 信息发布统计业务逻辑
        /// </summary>
        private readonly BaseContentManageStatisticLogic<Content> baseContentManageStatisticLogicContent;

        /// <summary>
        /// 视频发布统计业务逻辑
        /// </summary>
        private readonly BaseContentManageStatisticLogic<Video> baseContentManageStatisticLogicVideo;

        /// <summary>
        /// 图片发布统计业务逻辑
        /// </summary>
        private readonly BaseContentManageStatisticLogic<Photo> baseContentManageStatisticLogicPhoto;

        /// <summary>
        /// 档案发布统计业务逻辑
        /// </summary>
        private readonly BaseContentManageStatisticLogic<Archive> baseContentManageStatisticLogicArchive;

        /// <summary>
        /// 构造函数，初始化数据
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="publicInformationStatisticLogic"></param>
        /// <param name="baseContentManageStatisticLogicArticle"></param>
        /// <param name="baseContentManageStatisticLogicContent"></param>
        /// <param name="baseContentManageStatisticLogicVideo"></param>
        /// <param name="baseContentManageStatisticLogicPhoto"></param>
        /// <param name="baseContentManageStatisticLogicArchive"></param>
        public ContentManageStatisticLogic(GenericRepository<ContentManageStatistic, ContentManageDbContext> repository, PublicInformationStatisticLogic publicInformationStatisticLogic, BaseContentManageStatisticLogic<Article> baseContentManageStatisticLogicArticle, BaseContentManageStatisticLogic<Content> baseContentManageStatisticLogicContent, BaseContentManageStatisticLogic<Video> baseContentManageStatisticLogicVideo, BaseContentManageStatisticLogic<Photo> baseContentManageStatisticLogicPhoto, BaseContentManageStatisticLogic<Archive> baseContentManageStatisticLogicArchive)
            : base(repository)
        {
            // Each collaborator is stored once here and read only by the switch in GetChartData. A
            // mold type whose logic is missing from this list cannot be charted.
            this.publicInformationStatisticLogic = publicInformationStatisticLogic;
            this.baseContentManageStatisticLogicArticle = baseContentManageStatisticLogicArticle;
            this.baseContentManageStatisticLogicContent = baseContentManageStatisticLogicContent;
            this.baseContentManageStatisticLogicVideo = baseContentManageStatisticLogicVideo;
            this.baseContentManageStatisticLogicPhoto = baseContentManageStatisticLogicPhoto;
            this.baseContentManageStatisticLogicArchive = baseContentManageStatisticLogicArchive;
        }

        /// <summary>
        /// 获取图表数据
        /// </summary>
        /// <param name="contentManageStatistic"></param>
        /// <returns></returns>
        public List<ChartData> GetChartData(ContentManageStatistic contentManageStatistic)
        {
            // Remains null when the mold type matches no case, so the caller receives null rather
            // than an empty list.
            List<ChartData> chartDatas = null;
            // The request's MoldType alone decides the route. For example, MoldType.Photo calls
            // baseContentManageStatisticLogicPhoto.GetChartData with the same request object. A
            // null request throws here when MoldType is read.
            switch (contentManageStatistic.MoldType)
            {
                case MoldType.Article:
                    chartDatas = baseContentManageStatisticLogicArticle.GetChartData(contentManageStatistic);
                    break;
                case MoldType.Content:
                    chartDatas = baseContentManageStatisticLogicContent.GetChartData(contentManageStatistic);
                    break;
                case MoldType.Photo:
                    chartDatas = baseContentManageStatisticLogicPhoto.GetChartData(contentManageStatistic);
                    break;
                case MoldType.Video:
                    chartDatas = baseContentManageStatisticLogicVideo.GetChartData(contentManageStatistic);
                    break;
                case MoldType.PublicInformation:
                    // Public information uses its own statistic logic type instead of a
                    // BaseContentManageStatisticLogic instance, so its chart data comes from that
                    // class.
                    chartDatas = publicInformationStatisticLogic.GetChartData(contentManageStatistic);
                    break;
                case MoldType.Archive:
                    chartDatas = baseContentManageStatisticLogicArchive.GetChartData(contentManageStatistic);
                    break;
                default:
                    break;
            }

            return chartDatas;
        }
    }
}
