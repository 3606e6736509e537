namespace DradeZo.SiteFactory.WebSite.Admin.Ssms {
    
    
    public partial class PrintScoreGuide {
    }
}
