/*
 * Builds static HTML pages for content items. CommonCreateHtml turns CreateMethod and the ID lists
 * into a list of items. Each item goes through CreateContentPage, which picks a template, renders
 * it, writes the file at GetContentPagePath and stamps the item's create time. Each run puts an
 * HtmlCreateProgress into a static dictionary under a new CreateId, so GetProgress can read it
 * from other requests. GetContentList and GetTotalOfContentList are separate. They rebuild the
 * whole matching list in memory to filter by created state and age, then cut out one page.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Web;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.TemplateEngine.Model;

namespace DradeZo.SiteFactory.Bll.StaticHtml
{
    /// <summary>
    /// 内容页的静态化：以内容的模板（内容自己的模板，否则为模型的模板）生成 HTML，
    /// 写到网站根下的生成目录（SiteOption.CreateHtmlPath）/栏目的内容页规则（PagePath.ContentHtmlName）。
    /// 每次生成有一个 CreateId，生成的进度按它记下，供进度页查看。
    /// </summary>
    public class HtmlContent
    {
        /// <summary>
        /// Shared by every instance and thread. Adding and looking up entries take a lock on it,
        /// but a progress object's counters are updated outside the lock.
        /// </summary>
        private static readonly Dictionary<string, HtmlCreateProgress> s_Progress = new Dictionary<string, HtmlCreateProgress>();

        /// <summary>
        /// 要生成的内容：ContentSelect 为 ContentGeneralIdArray 所列的内容，CreateALLContentOfNodeId 为 NodeIdArray 所列栏目
        /// （为空时为所有栏目）中终审通过的全部内容
        /// </summary>
        public CreateContentType CreateMethod { get; set; }

        /// <summary>
        /// 栏目ID，以逗号分隔
        /// </summary>
        public string NodeIdArray { get; set; }

        /// <summary>
        /// 内容ID，以逗号分隔
        /// </summary>
        public string ContentGeneralIdArray { get; set; }

        /// <summary>
        /// 这次生成的标识
        /// </summary>
        public string CreateId { get; private set; }

        /// <summary>
        /// 内容数据（字段名、值的表）所属栏目要生成内容页时，生成这条内容的静态页
        /// </summary>
        public static void CreateHtml(DataTable contentData)
        {
            // contentData holds one row per field, with FieldName and FieldValue columns. Both the
            // GeneralId row and the NodeId row must exist.
            DataRow[] generalId = contentData.Select("FieldName = 'GeneralId'");
            DataRow[] nodeId = contentData.Select("FieldName = 'NodeId'");
            // Nothing is built when either row is missing or the node does not generate content
            // pages.
            if (generalId.Length == 0 || nodeId.Length == 0 || !Nodes.GetCacheNodeById(DataConverter.CLng(nodeId[0]["FieldValue"])).IsCreateContentPage)
            {
                return;
            }
            HtmlContent htmlContent = new HtmlContent();
            htmlContent.CreateMethod = CreateContentType.ContentSelect;
            htmlContent.ContentGeneralIdArray = generalId[0]["FieldValue"].ToString();
            htmlContent.CommonCreateHtml();
        }

        /// <summary>
        /// 生成 CreateMethod 所指的内容的静态页，进度记在 CreateId 下
        /// </summary>
        public void CommonCreateHtml()
        {
            // The "N" format gives 32 hex digits with no hyphens. A new ID on every call keeps
            // each run's progress separate.
            CreateId = Guid.NewGuid().ToString("N");
            HtmlCreateProgress progress = new HtmlCreateProgress();
            // The progress entry is registered before any work starts, so GetProgress can find it
            // while the run is still going.
            lock (s_Progress)
            {
                s_Progress[CreateId] = progress;
            }
            IList<CommonModelInfo> contents = GetContents();
            // Total is set from the list count. Succeeded plus Failed reaches Total only if no
            // page throws; an exception leaves Finished false.
            progress.Total = contents.Count;
            foreach (CommonModelInfo commonModelInfo in contents)
            {
                if (CreateContentPage(commonModelInfo))
                {
                    progress.Succeeded++;
                }
                else
                {
                    progress.Failed++;
                }
            }
            progress.Finished = true;
        }

        /// <summary>
        /// 一次生成的进度，没有此标识时为 null
        /// </summary>
        public static HtmlCreateProgress GetProgress(string createId)
        {
            lock (s_Progress)
            {
                HtmlCreateProgress progress;
                // A null createId is turned into an empty string because Dictionary.TryGetValue
                // throws on a null key.
                return s_Progress.TryGetValue(createId ?? string.Empty, out progress) ? progress : null;
            }
        }

        /// <summary>
        /// 内容的静态页的虚拟路径：生成目录下按栏目的内容页规则（PagePath.ContentHtmlName，删除静态页时也按它找文件）
        /// </summary>
        public static string GetContentPagePath(CommonModelInfo commonModelInfo)
        {
            // The item's node is passed into the page-name rule.
            NodeInfo nodeInfo = Nodes.GetCacheNodeById(commonModelInfo.NodeId);
            // AppendTrailingSlash makes sure there is one slash between the folder and the file
            // name; a null path is treated as empty. The final argument 0 is passed as it is.
            return "~/" + VirtualPathUtility.AppendTrailingSlash(SiteConfig.SiteOption.CreateHtmlPath ?? string.Empty) + PagePath.ContentHtmlName(commonModelInfo, nodeInfo, 0);
        }

        /// <summary>
        /// 静态页管理的列表：栏目（含子栏目，0 为所有栏目）中终审通过的内容，按字段搜索（见 ContentManage.GetSearchContentList）；
        /// created 为 1 时只列已生成的（生成时间晚于更新时间），为 2 时只列未生成的；days 大于 0 时只列此天数内更新的
        /// </summary>
        public static IList<CommonModelInfo> GetContentList(int startRowIndexId, int maxNumberRows, int nodeId, int created, int days, string searchType, string keyword)
        {
            List<CommonModelInfo> list = new List<CommonModelInfo>();
            // Every matching item is loaded, with int.MaxValue rows from row 0, because the
            // created and age filters run here in memory.
            foreach (CommonModelInfo commonModelInfo in ContentManage.GetSearchContentList(0, int.MaxValue, nodeId, 0, ContentSortType.OrderByDate, 99, searchType, keyword, true, 0))
            {
                // An item counts as created only when CreateTime is set and is later than
                // UpdateTime, so editing an item after generation makes it not created again.
                bool isCreated = commonModelInfo.CreateTime != null && commonModelInfo.CreateTime.Value > commonModelInfo.UpdateTime;
                // The cutoff is midnight of Today plus (1 - days). days = 1 keeps items updated
                // today, and days = 7 keeps today and the six days before.
                if ((created == 1 && !isCreated) || (created == 2 && isCreated) || (days > 0 && commonModelInfo.UpdateTime < DateTime.Today.AddDays(1 - days)))
                {
                    continue;
                }
                list.Add(commonModelInfo);
            }
            // Both bounds are clamped. With 45 items, start 40 and 10 rows, this returns items 40
            // to 44. A start past the end gives an empty list instead of throwing.
            return list.GetRange(Math.Min(startRowIndexId, list.Count), Math.Min(maxNumberRows, list.Count - Math.Min(startRowIndexId, list.Count)));
        }

        /// <summary>
        /// GetContentList 的记录总数，参数与它相同
        /// </summary>
        public static int GetTotalOfContentList(int nodeId, int created, int days, string searchType, string keyword)
        {
            // Runs the full query again and counts the result.
            return GetContentList(0, int.MaxValue, nodeId, created, days, searchType, keyword).Count;
        }

        /// <summary>
        /// Turns CreateMethod and the ID strings into the list of items to build.
        /// </summary>
        private IList<CommonModelInfo> GetContents()
        {
            if (CreateMethod == CreateContentType.ContentSelect || CreateMethod == CreateContentType.GeneralIdArray)
            {
                // Both ID-list methods use ContentGeneralIdArray; an empty string gives an empty
                // list without a query.
                return string.IsNullOrEmpty(ContentGeneralIdArray) ? new List<CommonModelInfo>() : ContentManage.GetCommonModelInfoList(null, ContentGeneralIdArray);
            }
            IList<CommonModelInfo> contents = new List<CommonModelInfo>();
            IList<NodeInfo> nodes = new List<NodeInfo>();
            // With no node IDs given, every node is used.
            if (string.IsNullOrEmpty(NodeIdArray))
            {
                nodes = Nodes.GetNodesList();
            }
            else
            {
                // RemoveEmptyEntries drops empty pieces, so "3,,5" gives nodes 3 and 5.
                foreach (string nodeId in NodeIdArray.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    nodes.Add(Nodes.GetCacheNodeById(DataConverter.CLng(nodeId)));
                }
            }
            foreach (NodeInfo nodeInfo in nodes)
            {
                // Nodes that could not be found are skipped instead of stopping the run.
                if (nodeInfo.IsNull)
                {
                    continue;
                }
                foreach (CommonModelInfo commonModelInfo in ContentManage.GetSearchContentList(0, int.MaxValue, nodeInfo.NodeId, 0, ContentSortType.OrderByDate, 99, null, null, false, 0))
                {
                    contents.Add(commonModelInfo);
                }
            }
            return contents;
        }

        private static bool CreateContentPage(CommonModelInfo commonModelInfo)
        {
            // Items that were not found, or whose Status is not 99 (the value the listing queries
            // here also pass), count as failed.
            if (commonModelInfo.IsNull || commonModelInfo.Status != 99)
            {
                return false;
            }
            string templateFile = commonModelInfo.TemplateFile;
            if (string.IsNullOrEmpty(templateFile))
            {
                // An item without its own template falls back to its model's default template.
                templateFile = ModelManager.GetCacheModelById(commonModelInfo.ModelId).DefaultTemplateFile;
            }
            string templateContent = Template.GetTemplateContent(templateFile);
            if (string.IsNullOrEmpty(templateContent))
            {
                // Without template text no file is written, and the item counts as failed.
                return false;
            }
            TemplateInfo templateInfo = new TemplateInfo();
            templateInfo.TemplateContent = templateContent;
            templateInfo.QueryList = new NameValueCollection();
            // The ID is given under both "id" and "ItemID" so templates that read either name get
            // it.
            templateInfo.QueryList["id"] = commonModelInfo.GeneralId.ToString();
            templateInfo.QueryList["ItemID"] = commonModelInfo.GeneralId.ToString();
            templateInfo.IsDynamicPage = false;
            // With no current HTTP request, the root falls back to "/".
            templateInfo.RootPath = HttpContext.Current == null ? "/" : HttpContext.Current.Request.ApplicationPath;
            string html = TemplateTransform.GetHtml(templateInfo);
            string file = Utility.ServerMapPath(GetContentPagePath(commonModelInfo));
            // CreateDirectory creates any missing folders and does nothing when the folder already
            // exists.
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // An existing file is overwritten.
            File.WriteAllText(file, html, System.Text.Encoding.UTF8);
            // The result depends on saving the create time; once it is saved, later than
            // UpdateTime, GetContentList treats the item as created.
            return ContentManage.UpdateCreateTime(commonModelInfo.GeneralId, DateTime.Now);
        }
    }

    /// <summary>
    /// 一次静态页生成的进度
    /// </summary>
    public class HtmlCreateProgress
    {
        /// <summary>
        /// 要生成的页数
        /// </summary>
        public int Total { get; set; }

        /// <summary>
        /// 已生成的页数
        /// </summary>
        public int Succeeded { get; set; }

        /// <summary>
        /// 没有模板或不能生成的页数
        /// </summary>
        public int Failed { get; set; }

        /// <summary>
        /// 是否已结束
        /// </summary>
        public bool Finished { get; set; }
    }
}
