/*
 * Runs find-and-replace over content records of one content model, either as a preview of matching
 * records or as the real batch update. GetFields and GetAllContentFieldList build the field
 * pick-lists from properties marked for batch replacement, plus text-like extend fields of a
 * model. GetReplaceMatches and BatchReplacement both resolve the model's MoldType, query that
 * content type through GetContentExpression, and walk the rows in pages of 100 ordered by
 * ContentId descending. Matching and replacement share GetMatchFields, IsMatch and
 * GetReplaceValue, so the preview and the update apply the same matching rules. Progress is
 * reported through the static BatchReplaceGlobalVariable flags, which BatchReplacement and
 * AddErrorLog both write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.EntityFrameworkCore;
using Microsoft.VisualBasic;
using Newtonsoft.Json;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Utilities;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Business;
using System.Xml;
using System.Xml.Serialization;
using System.Text.Json;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// Holds one logic service per content type; GetLogicByTypeName picks among the six per-type
    /// ones by the generic type's name.
    /// </summary>
    public class BaseBatchReplacementLogic : IInjectedService
    {
        private readonly ContentMoldLogic contentMoldLogic;
        private readonly NodeLogic nodeLogic;
        private readonly ArticleLogic articleLogic;
        private readonly ContentLogic contentLogic;
        private readonly PublicInformationLogic publicInformationLogic;
        private readonly ArchiveLogic archiveLogic;
        private readonly PhotoLogic photoLogic;
        private readonly VideoLogic videoLogic;
        private readonly BaseContentLogicHelper baseContentLogicHelper;
        private readonly ContentExtendFieldLogic extendFieldLogic;
        public BaseBatchReplacementLogic(
            ContentMoldLogic contentMoldLogic,
            NodeLogic nodeLogic,
            ArticleLogic articleLogic,
            ContentLogic contentLogic,
            PublicInformationLogic publicInformationLogic,
            ArchiveLogic archiveLogic,
            PhotoLogic photoLogic,
            VideoLogic videoLogic,
            BaseContentLogicHelper baseContentLogicHelper,
            ContentExtendFieldLogic extendFieldLogic)
        {
            this.contentMoldLogic = contentMoldLogic;
            this.nodeLogic = nodeLogic;
            this.articleLogic = articleLogic;
            this.contentLogic = contentLogic;
            this.publicInformationLogic = publicInformationLogic;
            this.archiveLogic = archiveLogic;
            this.photoLogic = photoLogic;
            this.videoLogic = videoLogic;
            this.baseContentLogicHelper = baseContentLogicHelper;
            this.extendFieldLogic = extendFieldLogic;
        }
        /// <summary>
        /// Any MoldType outside the six listed cases leaves the list empty. Passing moldId lets the
        /// extend fields of that model be appended after the built-in ones.
        /// </summary>
        internal List<SelectListItem> GetFields(int moldId)
        {
            var contentMold = contentMoldLogic.GetEntity(x => x.MoldId == moldId);
            List<SelectListItem> sList = new List<SelectListItem>();
            switch (contentMold.MoldType)
            {
                case MoldType.Article:
                    sList = GetContentFieldList<Article>(moldId);
                    break;
                case MoldType.Content:
                    sList = GetContentFieldList<Content>(moldId);
                    break;
                case MoldType.Photo:
                    sList = GetContentFieldList<Photo>(moldId);
                    break;
                case MoldType.Video:
                    sList = GetContentFieldList<Video>(moldId);
                    break;
                case MoldType.PublicInformation:
                    sList = GetContentFieldList<PublicInformation>(moldId);
                    break;
                case MoldType.Archive:
                    sList = GetContentFieldList<Archive>(moldId);
                    break;
            }
            return sList;
        }
        /// <summary>
        /// Calls GetContentFieldList with its default id 0, so no extend fields are added. Distinct
        /// keeps the first item for each display text, so a field shared by several types keeps the
        /// entry from the earliest type added, Article first.
        /// </summary>
        internal List<SelectListItem> GetAllContentFieldList()
        {
            List<SelectListItem> selectListItems = new List<SelectListItem>();
            selectListItems.AddRange(GetContentFieldList<Article>());
            selectListItems.AddRange(GetContentFieldList<Content>());
            selectListItems.AddRange(GetContentFieldList<Photo>());
            selectListItems.AddRange(GetContentFieldList<Video>());
            selectListItems.AddRange(GetContentFieldList<PublicInformation>());
            selectListItems.AddRange(GetContentFieldList<Archive>());
            var result = new EqualityComparerHelper<SelectListItem>((x, y) => string.Equals(x.Text, y.Text));
            return selectListItems.Distinct(result).ToList();
        }
        /// <summary>
        /// Preview path: returns at most 10 matching records (see IsExceedCount). A model id with
        /// no mold yields a null MoldType and so an empty list.
        /// </summary>
        internal List<BatchReplacementMatchContentViewModel> GetReplaceMatches(BatchReplacementViewModel viewModel)
        {
            var moldType = contentMoldLogic.GetEntity(x => x.MoldId == Convert.ToInt32(viewModel.MoldId))?.MoldType;
            return GetReplaceMatchContent(moldType, viewModel);
        }
        /// <summary>
        /// The generic type argument takes no part in the body; the content type is chosen from the
        /// model's MoldType.
        /// </summary>
        internal void BatchReplacement<TModel>(BatchReplacementViewModel viewModel, string currentAdministratorName)
            where TModel : class, IContent, new()
        {
            try
            {
                // Marks a run as active and resets both counters; the finally block clears the
                // flag again even after an exception.
                BatchReplaceGlobalVariable.StartedReplace = true;
                BatchReplaceGlobalVariable.UpdateFailCount = 0;
                BatchReplaceGlobalVariable.UpdateSuccessCount = 0;
                var contentMold = contentMoldLogic.GetAll().Where(x => x.MoldId == Convert.ToInt32(viewModel.MoldId)).FirstOrDefault();
                var moldType = contentMold?.MoldType;
                switch (moldType)
                {
                    case MoldType.Article:
                        // AsNoTracking here only shapes the query handed over;
                        // ReplacePropertyValue uses it just for the row count and re-queries each
                        // page itself.
                        var articles = articleLogic.GetAll().Where(GetContentExpression<Article>(viewModel)).AsNoTracking();
                        ReplacePropertyValue(articles, viewModel, currentAdministratorName);
                        break;
                    case MoldType.Photo:
                        var photos = photoLogic.GetAll().Where(GetContentExpression<Photo>(viewModel)).AsNoTracking();
                        ReplacePropertyValue(photos, viewModel, currentAdministratorName);
                        break;
                    case MoldType.Video:
                        var videos = videoLogic.GetAll().Where(GetContentExpression<Video>(viewModel)).AsNoTracking();
                        ReplacePropertyValue(videos, viewModel, currentAdministratorName);
                        break;
                    case MoldType.Content:
                        var contents = contentLogic.GetAll().Where(GetContentExpression<Content>(viewModel)).AsNoTracking();
                        ReplacePropertyValue(contents, viewModel, currentAdministratorName);
                        break;
                    case MoldType.PublicInformation:
                        var publicInformations = publicInformationLogic.GetAll().Where(GetContentExpression<PublicInformation>(viewModel)).AsNoTracking();
                        ReplacePropertyValue(publicInformations, viewModel, currentAdministratorName);
                        break;
                    case MoldType.Archive:
                        var archives = archiveLogic.GetAll().Where(GetContentExpression<Archive>(viewModel)).AsNoTracking();
                        ReplacePropertyValue(archives, viewModel, currentAdministratorName);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Only errors outside per-item handling reach here; per-item failures are caught
                // and logged in ReplaceValue and ModifyContent, so one bad record does not stop
                // the run.
                Logger.AddFileLogByAsync("批量替换时发生错误：" + ex.Message);
            }
            finally
            {
                BatchReplaceGlobalVariable.StartedReplace = false;
            }
        }
        /// <summary>
        /// A node id of -1 stands for "all nodes" wherever this helper is used.
        /// </summary>
        protected bool IsAllNode(int nodeId) => nodeId == -1;
        /// <summary>
        /// Built-in properties qualify only if they carry BatchReplacementFieldAttribute; their
        /// value is the property name used later with reflection, and their text is the DisplayName
        /// of the first BaseAttribute, which can be null.
        /// </summary>
        protected List<SelectListItem> GetSelectListItems(PropertyInfo[] propertyInfos, int moldId)
        {
            List<SelectListItem> sList = new List<SelectListItem>();
            foreach (var propertyInfo in propertyInfos)
            {
                if (propertyInfo.CustomAttributes.Any(p => p.AttributeType == typeof(BatchReplacementFieldAttribute)))
                {
                    SelectListItem selectListItem = new SelectListItem()
                    {
                        Value = propertyInfo.Name,
                        Text = propertyInfo.GetCustomAttributes<BaseAttribute>().FirstOrDefault()?.DisplayName
                    };
                    sList.Add(selectListItem);
                }
            }
            //附加字段
            if (moldId > 0)
            {
                var contentMold = contentMoldLogic.GetEntity(moldId);
                foreach (var extendField in contentMold.ExtendFields)
                {
                    // Only TextBox, TextArea and HtmlEditor extend fields are offered, since
                    // replacement works on text; their value is the extend field name, matched
                    // later against ExtendContentObject keys.
                    if (extendField.ExtendFieldControlType == ExtendFieldControlType.TextBox || extendField.ExtendFieldControlType == ExtendFieldControlType.TextArea||extendField.ExtendFieldControlType==ExtendFieldControlType.HtmlEditor)
                    {
                        SelectListItem selectListItem = new SelectListItem()
                        {
                            Value = extendField.ExtendFieldName,
                            Text = extendField.ExtendFieldDisplayName
                        };
                        sList.Add(selectListItem);
                    }
                }
            }
            return sList;
        }
        /// <summary>
        /// Empty hook called by ModifyContent after each successful save, for subclasses to
        /// override.
        /// </summary>
        protected virtual void OnReplaceSuccessExecuting()
        {
        }
        /// <summary>
        /// Empty hook called by ModifyContent after a failed save, once the entity state has been
        /// reset.
        /// </summary>
        protected virtual void OnReplaceFailExecuting()
        {
        }
        /// <summary>
        /// With UseRegular, OldValue is a pattern and NewValue may use group references: pattern
        /// "a(b)" with "$1x" turns "zab" into "zbx". Without it, plain text is replaced in every
        /// occurrence: "Cat cat" with "cat"→"dog" gives "Cat dog", or "dog dog" when IgnoreCase is
        /// set.
        /// </summary>
        protected string GetReplaceValue(string value, BatchReplacementViewModel viewModel)
        {
            string replaceValue;
            if (viewModel.UseRegular)
            {
                replaceValue = viewModel.IgnoreCase ? new Regex(viewModel.OldValue, RegexOptions.IgnoreCase).Replace(value, viewModel.NewValue) : new Regex(viewModel.OldValue).Replace(value, viewModel.NewValue);
            }
            else
            {
                replaceValue = viewModel.IgnoreCase ? ReplaceUpdateForTextIgnoreCase(value, viewModel.OldValue, viewModel.NewValue) : value.Replace(viewModel.OldValue, viewModel.NewValue);
            }
            return replaceValue;
        }
        /// <summary>
        /// Returns the matching field names joined with commas, or their display names when
        /// returnDisplayName is true (used by the preview). An empty string means no field matched
        /// or an exception was logged.
        /// </summary>
        protected string GetMatchFields<TModel>(TModel model,
            BatchReplacementViewModel viewModel, bool returnDisplayName = false)
            where TModel : class, IContent, new()
        {
            try
            {
                var type = model.GetType();
                var contentMold = contentMoldLogic.GetEntity(viewModel.MoldId);
                List<string> matchFields = new List<string>();
                // Field holds the user's selected field names, comma-separated, as produced by the
                // Value of the pick-list items.
                string[] fields = viewModel.Field.Split(',');
                for (int i = 0; i < fields.Length; i++)
                {
                    string field = fields[i];
                    var property = type.GetProperty(field);
                    if (property != null && viewModel.OldValue != null)
                    {
                        string value = property.GetValue(model)?.ToString();
                        if (!string.IsNullOrEmpty(value) && IsMatch(value, viewModel))
                        {
                            matchFields.Add(returnDisplayName ? property.GetCustomAttributes<BaseAttribute>().FirstOrDefault()?.DisplayName : field);
                        }
                    }
                    // Names that are not real properties are looked up as extend fields, so
                    // ExtendContentObject must already be filled by InitExtendContent before this
                    // is called.
                    if (property == null && model.ExtendContentObject.ContainsKey(field))
                    {
                        string value = model.ExtendContentObject[field]?.ToString();
                        // The display name comes from the model's extend field definitions, so the
                        // field has to be defined on the mold given by viewModel.MoldId.
                        var displayName = contentMold.ExtendFields.ToList().Find(x => x.ExtendFieldName == field).ExtendFieldDisplayName;
                        if (!string.IsNullOrEmpty(value) && IsMatch(value, viewModel))
                        {
                            matchFields.Add(returnDisplayName ? displayName : field);
                        }
                    }
                }
                return string.Join(",", matchFields);
            }
            catch (Exception ex)
            {
                AddErrorLog(model, ex);
                return string.Empty;
            }
        }
        /// <summary>
        /// Returns false only for exactly the empty string returned by GetMatchFields when nothing
        /// matched.
        /// </summary>
        protected bool IsMatchContent(string fields)
        {
            if (fields == string.Empty)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Strings.Replace with start 1 and count -1 replaces every occurrence; CompareMethod.Text
        /// makes the comparison case-insensitive.
        /// </summary>
        protected string ReplaceUpdateForTextIgnoreCase(string expression, string find, string replacement)
        {
            return Strings.Replace(expression, find, replacement, 1, -1, Microsoft.VisualBasic.CompareMethod.Text);
        }
        /// <summary>
        /// Plain case-insensitive matching upper-cases both sides and tests containment, e.g.
        /// "Hello" contains "ELL"; regex matching uses the same pattern and options as
        /// GetReplaceValue.
        /// </summary>
        protected bool IsMatch(string value, BatchReplacementViewModel viewModel)
        {
            if (viewModel.UseRegular)
            {
                return viewModel.IgnoreCase ? Regex.IsMatch(value, viewModel.OldValue, RegexOptions.IgnoreCase) : Regex.IsMatch(value, viewModel.OldValue);
            }
            else
            {
                return viewModel.IgnoreCase ? value.ToUpper().Contains(viewModel.OldValue.ToUpper()) : value.Contains(viewModel.OldValue);
            }
        }
        /// <summary>
        /// Reads all public properties of the content type; the id is passed on as the mold id, so
        /// 0 skips extend fields.
        /// </summary>
        protected List<SelectListItem> GetContentFieldList<TModel>(int modelId = 0)
            where TModel : class, IContent, new()
        {
            var propertyInfos = typeof(TModel).GetProperties();
            return GetSelectListItems(propertyInfos, modelId);
        }
        /// <summary>
        /// "3,,5" parses to [3, 5], since empty entries are dropped; a non-numeric entry makes
        /// int.Parse throw. Only ids of existing nodes that have a MoldId are kept.
        /// </summary>
        protected List<int> StringNodesToListInt(string stringNodeIds)
        {
            List<int> nodeIds = new List<string>(stringNodeIds.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries)).Select(int.Parse).ToList();
            var cmIds = nodeLogic.GetMany(p => nodeIds.Contains(p.NodeId) && p.MoldId != null).Select(p => p.NodeId);
            return cmIds.ToList();
        }
        /// <summary>
        /// A null or unlisted MoldType falls through the switch and returns an empty list.
        /// </summary>
        private List<BatchReplacementMatchContentViewModel> GetReplaceMatchContent(MoldType? moldType, BatchReplacementViewModel viewModel)
        {
            List<BatchReplacementMatchContentViewModel> matchContents = new List<BatchReplacementMatchContentViewModel>();
            switch (moldType)
            {
                case MoldType.Article:
                    var articles = GetContents<Article>(viewModel);
                    matchContents = GetMatchContentByFields(articles, viewModel);
                    break;
                case MoldType.Photo:
                    var photos = GetContents<Photo>(viewModel);
                    matchContents = GetMatchContentByFields(photos, viewModel);
                    break;
                case MoldType.Video:
                    var videos = GetContents<Video>(viewModel);
                    matchContents = GetMatchContentByFields(videos, viewModel);
                    break;
                case MoldType.Content:
                    var contents = GetContents<Content>(viewModel);
                    matchContents = GetMatchContentByFields(contents, viewModel);
                    break;
                case MoldType.PublicInformation:
                    var publicInformations = GetContents<PublicInformation>(viewModel);
                    matchContents = GetMatchContentByFields(publicInformations, viewModel);
                    break;
                case MoldType.Archive:
                    var archives = GetContents<Archive>(viewModel);
                    matchContents = GetMatchContentByFields(archives, viewModel);
                    break;
            }
            return matchContents;
        }
        /// <summary>
        /// Returns a query with the site/node filter applied; GetMatchContentByFields uses it only
        /// for the total count.
        /// </summary>
        private IQueryable<TModel> GetContents<TModel>(BatchReplacementViewModel viewModel) where TModel : class, IContent, new()
        {
            var logic = GetLogicByTypeName<TModel>();
            return logic.GetAll().Where(GetContentExpression<TModel>(viewModel));
        }
        /// <summary>
        /// Pages through the filtered rows 100 at a time, newest ContentId first, and stops once 10
        /// matches are collected. With 250 rows, pagecount is ceil(2.5) = 3; with 0 rows the loop
        /// never runs.
        /// </summary>
        private List<BatchReplacementMatchContentViewModel> GetMatchContentByFields<TModel>(IQueryable<TModel> contents, BatchReplacementViewModel viewModel)
            where TModel : class, IContent, new()
        {
            int pageSize = 100;
            int index = 1;
            int totalCount = contents.Count();
            double pagecount = Math.Ceiling(totalCount / (float)pageSize);
            List<BatchReplacementMatchContentViewModel> matchContents = new List<BatchReplacementMatchContentViewModel>();
            for (; index <= pagecount; index++)
            {
                // Checked before each page and again before each item, so no further pages are
                // loaded once the cap is reached.
                if (IsExceedCount(matchContents))
                {
                    break;
                }
                var logic = GetLogicByTypeName<TModel>();
                var queryableDataSet = logic.GetAll().Where(GetContentExpression<TModel>(viewModel));
                var psl = queryableDataSet.OrderByDescending(p => p.ContentId);
                // Each page is fetched with a query rebuilt from the same filter, using the total
                // counted before the loop.
                var pagedList = new PagedList<TModel>(psl, index, pageSize, totalCount, false, false);
                var gets = pagedList.QueryableDateSet.ToList();
                foreach (var item in gets)
                {
                    if (IsExceedCount(matchContents))
                    {
                        break;
                    }
                    // Extend field definitions are reloaded for every item; InitExtendContent then
                    // fills ExtendContentObject from the item's stored ExtendContent so
                    // GetMatchFields can test extend fields.
                    var extendFields = extendFieldLogic.GetMany(p => p.MoldId == viewModel.MoldId).ToList();
                    // 初始化扩展属性
                    item.ExtendContentObject.InitExtendContent(extendFields, item.ExtendContent);
                    string matchFields = GetMatchFields(item, viewModel, true);
                    if (matchFields != string.Empty)
                    {
                        BatchReplacementMatchContentViewModel batchReplacementMatchContentViewModel = new BatchReplacementMatchContentViewModel()
                        {
                            ContentId = item.ContentId,
                            Fields = matchFields,
                            NodeName = item.Node.NodeName,
                            Title = item.Title
                        };
                        matchContents.Add(batchReplacementMatchContentViewModel);
                    }
                }
            }
            return matchContents;
        }
        /// <summary>
        /// Maps the type name to its logic service; the as-cast yields null when the service is not
        /// a BaseContentLogic of that type, and unknown names return null too.
        /// </summary>
        private BaseContentLogic<TModel> GetLogicByTypeName<TModel>() where TModel : class, IContent, new()
        {
            var name = typeof(TModel).Name;
            switch (name)
            {
                case "Article":
                    return articleLogic as BaseContentLogic<TModel>;
                case "Content":
                    return contentLogic as BaseContentLogic<TModel>;
                case "PublicInformation":
                    return publicInformationLogic as BaseContentLogic<TModel>;
                case "Archive":
                    return archiveLogic as BaseContentLogic<TModel>;
                case "Photo":
                    return photoLogic as BaseContentLogic<TModel>;
                case "Video":
                    return videoLogic as BaseContentLogic<TModel>;
                default:
                    return null;
            }
        }
        private bool IsExceedCount(List<BatchReplacementMatchContentViewModel> matchContents)
        {
            // Caps the preview at 10 matched records.
            return matchContents.Count >= 10;
        }
        /// <summary>
        /// SiteId 0 leaves the filter as p =&gt; true, selecting every row. Otherwise an empty
        /// NodeId limits rows to the site, while a node list limits them to those nodes only,
        /// without a site check.
        /// </summary>
        private Expression<Func<TModel, bool>> GetContentExpression<TModel>(BatchReplacementViewModel viewModel)
            where TModel : class, IContent, new()
        {
            Expression<Func<TModel, bool>> where = p => true;
            if (viewModel.SiteId != 0)
            {
                if (string.IsNullOrEmpty(viewModel.NodeId))
                {
                    where = where.And(p => p.BelongSiteId == viewModel.SiteId);
                }
                else
                {
                    // The resolved id list is captured by the lambda below, so the query tests
                    // NodeId membership against it.
                    List<int> nodeIds = StringNodesToListInt(viewModel.NodeId);
                    where = where.And(p => nodeIds.Contains((int)p.NodeId));
                }
            }
            return where;
        }
        /// <summary>
        /// Same paging as GetMatchContentByFields but with no cap: every page is loaded untracked
        /// and each item goes through ReplaceValue. The count is taken once; since the filter does
        /// not test field values, replacing text does not shift rows between pages.
        /// </summary>
        private void ReplacePropertyValue<T>(IQueryable<T> contents, BatchReplacementViewModel viewModel, string currentAdministratorName)
            where T : class, IContent, new()
        {
            int pageSize = 100;
            int index = 1;
            int totalCount = contents.Count();
            double pagecount = Math.Ceiling(totalCount / (float)pageSize);
            for (; index <= pagecount; index++)
            {
                var logic = GetLogicByTypeName<T>();
                var model = logic.GetAll().Where(GetContentExpression<T>(viewModel)).AsNoTracking();
                var psl = model.OrderByDescending(p => p.ContentId);
                var pagedList = new PagedList<T>(psl, index, pageSize, totalCount, false, false);
                var gets = pagedList.QueryableDateSet.ToList();
                foreach (var item in gets)
                {
                    ReplaceValue(item, viewModel, currentAdministratorName);
                }
                // Pauses 100 ms between pages, on top of the pause ModifyContent adds before each
                // save.
                Thread.Sleep(100);
            }
        }
        /// <summary>
        /// For one record: fill extend values, find the matching fields, rewrite each one, save
        /// once through ModifyContent, then write a batch log line. Any exception is logged against
        /// the item and the run moves on.
        /// </summary>
        private void ReplaceValue<TModel>(TModel item, BatchReplacementViewModel viewModel, string currentAdministratorName)
            where TModel : class, IContent, new()
        {
            try
            {
                var extendFields = extendFieldLogic.GetMany(p => p.MoldId == viewModel.MoldId).ToList();
                // 初始化扩展属性
                item.ExtendContentObject.InitExtendContent(extendFields, item.ExtendContent);
                // Called without display names, so the result holds property or extend field names
                // that can be looked up below.
                var fields = GetMatchFields(item, viewModel);
                if (IsMatchContent(fields))
                {
                    string[] matchFields = fields.Split(',');
                    foreach (var field in matchFields)
                    {
                        var property = item.GetType().GetProperty(field);
                        if (property != null)
                        {
                            var oldValue = property.GetValue(item).ToString();
                            var newValue = GetReplaceValue(oldValue, viewModel);
                            // ChangeType converts the replaced text back to the property's type;
                            // for string properties it is the text itself.
                            property.SetValue(item, Convert.ChangeType(newValue, property.PropertyType));
                        }
                        // Checked independently of the property branch, so a name that is both a
                        // property and an extend key is replaced in both places.
                        if (item.ExtendContentObject.ContainsKey(field))
                        {
                            var oldValue = item.ExtendContentObject[field].ToString();
                            var newValue = GetReplaceValue(oldValue, viewModel);
                            item.ExtendContentObject[field] = newValue;
                            // The stored XML is turned into JSON, read as a string dictionary,
                            // updated at the field, and written back as XML, so ExtendContent
                            // holds the new value as well as ExtendContentObject.
                            var json = ConverJson(item.ExtendContent).ToString();
                            var array = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
                            array[field] = newValue;
                            item.ExtendContent = ExtendContentBinder.FixedExtendContentBind(array);
                        }
                    }
                    // Saved once per record, after all matched fields are changed.
                    ModifyContent(item, currentAdministratorName);

                    // 获取日志
                    string logContent = $"替换时间：{DateTime.Now}，要替换的内容：{viewModel.OldValue}，替换后的内容：{viewModel.NewValue}，{typeof(TModel).Name}ID：{item.ContentId}，标题：{item.Title}，替换的字段：[{fields}]";
                    // 输出至日志
                    Logger.AddBatchReplacementFileLogByAsync(logContent);
                }
            }
            catch (Exception ex)
            {
                AddErrorLog(item, ex);
            }
        }
        /// <summary>
        /// Turns the stored ExtendContent XML into a JSON object of field names to values. Null
        /// input or the empty root element returns null.
        /// </summary>
        private object ConverJson(string json)
        {
            if (json == "<ExtendContent xmlns=\"\" />" || json == null)
            {
                return null;
            }

            XmlDocument xmldoc = new XmlDocument();
            // A null XmlResolver keeps LoadXml from resolving external resources named in the
            // document.
            xmldoc.XmlResolver = null;
            xmldoc.LoadXml(json);
            // SerializeXmlNode wraps the fields in the root name, e.g.
            // {"ExtendContent":{"a":"x"}}. Removing the prefix and the final closing brace leaves
            // {"a":"x"}.
            string jsonStr = JsonConvert.SerializeXmlNode(xmldoc);
            jsonStr = jsonStr.Replace("{\"ExtendContent\":", string.Empty);
            jsonStr = jsonStr.Substring(0, jsonStr.Length - 1);
            //https://learn.microsoft.com/en-us/dotnet/standard/serialization/system-text-json/deserialization
            //https://learn.microsoft.com/en-us/dotnet/api/system.text.json.jsondocument?view=net-7.0
            object jsonObj = System.Text.Json.JsonSerializer.Deserialize<object>(jsonStr);//反序列化后的Json数据格式
            return jsonObj;
        }
        /// <summary>
        /// Stamps UpdateTime and saves through InfoManageUpdate. On failure the entity is set
        /// Unchanged in the logic's DbContext so its pending edits are not written by a later save
        /// on that context, then the fail hook runs and the error is logged.
        /// </summary>
        private void ModifyContent<TModel>(TModel model, string currentAdministratorName) where TModel : class, IContent, new()
        {
            var logic = GetLogicByTypeName<TModel>();
            try
            {
                // Adds a 100 ms pause before every save.
                Thread.Sleep(100);
                model.UpdateTime = DateTime.Now;
                baseContentLogicHelper.InfoManageUpdate(model, currentAdministratorName);
                OnReplaceSuccessExecuting();
            }
            catch (Exception ex)
            {
                logic.Repository.DbContext.Entry(model).State = EntityState.Unchanged;
                OnReplaceFailExecuting();
                AddErrorLog(model, ex);
            }
        }
        /// <summary>
        /// Besides logging the model name, id, title, site and message, it clears StartedReplace,
        /// so a single item error marks the run as no longer active while the loop keeps going.
        /// </summary>
        private void AddErrorLog<TModel>(TModel model, Exception exception)
            where TModel : class, IContent, new()
        {
            BatchReplaceGlobalVariable.StartedReplace = false;
            Logger.AddFileLogByAsync(exception,
                "批量替换时出错，所属模型：" + typeof(TModel).Name + "，Id：" + model.ContentId
                + "，标题：" + model.Title + "，所属站点：" + model.BelongSiteId + "，错误信息：" + exception.Message);
        }
    }
}
