namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class SubjectsManager
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

        protected DradeZo.Framework.Controls.ExtendedGridView EgvSubjectManager;

        protected System.Web.UI.WebControls.ObjectDataSource OdsSubject;

        protected DradeZo.SiteFactory.ExtendedControls.ExtendedButton EBtnBatchDelete;

        protected System.Web.UI.WebControls.Button addsubject;

        protected System.Web.UI.WebControls.Button returnexamination;
    }
}
