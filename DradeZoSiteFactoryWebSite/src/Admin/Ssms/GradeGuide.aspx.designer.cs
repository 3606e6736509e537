using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class GradeGuide
    {
        /// <summary>
        /// rptgrade 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。修改它可能导致编译错误
        /// </remarks>
        protected global::System.Web.UI.WebControls.Repeater rptgrade;

        /// <summary>
        /// HdnSchoolId 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。修改它可能导致编译错误
        /// </remarks>
        protected global::System.Web.UI.WebControls.HiddenField HdnSchoolId;

        /// <summary>
        /// OdsGrade 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。修改它可能导致编译错误
        /// </remarks>
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsGrade;
    }
}
