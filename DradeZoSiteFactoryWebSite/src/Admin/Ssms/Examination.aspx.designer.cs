using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class Examination
    {
        /// <summary>
        /// SmpNavigator 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。修改它可能导致编译错误
        /// </remarks>
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

        /// <summary>
        /// AltrTitle 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。修改它可能导致编译错误
        /// </remarks>
        protected global::DradeZo.Framework.Controls.AlternateLiteral AltrTitle;

        /// <summary>
        /// TxtTestName 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。修改它可能导致编译错误
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox TxtTestName;

        /// <summary>
        /// Valrtestname 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。修改它可能导致编译错误
        /// </remarks>
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator Valrtestname;

        /// <summary>
        /// TxtDescription 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。修改它可能导致编译错误
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox TxtDescription;

        /// <summary>
        /// Panel1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。修改它可能导致编译错误
        /// </remarks>
        protected global::System.Web.UI.WebControls.Panel Panel1;

        /// <summary>
        /// ChkIslocked 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。修改它可能导致编译错误
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox ChkIslocked;

        /// <summary>
        /// AddTest 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。修改它可能导致编译错误
        /// </remarks>
        protected global::DradeZo.Framework.Controls.AlternateButton AddTest;
    }
}
