/*
 * Computes grouped chart statistics for content items of type T. GetChartData merges a serialized
 * search constraint with optional actual-content, site and per-grouping filters. It picks the key
 * selector for the requested grouping from a dictionary and passes everything to
 * StatisticRepository.GetChartData, along with GetCategoryConstraint and GetCustomSeriesConstraint
 * as callbacks. It stores the grouping in a field first, so the one-argument GetCategoryConstraint
 * callback sees it. Afterwards it labels empty categories "未指定" and turns site IDs and inputter
 * names into display text.
 */
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.WebChart;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

#nullable enable

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic;

public class BaseContentManageStatisticLogic<T>
    where T : class, IContent, new()
{
    private readonly StatisticRepository<T, ContentManageDbContext> statisticRepository;
    private readonly IManagerProvider managerProvider;
    private readonly IContentManageProvider contentManageProvider;
    private readonly ILogger<BaseContentManageStatisticLogic<T>> logger;
    /// <summary>
    /// Instance state written by GetChartData just before the repository call and read by the
    /// one-argument GetCategoryConstraint, so that overload depends on a prior GetChartData call on
    /// the same instance.
    /// </summary>
    private ContentManageGroupByType groupByType;

    public BaseContentManageStatisticLogic(StatisticRepository<T, ContentManageDbContext> statisticRepository, IManagerProvider managerProvider
        , IContentManageProvider contentManageProvider
        , ILogger<BaseContentManageStatisticLogic<T>> logger)
    {
        this.statisticRepository = statisticRepository;
        this.managerProvider = managerProvider;
        this.contentManageProvider = contentManageProvider;
        this.logger = logger;
    }

    /// <summary>
    /// Rebuilt on every access because the property body creates a new dictionary. Each entry holds
    /// a key selector returning a string, an optional filter excluding missing values, and
    /// optionally a converter to display text. Site entries turn a key such as "12" into
    /// GetSiteName(12). The inputter entry turns "admin" into the nickname followed by "[admin]".
    /// Year, month and day pass a null filter, so GetChartData adds no grouping limit for them.
    /// </summary>
    private IDictionary<ContentManageGroupByType, ChartStatisticConstraint<T>> ChartStatisticConstraintDictionary => new Dictionary<ContentManageGroupByType, ChartStatisticConstraint<T>>
    {
        // 栏目名称
        {
            ContentManageGroupByType.ContentMold,
            new ChartStatisticConstraint<T>(x => x.Node!.Mold!.MoldName
                , x => x.Node!.Mold! != null)
        },
        // 入库站点
        {
            ContentManageGroupByType.BelongSite,
            new ChartStatisticConstraint<T>(x => x.BelongSiteId!.Value.ToString()
                , x => x.BelongSiteId != 0 && x.BelongSiteId != null
                ,x=>contentManageProvider.GetSiteName(int.Parse(x))
                ,isConvertPropertyType:false)
        },
        // 来源站点
        {
            ContentManageGroupByType.SourceSite,
            new ChartStatisticConstraint<T>(x => x.SourceSiteId!.Value.ToString()
                , x => x.SourceSiteId != 0 && x.SourceSiteId != null
                ,x=>contentManageProvider.GetSiteName(int.Parse(x))
                ,isConvertPropertyType:false)
        },
        // 栏目ID
        {
            ContentManageGroupByType.Node,
            new ChartStatisticConstraint<T>(x => x.NodeId!.Value.ToString()
                , x => x.NodeId != 0 && x.NodeId != null)
        },
        // 发稿人
        {
            ContentManageGroupByType.Inputter,
            new ChartStatisticConstraint<T>(x => x.Inputter
                , x => x.Inputter != string.Empty && x.Inputter != null
                ,x => managerProvider.GetAdministratorNickNameByAdminName(x,false) + "[" + x + "]")
        },
        // 发布年份
        {
            ContentManageGroupByType.Year,
            new ChartStatisticConstraint<T>(x => x.PublishTime.Year.ToString()
                , null!, unit: "年")
        },
        // 发布月份
        {
            ContentManageGroupByType.Month,
            new ChartStatisticConstraint<T>(x => x.PublishTime.Month.ToString(),
                null!, unit: "月")
        },
        // 发布天
        {
            ContentManageGroupByType.Day,
            new ChartStatisticConstraint<T>(x => x.PublishTime.Day.ToString(),
                null!, unit: "日")
        }
    };

    /// <summary>
    /// Matches the callback shape passed to the repository; before any GetChartData call the field
    /// still holds the enum's default value.
    /// </summary>
    public Expression GetCategoryConstraint(ParameterExpression groupParameter)
    {
        return GetCategoryConstraint(groupByType, groupParameter);
    }

    public Expression GetCategoryConstraint(ContentManageGroupByType contentManageGroupByType, ParameterExpression groupParameter)
    {
        // Throws KeyNotFoundException if the grouping type has no entry in the dictionary.
        var chartStatisticConstraint = ChartStatisticConstraintDictionary[contentManageGroupByType];

        // Builds an expression that reads Key from the IGrouping<object, T> supplied as
        // groupParameter, that is, the value produced by the grouping's key selector.
        var categoryGetExpression = Expression.Property(groupParameter, PropertySelector.GetProperty<IGrouping<Object, T>>(typeof(IGrouping<Object, T>), x => x.Key));
        
        //选项的类型与属性值类型
        Expression result = Expression.Convert(categoryGetExpression, chartStatisticConstraint.CategoryType);

        if (chartStatisticConstraint.IsConvertPropertyType)
        {
            result = Expression.Convert(categoryGetExpression, chartStatisticConstraint.CategoryType);
        }

        //属性值后缀
        if (chartStatisticConstraint.CategoryValueSuffix != null)
        {
            // Appends the suffix with string.Concat(string, string), so the converted key must be
            // of type string or Expression.Call throws; for example, key "5" with suffix "月"
            // yields "5月".
            result = Expression.Call(typeof(string).GetMethod("Concat", new Type[] { typeof(string), typeof(string) })!, result, Expression.Constant(chartStatisticConstraint.CategoryValueSuffix));
        }

        return result;
    }

    /// <summary>
    /// 特殊系列约束
    /// </summary>
    public Expression<Func<T, bool>>? GetCustomSeriesConstraint(SeriesRule rule)
    {
        // Always returns null, so the repository receives a series callback that supplies no extra
        // constraint for any rule.
        return null;
    }

    /// <summary>
    /// 获取统计数据
    /// </summary>
    /// <param name="contentManageStatistic"></param>
    /// <returns></returns>
    public List<ChartData> GetChartData(ContentManageStatistic contentManageStatistic)
    {
        //搜索条件
        var predicate = SearchConstraintBinder.GetPredicate<T>(SearchConstraint.Create(contentManageStatistic.SearchConstraint.Serialized), out var parameters);

        //约束条件
        var constraintExpressionPredicate = (Expression<Func<T, bool>>)(x => true);

        //实际显示的内容
        if (contentManageStatistic.IsActualContentStatistic == false)
        {
            // When actual-content statistics are off, only items whose ActualContentId is null are
            // counted.
            constraintExpressionPredicate = PredicateBuilder.And(constraintExpressionPredicate, x => x.ActualContentId == null);
        }

        //站点约束条件
        if (!string.IsNullOrEmpty(contentManageStatistic.SiteConstraint))
        {
            // Parses a comma list such as "1,3" into [1, 3]. A non-numeric or empty segment, as in
            // "1,,3", makes int.Parse throw here, outside the try block below, so the exception
            // reaches the caller.
            var siteIds = contentManageStatistic.SiteConstraint.Split(',').Select(int.Parse).ToList();
            constraintExpressionPredicate = PredicateBuilder.And(constraintExpressionPredicate, x => siteIds.Contains(x.BelongSiteId!.Value));
        }

        //统计选项约束条件
        var chartStatisticConstraint = ChartStatisticConstraintDictionary[contentManageStatistic.ContentManageGroupByType];
        //若不限制则添加统计选项约束
        if (!contentManageStatistic.GroupByTypeValueLimitable && chartStatisticConstraint.GroupByConstraintLimitExpression != null)
        {
            // The grouping's filter, such as excluding a null or zero BelongSiteId, applies only
            // when the request does not ask for limitable values and the entry defines a filter.
            constraintExpressionPredicate = PredicateBuilder.And(constraintExpressionPredicate, chartStatisticConstraint.GroupByConstraintLimitExpression);
        }

        //分组
        var groupByExpression = chartStatisticConstraint.GroupByConstraintExpression;

        //系列约束
        var seriesConstraint = String.IsNullOrEmpty(contentManageStatistic.SeriesConstraint.Serialized) ? null : DradeZo.Foundation.WebChart.SeriesConstraint.Create(contentManageStatistic.SeriesConstraint.Serialized);

        // Must be set before the repository call, because the GetCategoryConstraint method group
        // passed below reads this field.
        groupByType = contentManageStatistic.ContentManageGroupByType;

        List<ChartData>? chartDataList = new();

        //获取结果
        try
        {
            // A null repository result stays null through ?.ToList().
            chartDataList = statisticRepository
           .GetChartData(groupByExpression, predicate, parameters, constraintExpressionPredicate, GetCategoryConstraint, seriesConstraint, GetCustomSeriesConstraint)
           ?.ToList();
        }
        catch (Exception ex)
        {
            // On failure the error is logged and chartDataList keeps its empty initial list, so
            // the method returns an empty list instead of throwing.
            logger.LogError(ex,"获取图表数据时发生错误："+ex.Message,typeof(BaseContentManageStatisticLogic<T>).Name);
        }
        

        //后续处理
        var returnList = new List<ChartData>();

        // A null or empty result skips post-processing, leaving the returned list empty.
        if (chartDataList?.Any() ?? false)
        {
            if (chartStatisticConstraint.ConvertCategoryTypeValue != null)
            {
                foreach (var item in chartDataList)
                {
                    // Creates new ChartData objects. Empty categories get "未指定" without calling
                    // the converter, so int.Parse never sees an empty string.
                    returnList.Add(new ChartData
                    {
                        Category = string.IsNullOrEmpty(item.Category) ? "未指定" : chartStatisticConstraint.ConvertCategoryTypeValue(item.Category!),
                        Series = item.Series
                    });
                }
            }
            else
            {
                // Without a converter, items are changed in place, and the repository's own list
                // becomes the return value.
                for (int i = 0; i < chartDataList.Count; i++)
                {
                    if (string.IsNullOrEmpty(chartDataList[i].Category))
                    {
                        chartDataList[i].Category = "未指定";
                    }
                }
                returnList = chartDataList;
            }
        }


        return returnList;
    }
}
