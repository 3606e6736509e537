using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class ArticleScoreLogic
    {
        /// <summary>
        /// 评分统计的一条：当前站点已评分的文章与它的评分
        /// </summary>
        private class ScoredArticle
        {
            public Article Article { get; set; }
            public ArticleScore Score { get; set; }
            public string Source => Article.SourceSiteId == null ? "本站录入" : "站点报送";
        }

        /// <summary>
        /// 列表的搜索条件：每组第一条规则的字段名与值；时间组的 Rules[0]、Rules[1] 为起止
        /// </summary>
        private static Dictionary<string, List<string>> GetSearchValues(PageSearchParameters gridParameters)
        {
            var values = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
            if (gridParameters?.Where == null)
            {
                return values;
            }
            foreach (var group in gridParameters.Where.Groups.Where(g => g.Rules.Count > 0))
            {
                values[group.Rules[0].Field] = group.Rules.Select(r => r.Data).ToList();
            }
            foreach (var rule in gridParameters.Where.Rules)
            {
                values[rule.Field] = new List<string> { rule.Data };
            }
            return values;
        }

        /// <summary>
        /// 当前站点已评分的文章（录入者为管理员），按发布时间或评分时间筛选
        /// </summary>
        private List<ScoredArticle> GetScoredArticles(Dictionary<string, List<string>> values)
        {
            var siteId = SiteContext.Current.SiteId;
            var publishTimeFrom = dateTimeMinValue;
            var publishTimeTo = dateTimeMaxValue;
            var scoreTimeFrom = dateTimeMinValue;
            var scoreTimeTo = dateTimeMaxValue;
            if (values.TryGetValue("PublishTime", out var publishTime) && publishTime.Count > 1)
            {
                publishTimeFrom = Convert.ToDateTime(publishTime[0]);
                publishTimeTo = Convert.ToDateTime(publishTime[1]);
            }
            if (values.TryGetValue("ScoreTime", out var scoreTime) && scoreTime.Count > 1)
            {
                scoreTimeFrom = Convert.ToDateTime(scoreTime[0]);
                scoreTimeTo = Convert.ToDateTime(scoreTime[1]);
            }
            return Repository.DbContext.ArticleScores
                .Where(s => s.Scored && s.SiteId == siteId && s.ScoreTime >= scoreTimeFrom && s.ScoreTime <= scoreTimeTo)
                .Join(Repository.DbContext.Articles.Where(a => a.UserId == 0 && a.PublishTime >= publishTimeFrom && a.PublishTime <= publishTimeTo),
                    s => s.ContentId, a => a.ContentId, (s, a) => new ScoredArticle { Score = s, Article = a })
                .ToList();
        }

        /// <summary>
        /// 按列排序，asc 以外为降序；没有排序列时按 defaultColumn 降序
        /// </summary>
        private IEnumerable<T> Sort<T>(IEnumerable<T> rows, PageSearchParameters gridParameters, string defaultColumn)
        {
            var column = string.IsNullOrEmpty(gridParameters.SortColumn) || typeof(T).GetProperty(gridParameters.SortColumn) == null
                ? defaultColumn : gridParameters.SortColumn;
            var predicate = GetOrderByExpression<T>(column);
            return string.Equals(gridParameters.SortOrder, "asc", StringComparison.OrdinalIgnoreCase) ? rows.OrderBy(predicate) : rows.OrderByDescending(predicate);
        }

        /// <summary>
        /// 录入员的昵称（没有对应管理员或昵称时为“无昵称”）
        /// </summary>
        private Dictionary<string, string> GetNickNames(List<ScoredArticle> scored)
        {
            var names = scored.Select(s => s.Article.Inputter).Distinct().ToList();
            var admins = Repository.DbContext.Administrators.Where(a => names.Contains(a.AdministratorName)).ToList();
            return names.ToDictionary(n => n, n => admins.FirstOrDefault(a => a.AdministratorName == n)?.NickName ?? "无昵称");
        }

        private static bool Matches(Dictionary<string, List<string>> values, string field, string value)
        {
            return !values.TryGetValue(field, out var search) || string.IsNullOrEmpty(search[0]) || (value ?? string.Empty).Contains(search[0]);
        }

        /// <summary>
        /// 各部门评分情况：每个部门、每种来源一行，报送量、录用量与四项分数之和
        /// </summary>
        public IEnumerable<ScoreOfDepartmentViewModel> GetScoreOfDepartmentData(PageSearchParameters gridParameters)
        {
            var values = GetSearchValues(gridParameters);
            var departments = globalDepartmentLogic.GetAll().ToList();
            int? categoryId = values.TryGetValue("CategoryId", out var category) && int.TryParse(category[0], out var c) ? c : (int?)null;
            var rows = GetScoredArticles(values)
                .GroupBy(s => new { s.Article.DepartmentId, s.Source })
                .Select(g =>
                {
                    var department = departments.FirstOrDefault(d => d.DepartmentId == g.Key.DepartmentId);
                    return new ScoreOfDepartmentViewModel
                    {
                        DepartmentId = g.Key.DepartmentId,
                        DepartmentName = department?.DepartmentName ?? "不属于任何部门",
                        CategoryId = department?.CategoryId,
                        Source = g.Key.Source,
                        DataCount = g.Count(),
                        ApproveDataCount = g.Count(s => s.Article.Status == Status.Approve),
                        ContentScore = g.Sum(s => s.Score.ContentScore),
                        PhotoScore = g.Sum(s => s.Score.PhotoScore),
                        MergeScore = g.Sum(s => s.Score.MergeScore),
                        TimeScore = g.Sum(s => s.Score.TimeScore),
                        TotalScore = g.Sum(s => s.Score.ContentScore + s.Score.PhotoScore + s.Score.MergeScore + s.Score.TimeScore)
                    };
                })
                .Where(r => Matches(values, "DepartmentName", r.DepartmentName) && (categoryId == null || r.CategoryId == categoryId));
            return Sort(rows, gridParameters, "TotalScore");
        }

        /// <summary>
        /// 文章录入员评分情况：每个录入员、每种来源一行
        /// </summary>
        public IEnumerable<ScoreOfInputterViewModel> GetScoreOfInputterData(PageSearchParameters gridParameters)
        {
            var values = GetSearchValues(gridParameters);
            var departments = globalDepartmentLogic.GetAll().ToList();
            var scored = GetScoredArticles(values).Where(s => !string.IsNullOrWhiteSpace(s.Article.Inputter)).ToList();
            var nickNames = GetNickNames(scored);
            var id = 1;
            var rows = scored
                .GroupBy(s => new { s.Article.Inputter, s.Source })
                .Select(g =>
                {
                    var departmentIds = g.Select(s => s.Article.DepartmentId).Distinct().ToList();
                    var departmentNames = departments.Where(d => departmentIds.Contains(d.DepartmentId)).Select(d => d.DepartmentName).ToList();
                    return new ScoreOfInputterViewModel
                    {
                        Id = id++,
                        AdministratorName = g.Key.Inputter,
                        NickName = nickNames[g.Key.Inputter],
                        DepartmentId = departmentIds.Count == 1 ? departmentIds[0] : null,
                        DepartmentName = departmentNames.Any() ? string.Join(",", departmentNames) : "无部门",
                        Source = g.Key.Source,
                        DataCount = g.Count(),
                        ApproveDataCount = g.Count(s => s.Article.Status == Status.Approve),
                        ContentScore = g.Sum(s => s.Score.ContentScore),
                        PhotoScore = g.Sum(s => s.Score.PhotoScore),
                        MergeScore = g.Sum(s => s.Score.MergeScore),
                        TimeScore = g.Sum(s => s.Score.TimeScore),
                        TotalScore = g.Sum(s => s.Score.ContentScore + s.Score.PhotoScore + s.Score.MergeScore + s.Score.TimeScore)
                    };
                })
                .ToList()
                .Where(r => Matches(values, "AdministratorName", r.AdministratorName) && Matches(values, "NickName", r.NickName) && Matches(values, "DepartmentName", r.DepartmentName));
            return Sort(rows, gridParameters, "TotalScore");
        }

        /// <summary>
        /// 录入者稿费：每个录入员的稿费分数之和
        /// </summary>
        public IEnumerable<RemunerationOfInputterViewModel> GetRemunerationOfInputterData(PageSearchParameters gridParameters)
        {
            var values = GetSearchValues(gridParameters);
            var scored = GetScoredArticles(values).Where(s => !string.IsNullOrWhiteSpace(s.Article.Inputter)).ToList();
            var nickNames = GetNickNames(scored);
            var rows = scored
                .GroupBy(s => s.Article.Inputter)
                .Select(g => new RemunerationOfInputterViewModel
                {
                    AdministratorName = g.Key,
                    NickName = nickNames[g.Key],
                    Remuneration = g.Sum(s => s.Score.Remuneration)
                })
                .Where(r => Matches(values, "AdministratorName", r.AdministratorName) && Matches(values, "NickName", r.NickName));
            return Sort(rows, gridParameters, "Remuneration");
        }

        /// <summary>
        /// 稿费统计明细：有稿费的每篇已评分文章一行
        /// </summary>
        public IEnumerable<RemunerationDetailsViewModel> GetRemunerationDetailsData(PageSearchParameters gridParameters)
        {
            var values = GetSearchValues(gridParameters);
            var departments = globalDepartmentLogic.GetAll().ToList();
            var scored = GetScoredArticles(values).Where(s => s.Score.Remuneration > 0 && !string.IsNullOrWhiteSpace(s.Article.Inputter)).ToList();
            var nickNames = GetNickNames(scored);
            int? remuneration = values.TryGetValue("Remuneration", out var r) && int.TryParse(r[0], out var amount) ? amount : (int?)null;
            var rows = scored
                .Select(s => new RemunerationDetailsViewModel
                {
                    AdministratorName = s.Article.Inputter,
                    NickName = nickNames[s.Article.Inputter],
                    DepartmentId = s.Article.DepartmentId,
                    DepartmentName = departments.FirstOrDefault(d => d.DepartmentId == s.Article.DepartmentId)?.DepartmentName ?? "无部门",
                    Source = s.Source,
                    Title = s.Article.Title,
                    Author = s.Article.Author,
                    Remuneration = s.Score.Remuneration,
                    ScoreTime = s.Score.ScoreTime
                })
                .Where(d => (!values.TryGetValue("AdministratorName", out var admin) || string.IsNullOrEmpty(admin[0]) || d.AdministratorName == admin[0])
                            && (!values.TryGetValue("DepartmentName", out var department) || string.IsNullOrEmpty(department[0]) || d.DepartmentName == department[0])
                            && (remuneration == null || d.Remuneration == remuneration));
            return Sort(rows, gridParameters, "ScoreTime");
        }
    }
}
