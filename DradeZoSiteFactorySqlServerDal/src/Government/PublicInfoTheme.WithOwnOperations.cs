/*
 * Stores a two-level tree of public-information themes in PE_GV_PublicInfoTheme and reads it back
 * as PublicInfoThemeInfo entities. A top-level theme is marked by a ParentId equal to its own
 * ThemeId, and its children point at it through ParentId. RootId orders the top-level groups and
 * is shared by a root and all its children, while OrderId orders children inside one parent. Add
 * derives ThemeId, RootId and OrderId from current maxima before inserting, so the read queries
 * can sort by RootId and OrderId alone. GetParamters feeds both Add and Update, and
 * GetThemeInfoFromDataRead maps rows back for every reader-based query.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Government;
using DradeZo.SiteFactory.Model.Government;

namespace DradeZo.SiteFactory.SqlServerDal.Government
{
    /// <summary>
    /// <para>创建时间：2010-02-24</para>
    /// <para>功能描述：SqlServer政务公开主题数据访问器</para>
    /// </summary>
    public class PublicInfoTheme : IPublicInfoTheme
    {
        /// <summary>
        /// 增加主题
        /// </summary>
        /// <param name="publicInfoThemeInfo">政务公开主题实体</param>
        /// <returns>成功返回true 失败返回false</returns>
        public bool Add(PublicInfoThemeInfo publicInfoThemeInfo)
        {
            // The placeholder names must match the names created in GetParamters, which also
            // serves the UPDATE statement in Update.
            string sql = @"INSERT INTO PE_GV_PublicInfoTheme(ThemeId,ParentId,ThemeTitle,Description,OrderId,RootId)
                                                         VALUES(@ThemeId,@ParentId,@ThemeTitle,@Description,@OrderId,@RootId)";
            //给主题Id赋值
            publicInfoThemeInfo.ThemeId = GetNewThemeId();
            //如果是父类 则一级排序赋值为最大一级排序+1  否则赋值为该父类下的最大排序+1
            if (publicInfoThemeInfo.ParentId == -1)
            {
                // The value -1 marks a new top-level theme, which becomes its own parent.
                // GetParentList and GetListByParentId rely on ThemeId equalling ParentId to tell
                // roots from children, so ThemeId must already be assigned at this point.
                publicInfoThemeInfo.ParentId = publicInfoThemeInfo.ThemeId;
                // A new root is placed after all existing groups. With RootIds 1, 2 and 3 in the
                // table it gets 4, and in an empty table it gets 1 when the maximum comes back
                // null. OrderId is left as the caller supplied it.
                publicInfoThemeInfo.RootId = GetMaxOrderIdByThemeId(publicInfoThemeInfo.ParentId, true);
            }
            else
            {
                // A child gets the next OrderId under its parent. If rows with ParentId 5 have
                // OrderIds 1 and 2, the new child gets 3. The root row also has ParentId equal to
                // its own ThemeId, so its OrderId takes part in this maximum.
                publicInfoThemeInfo.OrderId = GetMaxOrderIdByThemeId(publicInfoThemeInfo.ParentId, false);
                // Copying the parent's RootId keeps the child inside its parent's group when lists
                // sort by RootId. If the parent is not found, the fallback entity from
                // GetThemeInfoByThemeId supplies the RootId instead of a null reference.
                publicInfoThemeInfo.RootId = GetThemeInfoByThemeId(publicInfoThemeInfo.ParentId).RootId;
            }

            return DBHelper.ExecuteSql(sql, GetParamters(publicInfoThemeInfo));
        }

        /// <summary>
        /// 根据主题Id获取该栏目下最大排序+1
        /// </summary>
        /// <param name="themeId">主题Id</param>
        /// <param name="isParent">是否是父类</param>
        /// <returns>如果本身是父类 则获取最大一级排序 else获取该父类下的排序</returns>
        private int GetMaxOrderIdByThemeId(int themeId, bool isParent)
        {
            // The default query finds the largest OrderId among rows whose ParentId is the given
            // theme, including that theme's own row when it is a root.
            string sql = "SELECT Max(OrderId) FROM PE_GV_PublicInfoTheme WHERE ParentId=@ThemeId";
            //如果是父类 则搜索最大一级排序
            if (isParent)
            {
                // For a new root the themeId argument is not used, and the maximum RootId over the
                // whole table is taken instead.
                sql = "SELECT Max(RootId) FROM PE_GV_PublicInfoTheme";
            }

            // 1 is returned whenever the scalar comes back null, so the first root or the first
            // child under a parent is numbered 1.
            int maxOrderId = 1;//记录默认的最大排序号

            if (isParent)
            {
                object maxRootId = DBHelper.ExecuteScalarSql(sql);
                if (maxRootId != null)
                {
                    // The scalar is unboxed to int and incremented, so a stored maximum of 3
                    // yields 4.
                    maxOrderId = (int)maxRootId;
                    maxOrderId += 1;
                }
            }
            else
            {
                object maxChildOrderId = DBHelper.ExecuteScalarSql(sql, new Parameters("@ThemeId",DbType.Int32,themeId));
                if (maxChildOrderId != null)
                {
                    maxOrderId = (int)maxChildOrderId;
                    maxOrderId += 1;
                }
            }

            return maxOrderId;
        }

        /// <summary>
        /// 更新政务公开主题信息
        /// </summary>
        /// <param name="publicInfoThemeInfo">政务公开主题实体</param>
        /// <returns>成功返回true 失败返回false</returns>
        public bool Update(PublicInfoThemeInfo publicInfoThemeInfo)
        {
            // All five columns are rewritten from the entity. Values that are not recomputed here,
            // such as RootId for a theme given a new parent, are stored exactly as the caller
            // passes them.
            string sql = "UPDATE PE_GV_PublicInfoTheme SET ParentId=@ParentId,ThemeTitle=@ThemeTitle,Description=@Description,OrderId=@OrderId,RootId=@RootId WHERE ThemeId=@ThemeId";

            return DBHelper.ExecuteSql(sql, GetParamters(publicInfoThemeInfo));
        }

        /// <summary>
        /// 删除主题
        /// </summary>
        /// <param name="themeId">主题Id</param>
        /// <param name="isParent">是否是父类</param>
        /// <returns>成功返回true 失败返回false</returns>
        public bool Delete(int themeId, bool isParent)
        {
            string sql = "DELETE FROM PE_GV_PublicInfoTheme WHERE ThemeId=@ThemeId";
            //如果是父类 则应该把其下边的子类也删除
            if (isParent)
            {
                // With isParent the filter is ParentId instead of ThemeId. Because a root's
                // ParentId equals its own ThemeId, this removes the root row and all its children
                // in one statement. With isParent false only the single row goes, and any children
                // stay.
                sql = "DELETE FROM PE_GV_PublicInfoTheme WHERE ParentId=@ThemeId";
            }
            Parameters parms = new Parameters("@ThemeId", DbType.Int32, themeId);
            return DBHelper.ExecuteSql(sql, parms);
        }

        /// <summary>
        /// 根据主题Id获取主题信息
        /// </summary>
        /// <param name="themeId">主题Id</param>
        /// <returns>返回主题信息实体</returns>
        public PublicInfoThemeInfo GetThemeInfoByThemeId(int themeId)
        {
            string sql = "SELECT * FROM PE_GV_PublicInfoTheme WHERE ThemeId=@ThemeId";
            Parameters parms = new Parameters("@ThemeId", System.Data.DbType.Int32, themeId);
            PublicInfoThemeInfo publicInfoTheme = null;
            using (NullableDataReader rdr = new NullableDataReader(DBHelper.ExecuteReaderSql(sql,parms)))
            {
                if (rdr.Read())
                {
                    publicInfoTheme = GetThemeInfoFromDataRead(rdr);
                }
                else
                {
                    // When no row matches, an entity built with the true constructor argument is
                    // returned instead of null, so callers such as Add can read its properties
                    // without a null check.
                    publicInfoTheme = new PublicInfoThemeInfo(true);
                }
            }
            return publicInfoTheme;
        }

        /// <summary>
        /// 根据父类Id获取该父类下的主题列表
        /// </summary>
        /// <param name="parentId">父类Id</param>
        /// <returns>返回主题列表</returns>
        public IList<PublicInfoThemeInfo> GetListByParentId(int parentId)
        {
            // ThemeId != ParentId drops the parent's own row, which also carries ParentId equal to
            // parentId when it is a root. The remaining children come back ordered by OrderId
            // within their shared RootId.
            string sql = "SELECT * FROM PE_GV_PublicInfoTheme WHERE ThemeId!=@ParentId AND ParentId=@ParentId ORDER BY RootId,OrderId ASC";
            
            Parameters parms = new Parameters();
            parms.AddInParameter("@ParentId", DbType.Int32, parentId);

            IList<PublicInfoThemeInfo> themeList = new List<PublicInfoThemeInfo>();
            using (NullableDataReader rdr = new NullableDataReader(DBHelper.ExecuteReaderSql(sql,parms)))
            {
                while (rdr.Read())
                {
                    themeList.Add(GetThemeInfoFromDataRead(rdr));
                }
            }
            return themeList;
        }

        /// <summary>
        /// 获取所有父类列表
        /// </summary>
        /// <returns>返回所有父类列表</returns>
        public IList<PublicInfoThemeInfo> GetParentList()
        {
            // Roots are the rows that are their own parent, and ordering by RootId gives the
            // top-level display order.
            string sql = "SELECT * FROM  PE_GV_PublicInfoTheme WHERE ThemeId = ParentId ORDER BY RootId ASC";
            
            IList<PublicInfoThemeInfo> publicInfoThemeList = new List<PublicInfoThemeInfo>();
            using (NullableDataReader rdr = new NullableDataReader(DBHelper.ExecuteReaderSql(sql)))
            {
                while (rdr.Read())
                {
                    publicInfoThemeList.Add(GetThemeInfoFromDataRead(rdr));
                }
            }
            return publicInfoThemeList;

        }

        /// <summary>
        /// 获取所有主题列表
        /// </summary>
        /// <returns>返回主题列表</returns>
        public IList<PublicInfoThemeInfo> GetList()
        {
            // Sorting by ParentId groups each root with its children, and the root row falls in
            // that group because its ParentId equals its ThemeId. Within a group, rows follow
            // OrderId.
            string sql = "SELECT * FROM  PE_GV_PublicInfoTheme ORDER BY ParentId, OrderId ASC";
            
            IList<PublicInfoThemeInfo> publicInfoThemeList = new List<PublicInfoThemeInfo>();
            using (NullableDataReader rdr = new NullableDataReader(DBHelper.ExecuteReaderSql(sql)))
            {
                while (rdr.Read())
                {
                    publicInfoThemeList.Add(GetThemeInfoFromDataRead(rdr));
                }
            }
            return publicInfoThemeList;

        }

        /// <summary>
        /// 获取参数集合
        /// </summary>
        /// <param name="themeInfo">主题实体</param>
        /// <returns>返回参数集合</returns>
        private static Parameters GetParamters(PublicInfoThemeInfo themeInfo)
        {
            // One set of six named parameters serves both the INSERT in Add and the UPDATE in
            // Update. Renaming a parameter here requires the same change in both SQL strings.
            Parameters parms = new Parameters();
            parms.AddInParameter("@ThemeId", DbType.Int32, themeInfo.ThemeId);
            parms.AddInParameter("@ParentId", DbType.Int32, themeInfo.ParentId);
            parms.AddInParameter("@ThemeTitle", DbType.String, themeInfo.ThemeTitle);
            parms.AddInParameter("@Description", DbType.String, themeInfo.Description);
            parms.AddInParameter("@OrderId", DbType.Int32, themeInfo.OrderId);
            parms.AddInParameter("@RootId", DbType.Int32, themeInfo.RootId);
            return parms;
        }

        /// <summary>
        /// 获取主题信息实体对象
        /// </summary>
        /// <param name="rdr">数据读取器</param>
        /// <returns>返回主题实体</returns>
        private static PublicInfoThemeInfo GetThemeInfoFromDataRead(NullableDataReader rdr)
        {
            // Columns are read by name, so every SELECT * query above must return ThemeId,
            // ParentId, ThemeTitle, OrderId, Description and RootId.
            PublicInfoThemeInfo PublicInfoTheme = new PublicInfoThemeInfo();
            PublicInfoTheme.ThemeId = rdr.GetInt32("ThemeId");
            PublicInfoTheme.ParentId = rdr.GetInt32("ParentId");
            PublicInfoTheme.ThemeTitle = rdr.GetString("ThemeTitle");
            PublicInfoTheme.OrderId = rdr.GetInt32("OrderId");
            PublicInfoTheme.Description = rdr.GetString("Description");
            PublicInfoTheme.RootId = rdr.GetInt32("RootId");
            return PublicInfoTheme;
        }

        /// <summary>
        /// 创建主题Id
        /// </summary>
        /// <returns>返回数据库最大的主题Id+1</returns>
        private static int GetNewThemeId()
        {
            string tableName = "PE_GV_PublicInfoTheme";
            string fieldName = "ThemeId";

            // The new id is the current maximum ThemeId plus one; for example, a maximum of 12
            // gives 13.
            return DBHelper.GetMaxId(tableName, fieldName) + 1;
        }

        /// <summary>
        /// 更新一级排序（用拖动更新排序必须执行的）
        /// </summary>
        /// <param name="parentId">父类Id</param>
        /// <param name="rootId">需更新的一级排序Id</param>
        public void UpdateRootOrder(int parentId, int rootId)
        {
            // Every row with this ParentId is updated, which for a root means the root itself and
            // all its children. The whole group moves together and stays contiguous when lists
            // sort by RootId. The result of ExecuteSql is discarded.
            string sql = "UPDATE PE_GV_PublicInfoTheme SET RootId=@RootId WHERE ParentId=@ParentId";
            Parameters parms = new Parameters();
            parms.AddInParameter("@RootId", DbType.Int32, rootId);
            parms.AddInParameter("@ParentId", DbType.Int32, parentId);
            DBHelper.ExecuteSql(sql,parms);
        }

    }
}
