namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// 相关内容模型
    /// </summary>
    public class RelatedContentViewModel
    {
        /// <summary>
        /// 相关内容所属模型Id
        /// </summary>
        public int RelateMoldId { get; set; }

        /// <summary>
        /// 相关内容Id
        /// </summary>
        public int RelateContentId { get; set; }

        /// <summary>
        /// 相关内容栏目名称
        /// </summary>
        public string RelateNodeName { get; set; }

        /// <summary>
        /// 相关内容标题
        /// </summary>
        public string RelateTitle { get; set; }

        /// <summary>
        /// 相关内容排序
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// 相关内容(发布新闻)链接
        /// </summary>
        public string Link { get; set; }
    }
}
