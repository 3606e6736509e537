using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.SqlServerDal.Crm;

namespace DradeZo.SiteFactory.SqlServerDal.Shop
{
    /// <summary>
    /// 促销方案（PE_PresentProject）的数据访问
    /// </summary>
    public class PresentProject : IPresentProject
    {
        #region IPresentProject 成员

        /// <summary>
        /// 添加促销方案，读回标识列的新ID
        /// </summary>
        public bool Add(PresentProjectInfo presentProjectInfo)
        {
            const string sql = "INSERT INTO PE_PresentProject (ProjectName, BeginDate, EndDate, MinMoney, MaxMoney, PresentContent, Price, PresentID, Cash, PresentExp, PresentPoint, Disabled) "
                + "VALUES (@ProjectName, @BeginDate, @EndDate, @MinMoney, @MaxMoney, @PresentContent, @Price, @PresentID, @Cash, @PresentExp, @PresentPoint, @Disabled); SELECT @@IDENTITY";
            presentProjectInfo.ProjectId = DataConverter.CLng(DBHelper.ExecuteScalarSql(sql, GetParameters(presentProjectInfo)));
            return presentProjectInfo.ProjectId > 0;
        }

        /// <summary>
        /// 修改促销方案
        /// </summary>
        public bool Update(PresentProjectInfo presentProjectInfo)
        {
            return DBHelper.ExecuteSql("UPDATE PE_PresentProject SET ProjectName = @ProjectName, BeginDate = @BeginDate, EndDate = @EndDate, MinMoney = @MinMoney, MaxMoney = @MaxMoney, "
                + "PresentContent = @PresentContent, Price = @Price, PresentID = @PresentID, Cash = @Cash, PresentExp = @PresentExp, PresentPoint = @PresentPoint, Disabled = @Disabled "
                + "WHERE ProjectID = @ProjectID", GetParameters(presentProjectInfo));
        }

        /// <summary>
        /// 删除促销方案，ID以逗号分隔
        /// </summary>
        public bool Delete(string projectIds)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_PresentProject WHERE ProjectID IN (" + DBHelper.ToValidId(projectIds) + ")");
        }

