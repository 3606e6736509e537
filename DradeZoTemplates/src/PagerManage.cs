/*
 * Static-only holder for a pager label library path, kept in one field shared by all callers.
 * There is no public constructor.
 */
using DradeZo.Accessories;
using DradeZo.Components;
using DradeZo.Providers;
using Microsoft.Practices.EnterpriseLibrary.Caching;

namespace DradeZo.Templates
{
    public sealed class PagerManage
    {

        #region 字段
        static string m_PagerLabelLibPath;
        #endregion 字段

        #region 构造及加载
        private PagerManage()
        {
        }

        #endregion 构造及加载
    }
}
