/*
 * Produces chart rows for public-information statistics by turning a saved statistic definition
 * into query pieces and handing them to the statistic repository. GetChartData builds the filter
 * predicate, a site filter and a grouping key from the selected group type, then calls the
 * repository with GetCategoryConstraint and GetCustomSeriesConstraint as callbacks. The
 * one-argument GetCategoryConstraint reads the groupByType field, so GetChartData must set that
 * field before the repository call. This makes one instance unsuitable for concurrent charts with
 * different group types. Site-based groupings come back as numeric ids and are mapped to site
 * names afterwards.
 */
#pragma warning disable 1591

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Linq.Expressions;
	using DradeZo.Foundation.Data;
	using DradeZo.Foundation.Provider;
	using DradeZo.Foundation.Search;
	using DradeZo.Foundation.Utilities;
	using DradeZo.Foundation.WebChart;
	using DradeZo.Foundation.Web;
	using DradeZo.Modules.ContentManage.Data;
	using DradeZo.Modules.ContentManage.Models;

	public class PublicInformationStatisticLogic : BaseLogic<ContentManageStatistic, GenericRepository<ContentManageStatistic, ContentManageDbContext>>
	{
		private readonly StatisticRepository<PublicInformation, ContentManageDbContext> publicInformationStatisticRepository;
		private readonly IContentManageProvider contentManageProvider;

		/// <summary>
		/// Shared per-instance state, written by GetChartData and read by the one-argument
		/// GetCategoryConstraint during the repository call.
		/// </summary>
		private ContentManageGroupByType groupByType;

		public PublicInformationStatisticLogic(GenericRepository<ContentManageStatistic, ContentManageDbContext> repository, StatisticRepository<PublicInformation, ContentManageDbContext> publicInformationStatisticRepository, IContentManageProvider contentManageProvider) : base(repository)
		{
			this.publicInformationStatisticRepository = publicInformationStatisticRepository;
			this.contentManageProvider = contentManageProvider;
		}

		/// <summary>
		/// Rebuilt as a new dictionary on every access, so the site-name lambdas capture the
		/// current provider. Each entry pairs a group key expression with an optional filter that
		/// drops rows lacking that key, and may add a key converter or a suffix. Looking up a group
		/// type with no entry throws KeyNotFoundException.
		/// </summary>
		private IDictionary<ContentManageGroupByType, ChartStatisticConstraint<PublicInformation>> ChartStatisticConstraintDictionary => new Dictionary<ContentManageGroupByType, ChartStatisticConstraint<PublicInformation>> {
			{ContentManageGroupByType.ThemeCategory,new ChartStatisticConstraint<PublicInformation>(p=>(p.ThemeCategory==null?null:p.ThemeCategory.ThemeCategoryName),p=>p.ThemeCategoryId!=0&&p.ThemeCategoryId!=null)},
			{ContentManageGroupByType.SubjectCategory,new ChartStatisticConstraint<PublicInformation>(p=>p.Node.NodeName,p=>p.NodeId!=0&&p.NodeId!=null)},
			{ContentManageGroupByType.CustomerCategory,new ChartStatisticConstraint<PublicInformation>(p=>p.CustomerCategory==null?string.Empty:p.CustomerCategory.CustomerCategoryName,p=>p.CustomerCategoryId!=0&&p.CustomerCategoryId!=null)},
			{ContentManageGroupByType.GroupCategory,new ChartStatisticConstraint<PublicInformation>(p=>p.GroupCategory==null?null:p.GroupCategory.GroupCategoryName,p=>p.GroupCategoryId!=0&&p.GroupCategoryId!=null)},
			{ContentManageGroupByType.Department,new ChartStatisticConstraint<PublicInformation>(p=>p.GlobalDepartment.DepartmentName,p=>p.DepartmentId!=0&&p.DepartmentId!=null)},
			{ContentManageGroupByType.PublishDepartment,new ChartStatisticConstraint<PublicInformation>(p=>p.Publisher,p=>p.Publisher!=string.Empty && p.Publisher!=null,convertType:typeof(string),convertValue: false)},
			{ContentManageGroupByType.PublicInformationYear,new ChartStatisticConstraint<PublicInformation>(p=>p.Date.Year.ToString(),
				valueString:"年")},
			{ContentManageGroupByType.PublicInformationMonth,new ChartStatisticConstraint<PublicInformation>(p=>p.Date.Month.ToString(),
				valueString:"月")},
			{ContentManageGroupByType.PublicInformationDay,new ChartStatisticConstraint<PublicInformation>(p=>p.Date.Day.ToString(),
				valueString:"日")},
			{ContentManageGroupByType.PublicInformationBelongSite,new ChartStatisticConstraint<PublicInformation>(p=>p.BelongSiteId.Value.ToString(), p=>p.BelongSiteId!=0&&p.BelongSiteId!=null,x=>contentManageProvider.GetSiteName(int.Parse(x)))},
			{ContentManageGroupByType.PublicInformationSourceSite,new ChartStatisticConstraint<PublicInformation>(p=>p.SourceSiteId==null?null:p.SourceSiteId.Value.ToString(), p=>p.SourceSiteId!=0&&p.SourceSiteId!=null,x=> contentManageProvider.GetSiteName(int.Parse(x)))}
		};

		public Expression GetCategoryConstraint(ParameterExpression groupParameter) => GetCategoryConstraint(groupByType, groupParameter);

		public Expression GetCategoryConstraint(ContentManageGroupByType infoPublicityStatisticGroupByType, ParameterExpression groupParameter)
		{
			var constraint = ChartStatisticConstraintDictionary[infoPublicityStatisticGroupByType];

			// Builds an expression that reads Key from the IGrouping passed in by the repository.
			var getGroupKey = Expression.Property(groupParameter, PropertySelector.GetProperty<IGrouping<object, PublicInformation>>(typeof(IGrouping<object, PublicInformation>), x => x.Key));

			// The key is typed as object in the grouping, so it is cast to the entry's category
			// type before any suffix is added.
			Expression convertToCategoryTypeExpression = Expression.Convert(getGroupKey, constraint.CategoryType);
			if (constraint.IsConvertPropertyType)
			{
				convertToCategoryTypeExpression = Expression.Convert(getGroupKey, constraint.CategoryType);
			}

			// string.Concat(string, string) only binds if the converted key is a string; otherwise
			// Expression.Call throws. For example, a year key "2021" becomes "2021" followed by
			// the suffix.
			if (constraint.CategoryValueSuffix != null)
			{
				convertToCategoryTypeExpression = Expression.Call((typeof(string)).GetMethod("Concat", new Type[] { typeof(string), typeof(string) }), convertToCategoryTypeExpression, Expression.Constant(constraint.CategoryValueSuffix))
			;
			}
			return convertToCategoryTypeExpression;
		}

		/// <summary>
		/// Only a rule on "DepartmentId" yields a filter; any other field returns null. The match
		/// is on the node's department, not the item's own DepartmentId. For example, Data "12"
		/// keeps items whose Node.DepartmentId is 12, while non-numeric Data makes int.Parse throw.
		/// </summary>
		public Expression<Func<PublicInformation, bool>> GetCustomSeriesConstraint(SeriesRule rule)
		{
			switch (rule.Field)
			{
				case "DepartmentId":
					var departmentId = int.Parse(rule.Data);
					return x => x.Node.DepartmentId == departmentId;

			}

			return null;
		}

		/// <summary>
		/// 获取图表数据
		/// </summary>
		/// <returns></returns>
		public List<ChartData> GetChartData(ContentManageStatistic publicInformationStatistic)
		{
			// paramList receives the values the generated predicate refers to and is passed to the
			// repository with it.
			var predicate = SearchConstraintBinder
				.GetPredicate<PublicInformation>(SearchConstraint.Create(publicInformationStatistic.SearchConstraint.Serialized), out object[] paramList);

			// Starts as an always-true filter so the later conditions can be ANDed on without null
			// checks.
			Expression<Func<PublicInformation, bool>> siteConstraint = x => true;
			if (!string.IsNullOrEmpty(publicInformationStatistic.SiteConstraint))
			{
				// A value of "3,5" restricts results to items whose BelongSiteId is 3 or 5. An
				// empty entry, such as in "3,", makes int.Parse throw.
				var siteIds = publicInformationStatistic.SiteConstraint.Split(',').Select(int.Parse).ToList();
				siteConstraint = PredicateBuilder.And(siteConstraint, x => siteIds.Contains(x.BelongSiteId.Value));
			}

			ChartStatisticConstraint<PublicInformation> groupConstraintDefinition = ChartStatisticConstraintDictionary[publicInformationStatistic.ContentManageGroupByType];
			// When value limiting is off, rows with no value for the grouped field, such as a zero
			// or null category id, are excluded rather than charted.
			if (!publicInformationStatistic.GroupByTypeValueLimitable && groupConstraintDefinition.GroupByConstraintLimitExpression != null)
			{
				siteConstraint = PredicateBuilder.And(siteConstraint, groupConstraintDefinition.GroupByConstraintLimitExpression);
			}

			Expression<Func<PublicInformation, object>> getCategoryKey = ChartStatisticConstraintDictionary[publicInformationStatistic.ContentManageGroupByType].GroupByConstraintExpression;

			// An empty serialized series constraint means no series split is passed.
			SeriesConstraint seriesConstraint = string.IsNullOrEmpty(publicInformationStatistic.SeriesConstraint.Serialized) ? null : SeriesConstraint.Create(publicInformationStatistic.SeriesConstraint.Serialized);

			// Must run before the repository call, because GetCategoryConstraint reads this field
			// while the query is built.
			groupByType = publicInformationStatistic.ContentManageGroupByType;

			//获取图表数据
			var result = publicInformationStatisticRepository
				.GetChartData(getCategoryKey, predicate, paramList, siteConstraint, GetCategoryConstraint, seriesConstraint,
					GetCustomSeriesConstraint);

			var list = result.ToList();

			var chartData = new List<ChartData>();
			// Only the site groupings define a converter. Their category is a site id string, so
			// "7" is parsed and replaced by that site's name. A null category becomes a fixed
			// placeholder label, and only Category and Series are copied to the new rows.
			if (groupConstraintDefinition.ConvertCategoryTypeValue != null)
			{
				foreach (var t in list)
				{
					chartData.Add(new ChartData
					{
						Category = t.Category == null ? "未指定" : groupConstraintDefinition.ConvertCategoryTypeValue(t.Category),
						Series = t.Series,
					});
				}
			}
			else
			{
				chartData = list;
			}
			return chartData;
		}
	}
}
#pragma warning restore 1591
