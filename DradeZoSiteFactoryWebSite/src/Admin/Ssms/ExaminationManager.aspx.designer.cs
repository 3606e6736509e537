using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class ExaminationManager
    {

        /// <summary>
        /// SmpNavigator 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。修改它可能导致编译错误
        /// </remarks>
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

        /// <summary>
        /// EgvTestManager 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。修改它可能导致编译错误
        /// </remarks>
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvTestManager;

        /// <summary>
        /// OdsTest 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。修改它可能导致编译错误
        /// </remarks>
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsTest;
    }
}
