/*
 * Product property template data class that returns a template total. Its static constructor calls
 * DradeZoSecurity.Startup once, before the class is first used.
 */
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Common;
using DradeZo.Components;
using DradeZo.IDal.Shop;

namespace DradeZo.SqlServerDal.Shop
{
    /// <summary>
    /// 数据层文件
    /// </summary>
    public sealed class ProductPropertiesTemplate : IProductPropertiesTemplate
    {
        /// <summary>
        /// Unlike the static totals in the guest book classes, this is a per-instance field, so
        /// each object keeps its own count.
        /// </summary>
        int totalOfTemplate;

        /// <summary>
        /// 返回商品属性模板总数
        /// </summary>
        public int GetTotalOfProductPropertiesTemplate()
        {
            return totalOfTemplate;
        }


        static ProductPropertiesTemplate()
        {
            DradeZoSecurity.Startup();
        }


    }


}
