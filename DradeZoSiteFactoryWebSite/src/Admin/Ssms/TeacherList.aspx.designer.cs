namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class TeacherList
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.TextBox TxtKeyWord;

        protected global::System.Web.UI.WebControls.Button BtnSearch;

        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvTeacherList;

        protected global::System.Web.UI.WebControls.ObjectDataSource OdsTeacherList;
    }
}
