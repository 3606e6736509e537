/*
 * Builds an in-memory report of article counts by review status, one row per inputter and origin
 * plus one row per submitting user. It reads filter groups from the grid parameters and turns the
 * publish-time range, source choices and site into an expression over Article. It then runs one
 * left-joined query and loads the rows. Administrator rows are split into local and site-submitted
 * entries, and user rows are resolved through userProvider. Name and department text filters and
 * the sort all run in memory on the finished view models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class ArticleScoreLogic : BaseLogic<ArticleScore, GenericRepository<ArticleScore, ContentManageDbContext>>
    {

        /// <summary>
        /// 通过数据量和审核数据量统计
        /// </summary>
        /// <param name="gridParameters"></param>
        /// <param name="showAllSites">刷新全部站点</param>
        /// <returns></returns>
        public IEnumerable<ScoreByApproveDataCountViewModel> GetScoreByApproveDataCount(PageSearchParameters gridParameters, bool showAllSites = false)
        {
            #region 搜索条件

            // The original column is kept for the final in-memory sort, because these four names
            // are view-model fields computed below. The shared parameter object has the column
            // blanked.
            var sortColumn = gridParameters.SortColumn;
            if (gridParameters.SortColumn == "TotalScore" || gridParameters.SortColumn == "DataCount" ||
                gridParameters.SortColumn == "ApproveDataCount" || gridParameters.SortColumn == "NickName")
            {
                gridParameters.SortColumn = string.Empty;
            }


            // The default bounds hold unless a PublishTime group supplies its own pair.
            var publishTimeFrom = dateTimeMinValue;
            var publishTimeTo = dateTimeMaxValue;
            var administratorName = string.Empty;
            var departmentName = string.Empty;
            var nickName = string.Empty;
            var siteId = SiteContext.Current.SiteId;
            var originHashSet = new HashSet<string>(3); //用来存储来源的HashSet
            if (gridParameters.Where != null && gridParameters.Where.Groups.Count > 0)
            {
                foreach (var rule in gridParameters.Where.Groups)
                {
                    // Each group is identified by the field of its first rule. A PublishTime group
                    // must carry at least two rules: the first is the start and the second is the
                    // end.
                    if (string.Equals(rule.Rules[0].Field, "PublishTime", StringComparison.OrdinalIgnoreCase))
                    {
                        publishTimeFrom = Convert.ToDateTime(rule.Rules[0].Data);
                        publishTimeTo = Convert.ToDateTime(rule.Rules[1].Data);
                    }

                    if (string.Equals(rule.Rules[0].Field, "NickName", StringComparison.OrdinalIgnoreCase))
                    {
                        nickName = rule.Rules[0].Data;
                    }
                    
                    if (string.Equals(rule.Rules[0].Field, "AdministratorName", StringComparison.OrdinalIgnoreCase))
                    {
                        administratorName = rule.Rules[0].Data;
                    }
                    
                    if (string.Equals(rule.Rules[0].Field, "DepartmentName", StringComparison.OrdinalIgnoreCase))
                    {
                        departmentName = rule.Rules[0].Data;
                    }

                    // Every rule in a Source group adds its value, and repeated values collapse in
                    // the set.
                    if (string.Equals(rule.Rules[0].Field, "Source", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (var item in rule.Rules)
                        {
                            originHashSet.Add(item.Data);
                        }
                    }
                }
            }

            // siteOnly is three-state: false means current-site articles only (no SourceSiteId),
            // true means other-site articles only, and null means neither or both.
            // siteOnlyHasValue tells "both" apart from "neither".
            bool? siteOnly = default;
            var siteOnlyHasValue = false;
            bool? isUserSubmission = default;


            Expression<Func<Article, bool>> exp = x =>
                x.PublishTime >= publishTimeFrom && x.PublishTime <= publishTimeTo;

            if (originHashSet.Any())
            {
                var count = originHashSet.Count;
                // With three distinct values selected, no source filter is added.
                if (count < 3)//没有选择3种来源中的所有种来源（选择了全部就不过滤）
                {
                    if (originHashSet.Contains("UserSubmission"))
                    {
                        isUserSubmission = true;
                    }

                    if (originHashSet.Contains("CurrentSiteOnly"))
                    {
                        siteOnlyHasValue = true;
                        siteOnly = false;
                    }

                    if (originHashSet.Contains("OtherSiteOnly"))
                    {
                        siteOnlyHasValue = true;
                        // If both site options are chosen, the second one resets siteOnly to null,
                        // so the site condition is dropped.
                        if (siteOnly.HasValue)
                        {
                            siteOnly = null;
                        }
                        else
                        {
                            siteOnly = true;
                        }
                    }

                    // Example: {CurrentSiteOnly, UserSubmission} gives siteOnly = false and
                    // isUserSubmission = true. That keeps articles without SourceSiteId or with
                    // UserId > 0.
                    if (siteOnly != null && isUserSubmission != null)
                    {
                        exp = exp.And(x => x.SourceSiteId.HasValue == siteOnly.Value || x.UserId > 0);
                    }
                    else if (siteOnly != null && isUserSubmission == null)
                    {
                        // A single site option without UserSubmission also excludes user-submitted
                        // articles (UserId == 0).
                        exp = exp.And(x => x.SourceSiteId.HasValue == siteOnly.Value && x.UserId == 0);
                    }
                    else if (siteOnly == null && isUserSubmission != null)
                    {
                        // Only reached when UserSubmission is the sole recognised choice.
                        exp = exp.And(x => x.UserId > 0);
                    }
                    else if (siteOnlyHasValue)
                    {
                        // Both site options without UserSubmission: any administrator-entered
                        // article, whatever its origin.
                        exp = exp.And(x => x.UserId == 0);
                    }
                }
            }

            if (!showAllSites)
            {
                // siteId was captured from SiteContext before the filters were built.
                exp = exp.And(x => x.BelongSiteId == siteId);
            }
            #endregion

            var dbSetAdmin = this.Repository.DbContext.Administrators;

            var articles = this.Repository.DbContext.Articles.Where(exp);

            // All departments are loaded once so their names can be looked up in memory for each
            // inputter.
            var departments = globalDepartmentLogic.GetAll().Select(x => new { x.DepartmentId, x.DepartmentName })
                .ToList();

            // The GroupJoin with DefaultIfEmpty is a left join, so articles without a matching
            // administrator still appear. Only article columns are projected, and the query runs
            // at ToList.
            var articleRows = articles.GroupJoin(dbSetAdmin,
                                  a => a.Inputter,
                                  b => b.AdministratorName,
                                  (a, bb) => new { a, bb })
                .SelectMany(h => h.bb.DefaultIfEmpty(), (h, b) => new ScoreByApproveDataCountTempViewModel
                {
                    UserId = h.a.UserId, //原录入用户
                    DepartmentId = h.a.DepartmentId,
                    SourceSiteId = h.a.SourceSiteId,
                    ArticleStatus = h.a.Status,
                    Inputter = h.a.Inputter//原录入用户名
                }).ToList();


            if (string.IsNullOrEmpty(sortColumn))
            {
                // Applies only to the in-memory sort at the end, and only when the caller gave no
                // column.
                sortColumn = "ApproveDataCount"; //没有排序字段就使用默认的这个
            }

            // Ids are given in creation order across all three sections, starting at 1. Sorting
            // later does not renumber them.
            var id = 1;
            var sort = gridParameters.SortOrder;
            var predicate = GetOrderByExpression<ScoreByApproveDataCountViewModel>(sortColumn);

            var viewModels = new List<ScoreByApproveDataCountViewModel>();

            // Rows with a blank Inputter never reach the administrator sections.
            var adminNames = articleRows.Where(x => !string.IsNullOrWhiteSpace(x.Inputter)).Select(x => x.Inputter).Distinct()
                .ToList();

            // One query fetches every needed administrator instead of one query per name.
            var users = dbSetAdmin.Where(x => adminNames.Contains(x.AdministratorName)).ToArray();


            foreach (var userName in adminNames)
            {
                // admin is null when the inputter name has no administrator record, and the
                // nickname then falls back to "无昵称".
                var admin = users.FirstOrDefault(x => x.AdministratorName == userName);

                //查出本站录入的
                var localEntries = articleRows.Where(x => x.UserId == 0 && x.Inputter == userName && x.SourceSiteId == null).ToList();

                // Each inputter yields up to two rows: one for local entries and one for
                // site-submitted entries.
                if (localEntries.Count > 0)
                {
                    var deptIds = localEntries.Select(x => x.DepartmentId).Distinct().ToArray();

                    var deptName = departments.Where(dept => deptIds.Contains(dept.DepartmentId))
                        .Select(x => x.DepartmentName).Distinct().ToArray();

                    // Several departments are joined with commas. If none of the ids match a known
                    // department, the placeholder "无部门" is used.
                    var deptString = deptName.Any() ? string.Join(",", deptName) : "无部门";

                    // DataCount counts every status here, drafts included, while the three status
                    // counts cover only their own status.
                    var viewModel = new ScoreByApproveDataCountViewModel
                    {
                        AdministratorName = userName,
                        NickName = admin?.NickName ?? "无昵称",
                        DepartmentName = deptString,
                        Source = "本站录入",
                        DataCount = localEntries.Count,
                        ApproveDataCount = localEntries.Where(x => x.ArticleStatus == Status.Approve).Count(),
                        PendingDataCount = localEntries.Where(x => x.ArticleStatus == Status.PendingAudit).Count(),
                        NotApproveDataCount = localEntries.Where(x => x.ArticleStatus == Status.NotApprove).Count(),
                        Id = id++
                    };
                    viewModels.Add(viewModel);
                }


                // Same as above, but for articles that carry a SourceSiteId.
                var submittedEntries = articleRows.Where(x => x.UserId == 0 && x.Inputter == userName && x.SourceSiteId != null).ToList();

                if (submittedEntries.Count > 0)
                {
                    var deptIds = submittedEntries.Select(x => x.DepartmentId).Distinct().ToArray();

                    var deptName = departments.Where(dept => deptIds.Contains(dept.DepartmentId))
                        .Select(x => x.DepartmentName).Distinct().ToArray();

                    var deptString = deptName.Any() ? string.Join(",", deptName) : "无部门";

                    var viewModel = new ScoreByApproveDataCountViewModel
                    {
                        AdministratorName = userName,
                        NickName = admin?.NickName ?? "无昵称",
                        DepartmentName = deptString,
                        Source = "站点报送",
                        DataCount = submittedEntries.Count,
                        ApproveDataCount = submittedEntries.Where(x => x.ArticleStatus == Status.Approve).Count(),
                        PendingDataCount = submittedEntries.Where(x => x.ArticleStatus == Status.PendingAudit).Count(),
                        NotApproveDataCount = submittedEntries.Where(x => x.ArticleStatus == Status.NotApprove).Count(),
                        Id = id++
                    };
                    viewModels.Add(viewModel);
                }
            }


            // Distinct submitting user ids are popped from a stack, so these rows are created in
            // reverse of their first appearance.
            var userIds = new Stack<int>(articleRows.Where(x => x.UserId > 0).Select(x => x.UserId).Distinct().ToArray());

            // All users are fetched in one call. An id the provider does not return is skipped.
            var userlist = userProvider.GetUsersByUserIds(userIds.ToArray()).ToArray();
            while (userIds.TryPop(out var userid))
            {
                var user = userlist.FirstOrDefault(x => x.UserId == userid);
                if (user == null)
                    continue;

                // DataCount leaves out drafts. Pending counts both PendingAudit and Audit.
                var viewModel = new ScoreByApproveDataCountViewModel
                {
                    AdministratorName = user.UserName,
                    NickName = user.NickName,
                    DataCount = articleRows.Where(x => x.UserId == user.UserId && x.ArticleStatus != Status.Draft).Count(), //不含草稿
                    ApproveDataCount = articleRows.Where(x => x.UserId == user.UserId && x.ArticleStatus == Status.Approve)
                        .Count(),
                    PendingDataCount = articleRows.Where(x =>
                            x.UserId == user.UserId && (x.ArticleStatus == Status.PendingAudit ||
                                                    x.ArticleStatus == Status.Audit))
                        .Count(),
                    NotApproveDataCount = articleRows.Where(x => x.UserId == user.UserId && x.ArticleStatus == Status.NotApprove)
                        .Count(),
                    Source = "用户投稿",
                    Id = id++
                };
                viewModels.Add(viewModel);
            }



            // The text filters run on the built rows and match substrings. User-submission rows
            // have no DepartmentName, so a department filter always removes them.
            if (!string.IsNullOrWhiteSpace(departmentName))
            {
                viewModels = viewModels.Where(n => !string.IsNullOrWhiteSpace(n.DepartmentName) && n.DepartmentName.Contains(departmentName)).ToList();
            }

            if (!string.IsNullOrWhiteSpace(nickName))
            {
                viewModels = viewModels.Where(n => !string.IsNullOrWhiteSpace(n.NickName) && n.NickName.Contains(nickName)).ToList();
            }

            if (!string.IsNullOrWhiteSpace(administratorName))
            {
                viewModels = viewModels.Where(n => !string.IsNullOrWhiteSpace(n.AdministratorName) && n.AdministratorName.Contains(administratorName)).ToList();
            }


            // Rebuilt from sortColumn, which holds the caller's column or the ApproveDataCount
            // default.
            predicate = GetOrderByExpression<ScoreByApproveDataCountViewModel>(sortColumn);
            sort = gridParameters.SortOrder;


            // Only "asc", in any letter case, sorts ascending. Every other value sorts descending.
            var result = sort.ToLower() == "asc" ? viewModels.OrderBy(predicate) : viewModels.OrderByDescending(predicate);


            // The ordered sequence is returned without paging.
            return result;
        }
    }
}
