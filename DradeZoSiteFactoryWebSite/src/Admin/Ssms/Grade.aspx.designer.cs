using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{ 
    public partial class Grade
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
        /// lblSchoolName 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。修改它可能导致编译错误
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label lblSchoolName;
        
        /// <summary>
        /// TxtGradeName 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。修改它可能导致编译错误
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox TxtGradeName;
        
        /// <summary>
        /// ValrgradeName 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。修改它可能导致编译错误
        /// </remarks>
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrgradeName;
        
        /// <summary>
        /// TxtGradeCode 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。修改它可能导致编译错误
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox TxtGradeCode;
        
        /// <summary>
        /// ValrGradeCode 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。修改它可能导致编译错误
        /// </remarks>
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrGradeCode;
        
        /// <summary>
        /// selectEnfollYear 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。修改它可能导致编译错误
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlSelect selectEnfollYear;
        
        /// <summary>
        /// RadlStatus 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。修改它可能导致编译错误
        /// </remarks>
        protected global::System.Web.UI.WebControls.RadioButtonList RadlStatus;

        /// <summary>
        /// lblMsg 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。修改它可能导致编译错误
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label lblMsg;
        
        /// <summary>
        /// BtnSubmit 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。修改它可能导致编译错误
        /// </remarks>
        protected global::DradeZo.Framework.Controls.AlternateButton BtnSubmit;

        /// <summary>
        /// btnreturn 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。修改它可能导致编译错误
        /// </remarks>
        protected global::System.Web.UI.WebControls.Button btnreturn;
    }
}