        /// <summary>
        /// 禁用或启用促销方案
        /// </summary>
        public bool Locked(int projectId, bool disabled)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@Disabled", DbType.Boolean, disabled);
            parameters.AddInParameter("@ProjectID", DbType.Int32, projectId);
            return DBHelper.ExecuteSql("UPDATE PE_PresentProject SET Disabled = @Disabled WHERE ProjectID = @ProjectID", parameters);
        }

        /// <summary>
        /// 按ID取得促销方案，没有时 IsNull 为 true
        /// </summary>
        public PresentProjectInfo GetPresentProjectById(int projectId)
        {
            return GetPresentProject("SELECT * FROM PE_PresentProject WHERE ProjectID = @ProjectID", new Parameters("@ProjectID", DbType.Int32, projectId));
        }

        /// <summary>
        /// 促销方案列表，新的在前
        /// </summary>
        public IList<PresentProjectInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            int total;
            return PagedQuery.GetList("SELECT * FROM PE_PresentProject ORDER BY ProjectID DESC", new Parameters(), startRowIndexId, maxNumberRows, PresentProjectFromrdr, out total);
        }

        /// <summary>
        /// 促销方案数
        /// </summary>
        public int GetTotalOfPresentProject()
        {
            return DataConverter.CLng(DBHelper.ExecuteScalarSql("SELECT COUNT(*) FROM PE_PresentProject"));
        }

        /// <summary>
        /// 是否有促销方案用了此促销商品（PresentID 为以逗号分隔的ID）
        /// </summary>
        public bool ExistsPresent(int presentId)
        {
            return DBHelper.ExistsSql("SELECT ProjectID FROM PE_PresentProject WHERE ',' + PresentID + ',' LIKE @PresentID", new Parameters("@PresentID", DbType.String, "%," + presentId + ",%"));
        }

        /// <summary>
        /// 今天有效、订单金额在其区间内的第一个启用的促销方案，没有时 IsNull 为 true
        /// </summary>
        public PresentProjectInfo GetPresentProjectByTotalMoney(decimal totalMoney)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@TotalMoney", DbType.Currency, totalMoney);
            parameters.AddInParameter("@Today", DbType.DateTime, DateTime.Today);
            return GetPresentProject("SELECT * FROM PE_PresentProject WHERE Disabled = 0 AND BeginDate <= @Today AND EndDate >= @Today AND MinMoney <= @TotalMoney AND MaxMoney >= @TotalMoney ORDER BY ProjectID", parameters);
        }

        #endregion

        /// <summary>
        /// 查询所得的第一个促销方案，没有时 IsNull 为 true
        /// </summary>
        private static PresentProjectInfo GetPresentProject(string sql, Parameters parameters)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, parameters))
            {
                if (rdr.Read())
                {
                    return PresentProjectFromrdr(rdr);
                }
            }
            return new PresentProjectInfo(true);
        }

        /// <summary>
        /// 促销方案的各列作为参数
        /// </summary>
        private static Parameters GetParameters(PresentProjectInfo presentProjectInfo)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@ProjectID", DbType.Int32, presentProjectInfo.ProjectId);
            parameters.AddInParameter("@ProjectName", DbType.String, presentProjectInfo.ProjectName);
            parameters.AddInParameter("@BeginDate", DbType.DateTime, presentProjectInfo.BeginDate);
            parameters.AddInParameter("@EndDate", DbType.DateTime, presentProjectInfo.EndDate);
            parameters.AddInParameter("@MinMoney", DbType.Currency, presentProjectInfo.MinMoney);
            parameters.AddInParameter("@MaxMoney", DbType.Currency, presentProjectInfo.MaxMoney);
            parameters.AddInParameter("@PresentContent", DbType.String, presentProjectInfo.PresentContent);
            parameters.AddInParameter("@Price", DbType.Currency, presentProjectInfo.Price);
            parameters.AddInParameter("@PresentID", DbType.String, presentProjectInfo.PresentId);
            parameters.AddInParameter("@Cash", DbType.Currency, presentProjectInfo.Cash);
            parameters.AddInParameter("@PresentExp", DbType.Int32, presentProjectInfo.PresentExp);
            parameters.AddInParameter("@PresentPoint", DbType.Int32, presentProjectInfo.PresentPoint);
            parameters.AddInParameter("@Disabled", DbType.Boolean, presentProjectInfo.Disabled);
            return parameters;
        }

        /// <summary>
        /// 由读取器的当前行生成促销方案
        /// </summary>
        private static PresentProjectInfo PresentProjectFromrdr(NullableDataReader rdr)
        {
            PresentProjectInfo presentProjectInfo = new PresentProjectInfo();
            presentProjectInfo.ProjectId = rdr.GetInt32("ProjectID");
            presentProjectInfo.ProjectName = rdr.GetString("ProjectName");
            presentProjectInfo.BeginDate = rdr.GetDateTime("BeginDate");
            presentProjectInfo.EndDate = rdr.GetDateTime("EndDate");
            presentProjectInfo.MinMoney = rdr.GetDecimal("MinMoney");
            presentProjectInfo.MaxMoney = rdr.GetDecimal("MaxMoney");
            presentProjectInfo.PresentContent = rdr.GetString("PresentContent");
            presentProjectInfo.Price = rdr.GetDecimal("Price");
            presentProjectInfo.PresentId = rdr.GetString("PresentID");
            presentProjectInfo.Cash = rdr.GetDecimal("Cash");
            presentProjectInfo.PresentExp = rdr.GetInt32("PresentExp");
            presentProjectInfo.PresentPoint = rdr.GetInt32("PresentPoint");
            presentProjectInfo.Disabled = rdr.GetBoolean("Disabled");
            return presentProjectInfo;
        }
    }
}
