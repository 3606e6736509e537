/*
 * A generic base for admin content controllers that lists shared data-center records joined with a
 * module's own content rows. GetDataCenterDataList filters the records by category, user search
 * rules, site and expiry, then sorts and pages them. It then fills in each row on the page with a
 * site name, an expiry label and whether the current site has already collected it. The remaining
 * helpers pass the model's display name to the base controller's message and title methods, and
 * put data sources and dynamic metadata where views can read them.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 内容管理控制器基类（内容类模块所有的控制器都继承于本类）
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class BaseDataCenterController<TModel, TViewModel, TLogic> : AdminBaseController
       where TModel : class, IContent, new()
       where TViewModel : class, IViewContent, new()
       where TLogic : BaseContentLogic<TModel>
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="logic"></param>
        /// <param name="categoryLogic"></param>
        /// <param name="externalSiteLogic"></param>
        /// <param name="logger"></param>
        protected BaseDataCenterController(TLogic logic, CategoryLogic categoryLogic, ExternalSiteLogic externalSiteLogic, ILogger<BaseDataCenterController<TModel, TViewModel, TLogic>> logger) :
            base(logger)
        {
            // The injected logic objects are kept here for later use, because
            // GetDataCenterDataList reads the repository, categories and external sites through
            // them.
            CategoryLogic = categoryLogic;
            ExternalSiteLogic = externalSiteLogic;
            Logic = logic;
        }

        /// <summary>
        /// 构件的父Id
        /// </summary>
        public virtual int SuperordinateId => Convert.ToInt32(Request.Get("categoryId", "1"));

        /// <summary>
        /// 栏目相关业务逻辑实例。
        /// </summary>
        protected CategoryLogic CategoryLogic { get; }

        /// <summary>
        /// 外站业务逻辑。
        /// </summary>
        protected ExternalSiteLogic ExternalSiteLogic { get; }
        /// <summary>
        /// 内容实体相关业务逻辑实例。
        /// </summary>
        protected TLogic Logic { get; set; }

        #region Override Methods

        /// <summary>
        /// 检查参数
        /// </summary>
        /// <param name="filterContext"></param>
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // Adds nothing to the base checks; derived controllers can override it to add their
            // own checks before the action runs.
            base.OnActionExecuting(filterContext);
        }

        #endregion Override Methods

        /// <summary>
        /// Computed from TModel on each access; every message and title helper below passes this
        /// name on.
        /// </summary>
        private string ModelDisplayName => GetModelDisplayName(typeof(TModel));

        /// <summary>
        /// 在ViewData中注入一个数据源。
        /// </summary>
        /// <param name="dataSourceName">数据源名称，如用于Post的数据类别。</param>
        /// <param name="dataSource">数据源项。</param>
        protected void InjectDataSource(string dataSourceName, IEnumerable dataSource)
        {
            // The key comes from DataSourceHelper, so views that look the source up by the same
            // name through that helper find it.
            var key = DataSourceHelper.GetDataSourceViewDataKey(dataSourceName);
            ViewData[key] = dataSource;
        }

        /// <summary>
        /// 在HttpContext.Items中注入一个动态属性设置。
        /// </summary>
        /// <param name="dataSourceName">数据源名称，如用于Post的数据类别。</param>
        /// <param name="dynamicPropertySetting">动态属性设置。</param>
        protected void InjectPropertyDynamicMetadata(string dataSourceName, DynamicPropertySetting dynamicPropertySetting)
        {
            // The key combines TViewModel and the name, and HttpContext.Items lasts only for the
            // current request, so the setting must be injected on every request that needs it.
            var key = DynamicMetadataHelper.GetMetadataKey(typeof(TViewModel), dataSourceName);
            HttpContext.Items[key] = dynamicPropertySetting;
        }

        protected GridResult GetDataCenterDataList(PageSearchParameters searchParameters, Expression<Func<TViewModel, bool>> predicate = null)
        {
            // Defaults to 0 when no categoryId is given, unlike SuperordinateId, which defaults to
            // 1.
            int categoryId = Convert.ToInt32(Request.Get("categoryId", "0"));

            // flag records that an expiry choice was made. The second variable says whether that
            // choice was "expired" (true) or "unexpired" (false), and is only read when flag is
            // set.
            bool flag = false;
            bool showExpiredDataNotLinkArchieveAssignSite = false;

            //共享数据库
            var sharedDataDbSet = Logic.Repository.DbContext.SharedDataSet;
            // The view model's ContentId is taken from the shared record's Id, not from the
            // content row. A "ContentId" search or sort therefore works on the shared record's Id,
            // while the join matches the shared DataId to the content ContentId.
            var contentDbSet = Logic.Repository.DbSet;

            var viewModels =
                  sharedDataDbSet
                      .Join(contentDbSet, d => d.DataId, c => c.ContentId, (d, c) => new { d, c })
                      .Where(t => t.d.CategoryId == categoryId)
                      .Select(t => new TViewModel
                      {
                          ContentId = t.d.Id,
                          Title = t.c.Title,
                          SharedData=t.d,
                          ContentData=t.c,
                          Site=null,
                          SiteId=t.d.SiteId.GetValueOrDefault(),
                          AuditStatus=t.d.AuditStatus,
                          AutoSync=t.c.AutoSync,
                          ExternalSiteId=t.c.ExternalSiteId,
                          SyncTime=t.d.SyncTime,
                          LinkUrl=t.c.LinkUrl,
                          WordQuantity=t.c.WordQuantity
                      }
                      );

            #region 搜索条件数据类型转换

            //用户指定的搜索参数非空
            if (searchParameters.Where != null && searchParameters.Where.Groups.Any())
            {
                foreach (var group in searchParameters.Where.Groups)
                {
                    foreach (var rule in group.Rules)
                    {
                        switch (rule.Field)
                        {
                            case "ContentId":
                                // int.Parse throws a FormatException when the ContentId rule's
                                // data is not a number.
                                var value = int.Parse(rule.Data);
                                viewModels = viewModels.Where(x => x.ContentId == value);
                                break;

                            case "Title":
                                viewModels = viewModels.Where(x => x.Title.Contains(rule.Data));
                                break;

                            case "Intro":
                                viewModels = viewModels.Where(x => x.ContentData.Intro.Contains(rule.Data));
                                break;

                            case "Inputter":
                                viewModels = viewModels.Where(x => x.ContentData.Inputter.Contains(rule.Data));
                                break;
                        }
                    }

                    // Site rules are matched without regard to case. Their values are either plain
                    // site ids or "ExternalSiteId_" followed by an external site id, and are
                    // collected per group into two lists.
                    var siteRule = group.Rules.FindAll(c => c.Field.Equals("SiteId", StringComparison.CurrentCultureIgnoreCase));
                    List<int> siteIds = new List<int>();
                    List<int> externalIds = new List<int>();
                    foreach (var site in siteRule)
                    {
                        //外站内容是模型id
                        if (site.Data.Contains("ExternalSiteId_"))
                        {
                            // For example, "ExternalSiteId_7" splits on '_' and gives 7, which
                            // goes into externalIds.
                            int id = int.Parse(site.Data.Split('_')[1]);
                            externalIds.Add(id);
                        }
                        else
                        {
                            siteIds.Add(Convert.ToInt32(site.Data));
                        }
                    }
                    if (siteIds.Any() || externalIds.Any())
                    {
                        // A row is kept when its site id is in siteIds or its external site id is
                        // in externalIds. With no site rules, this filter is not added.
                        viewModels = viewModels.Where(x => siteIds.Contains(x.SiteId) || externalIds.Contains(x.ExternalSiteId.Value));
                    }

                    //选择了查看未过期，或者已过期情况
                    var showExpired = group.Rules.FindAll(c => c.Field.Equals("ShowExpiryData", StringComparison.CurrentCultureIgnoreCase));
                    if (showExpired.Any())
                    {
                        var showexpireddata = showExpired.Select(c => c.Data).ToList();
                        // Choosing both expiry values (two rules) means no expiry filter. With any
                        // other count, only the first value decides: "Unexpired", in any case,
                        // selects unexpired rows, and anything else selects expired ones.
                        if (showexpireddata.Count != 2)
                        {
                            flag = true;
                            if (showexpireddata[0].Equals("Unexpired", StringComparison.CurrentCultureIgnoreCase))
                            {
                                showExpiredDataNotLinkArchieveAssignSite = false;
                            }
                            else
                            {
                                showExpiredDataNotLinkArchieveAssignSite = true;
                            }
                        }
                    }
                }
            }

            if (predicate != null)
            {
                // The caller's extra predicate is applied after the search rules and before the
                // expiry filter.
                viewModels = viewModels.Where(predicate);
            }

            var category = CategoryLogic.GetEntity(x => x.CategoryId == categoryId);

            //有效天数
            var effectiveDays = DateTime.Now.Date.AddDays(-category.EffectiveDays);
            if (flag)
            {
                //展示已过期数据
                if (showExpiredDataNotLinkArchieveAssignSite)
                {
                    if (category.EffectiveDays > 0)
                    {
                        viewModels = viewModels.Where(c => c.SyncTime < effectiveDays);
                    }
                    else
                    {
                        // With no expiry period no row can be expired, so asking for expired rows
                        // gives an empty result.
                        viewModels = viewModels.Where(c => false);
                    }
                }
                else
                {
                    if (category.EffectiveDays > 0)
                    {
                        // When EffectiveDays is 0 or less, every row counts as unexpired, so no
                        // filter is added here.
                        viewModels = viewModels.Where(c => c.SyncTime >= effectiveDays);
                    }
                }
            }

            #endregion 搜索条件数据类型转换

            #region 排序

            var sortOrder = searchParameters.SortOrder; //用户指定的排序方式
            // Only SyncTime and ContentId can be sorted. Any other column leaves the order
            // unchanged, and any order other than "asc" sorts descending.
            switch (searchParameters.SortColumn) //指定的列名
            {
                case "SyncTime":
                    viewModels = sortOrder == "asc" ? viewModels.OrderBy(c => c.SyncTime) : viewModels.OrderByDescending(c => c.SyncTime);
                    break;

                case "ContentId":
                    viewModels = sortOrder == "asc" ? viewModels.OrderBy(c => c.ContentId) : viewModels.OrderByDescending(c => c.ContentId);
                    break;
            }

            #endregion 排序

            // Only the page chosen by PageIndex and PageSize is loaded. The site lookup and
            // per-row work below run for that page alone.
            var pagedViewModels = viewModels.ToPagedList(searchParameters.PageIndex, searchParameters.PageSize);

            //分页后的内容实体所在的站点，有可能加入了其他的二级站点，不在tdlindex指定的范围里面
            //直链站点是没有权限限制的
            var currentSiteGroupSiteIds = pagedViewModels.ToList().Where(x =>
               !x.ExternalSiteId.HasValue).Select(x => x.SiteId);

            // One query loads the sites for all rows on the page, rather than one query per row.
            var sites = Logic.Repository.DbContext.Sites.Where(x => currentSiteGroupSiteIds.Contains(x.SiteId)).ToList();
            var currentSiteId = SiteContext.Current.SiteId;
            var externalSiteLogic = ExternalSiteLogic;

            foreach (var item in pagedViewModels)
            {
                if (!item.ExternalSiteId.HasValue)
                {
                    // FirstOrDefault leaves Site null when no site with that id was loaded.
                    item.Site = sites.FirstOrDefault(x => x.SiteId == item.SiteId);
                }
                else
                {
                    // External rows get a Site object with just a name: the external site's name
                    // followed by "（外站）", or "外站Id：" and the id when no external site matches.
                    item.Site = new Site
                    {
                        SiteName = (externalSiteLogic.GetEntity(x => x.ExternalSiteId == item.ExternalSiteId) != null ? externalSiteLogic.GetEntity(x => x.ExternalSiteId == item.ExternalSiteId).ExternalSiteName + "（外站）" : "外站Id：" + item.ExternalSiteId)
                    };
                }

                //有效天数大于0，指定时间查看该栏目所有数据，其他默认查看未过期数据，过期数据不能加载
                if (category.EffectiveDays > 0)
                {
                    //不为0设置有日期范围
                    if (item.SyncTime < effectiveDays)
                    {
                        // This label is set separately from the expiry filter, so a row still
                        // shows whether it is expired even when no expiry option was chosen.
                        item.ShowExpiryData = "Expired";
                    }
                    else
                    {
                        item.ShowExpiryData = "Unexpired";
                    }
                }
                else
                {
                    item.ShowExpiryData = "Unexpired";
                }

                //判断是否已经被采集
                item.AlreadyCollection = Logic.Exists(x => x.SourceId == item.SharedData.DataId 
                && x.BelongSiteId == currentSiteId
                && x.NodeId != null);
            }

            // The grid result copies the page count, index and total count from the paged list so
            // the grid can show paging.
            GridResult result = new GridResult();
            result.SetDataSource(pagedViewModels);
            result.PageCount = pagedViewModels.PageCount;
            result.PageIndex = pagedViewModels.PageIndex;
            result.TotalItemCount = pagedViewModels.TotalItemCount;
            return result;
        }

        /// <summary>
        /// 删除成功提示
        /// </summary>
        protected ActionResult BatchDeleteSuccessMessage()
        {
            // Like the helpers that follow, this passes the model's display name with an empty
            // second argument and false to the base overload of the same name.
            return BatchDeleteSuccessMessage(ModelDisplayName, "", false);
        }

        /// <summary>
        /// 添加成功提示
        /// </summary>
        protected ActionResult CreateSuccessMessage()
        {
            return CreateSuccessMessage(ModelDisplayName, "", false);
        }

        /// <summary>
        /// 删除成功提示【V2.7 专门用于批量删除】
        /// </summary>
        protected ActionResult DeleteAllSuccessMessage()
        {
            return DeleteAllSuccessMessage(ModelDisplayName, "", false);
        }

        /// <summary>
        /// 删除成功提示
        /// </summary>
        protected ActionResult DeleteSuccessMessage()
        {
            // Unlike the other message helpers, this builds its own text, "删除" followed by the
            // display name and "成功！", and passes it to SuccessMessage.
            return SuccessMessage($"删除{ModelDisplayName}成功！", "", false);
        }

        /// <summary>
        /// 编辑成功提示
        /// </summary>
        protected ActionResult ModifySuccessMessage()
        {
            return ModifySuccessMessage(ModelDisplayName, "", false);
        }

        /// <summary>
        /// 复制成功提示
        /// </summary>
        protected ActionResult CopySuccessMessage()
        {
            return CopySuccessMessage(ModelDisplayName, "", false);
        }

        /// <summary>
        /// 移动成功提示
        /// </summary>
        protected ActionResult MoveSuccessMessage()
        {
            return MoveSuccessMessage(ModelDisplayName, "", false);
        }

        /// <summary>
        /// 保存成功提示
        /// </summary>
        /// <returns></returns>
        protected ActionResult SaveSuccessMessage()
        {
            return SaveSuccessMessage(ModelDisplayName, "", false);
        }

        /// <summary>
        /// 交换同级成功的提示。
        /// </summary>
        /// <returns>操作结果。</returns>
        protected ActionResult SwapSiblingSuccessMessage()
        {
            // Reports a successful swap with a sibling, using the model's display name.
            return SwapSiblingSuccessMessage(ModelDisplayName, "", false);
        }

        /// <summary>
        /// 得到增删改查主页标题
        /// </summary>
        /// <returns>管理页标题。</returns>
        protected string GetManagePageTitle()
        {
            // Like the other title helpers, this hands the display name to the base method of the
            // same name, which builds the page title.
            return GetManagePageTitle(ModelDisplayName);
        }

        /// <summary>
        /// 得到录入表单标题
        /// </summary>
        /// <returns>新增页标题。</returns>
        protected string GetCreatePageTitle()
        {
            // Gives the title of the data-entry form for this model.
            return GetCreatePageTitle(ModelDisplayName);
        }

        /// <summary>
        /// 得到详细信息页页标题
        /// </summary>
        /// <returns>详细页标题。</returns>
        protected string GetDetailsPageTitle()
        {
            // Gives the title of the details page for this model.
            return GetDetailsPageTitle(ModelDisplayName);
        }

        /// <summary>
        /// 得到修改页标题
        /// </summary>
        /// <returns>编辑页标题。</returns>
        protected string GetModifyPageTitle()
        {
            // Gives the title of the edit page for this model.
            return GetModifyPageTitle(ModelDisplayName);
        }
    }
}
