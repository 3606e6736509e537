/*
 * Guest book category data class that returns a category total kept in a static field. Its static
 * constructor runs DradeZoSecurity.Startup once, before the class is first used.
 */
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Common;
using DradeZo.Components;
using DradeZo.IDal.GuestBook;

namespace DradeZo.SqlServerDal.GuestBook
{
    /// <summary>
    /// 数据层文件
    /// </summary>
    public sealed class GuestCategory : IGuestCategory
    {
        DbCommand dbCommand;
        Database db;
        /// <summary>
        /// Static, so one count is shared by every instance.
        /// </summary>
        static int m_TotalOfCategory;

        /// <summary>
        /// 返回留言类别总数
        /// </summary>
        public int GetTotalCategory()
        {
            return m_TotalOfCategory;
        }


        static GuestCategory()
        {
            DradeZoSecurity.Startup();
        }
    }
}
