using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Services;

public partial class ContentBaseService<T> : BaseService<T, GenericRepository<T, ContentManageDbContext>>
    where T : class, IContent, new()
{
    /// <summary>
    /// Filters by the "dispatchdepartment" parameter, a department id or the department's identifier
    /// or name within the given sites; only content of that department is kept and the department is
    /// handed back. Null when the parameter is absent; no content when no department matches.
    /// </summary>
    private IQueryable<T> AnalyzeDispatchDepartment(Dictionary<string, object> parameterDictionary, IQueryable<T> selector,
        List<int> siteIds, out GlobalDepartment dispatchDepartment)
    {
        dispatchDepartment = null;
        if (!parameterDictionary.ContainsKey("dispatchdepartment"))
        {
            return null;
        }
        var value = parameterDictionary["dispatchdepartment"]?.ToString()?.Trim();
        if (!string.IsNullOrEmpty(value))
        {
            var departments = dispatchDepartmentService.GetMany(d => siteIds.Contains(d.SiteId));
            dispatchDepartment = int.TryParse(value, out var departmentId)
                ? departments.FirstOrDefault(d => d.DepartmentId == departmentId)
                : departments.FirstOrDefault(d => d.Identifier == value || d.DepartmentName == value);
        }
        if (dispatchDepartment == null)
        {
            return selector.Where(PredicateBuilder.False<T>());
        }
        var id = dispatchDepartment.DepartmentId;
        return selector.Where(x => x.DepartmentId == id);
    }

    /// <summary>
    /// Filters by the "pushdata" parameter: true keeps only content received by push or submission
    /// from another site, false only content that was not. Null when the parameter is absent or not
    /// a boolean.
    /// </summary>
    private IQueryable<T> AnalyzePushData(Dictionary<string, object> parameterDictionary, IQueryable<T> selector)
    {
        if (!parameterDictionary.ContainsKey("pushdata") || !bool.TryParse(parameterDictionary["pushdata"]?.ToString(), out var pushData))
        {
            return null;
        }
        return pushData
            ? selector.Where(x => x.SourceId > 0 && (x.SourceType == SourceType.Push || x.SourceType == SourceType.Submit))
            : selector.Where(x => !(x.SourceId > 0 && (x.SourceType == SourceType.Push || x.SourceType == SourceType.Submit)));
    }

    /// <summary>
    /// Filters by the "tag" parameter, comma-separated tag names of the given sites; content with any
    /// of them is kept. Only articles and photos carry tags, so other types keep nothing. Null when the
    /// parameter is absent or empty.
    /// </summary>
    private IQueryable<T> AnalyzeTag(Dictionary<string, object> parameterDictionary, IQueryable<T> selector, List<int> siteIds)
    {
        var value = parameterDictionary.ContainsKey("tag") ? parameterDictionary["tag"]?.ToString() : null;
        if (string.IsNullOrWhiteSpace(value))
        {
            return null;
        }
        var names = value.Split(',').Select(x => x.Trim()).Where(x => x.Length > 0).ToList();
        IQueryable<int> contentIds;
        if (typeof(T) == typeof(Article))
        {
            contentIds = Repository.DbContext.ArticleTagRelations.Where(r => names.Contains(r.Tag.TagName) && siteIds.Contains(r.Tag.SiteId)).Select(r => r.ContentId);
        }
        else if (typeof(T) == typeof(Photo))
        {
            contentIds = Repository.DbContext.PhotoTagRelations.Where(r => names.Contains(r.Tag.TagName) && siteIds.Contains(r.Tag.SiteId)).Select(r => r.ContentId);
        }
        else
        {
            return selector.Where(PredicateBuilder.False<T>());
        }
        var ids = contentIds.Distinct().ToList();
        return selector.Where(x => ids.Contains(x.ContentId));
    }
}
