/*
 * Guest book post data class that returns a post total held in a static field. Its static
 * constructor calls DradeZoSecurity.Startup once, before first use.
 */
using System.Data.Common;
using DradeZo.Model;
using DradeZo.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Components;
using DradeZo.IDal.GuestBook;


namespace DradeZo.SqlServerDal.GuestBook
{
    /// <summary>
    /// 数据层文件
    /// </summary>
    public sealed class GuestPost : IGuestPost
    {
        Database db;
        DbCommand dbCommand;
        /// <summary>
        /// Shared across all instances rather than kept per object.
        /// </summary>
        static int m_TotalPost;

        /// <summary>
        /// 返回留言总数
        /// </summary>
        public int GetTotalPost()
        {
            return m_TotalPost;
        }


        static GuestPost()
        {
            DradeZoSecurity.Startup();
        }
    }
}
