namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class Saleroom
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.DataVisualization.Charting.Chart Chart1;
        protected global::System.Web.UI.WebControls.DropDownList dlstBackColor;
        protected global::System.Web.UI.WebControls.DropDownList dlstXYType;
        protected global::System.Web.UI.WebControls.CheckBox ChkShowLabel;
        protected global::System.Web.UI.WebControls.DropDownList dlstSeriesColor;
        protected global::System.Web.UI.WebControls.DropDownList dlstXInterval;
        protected global::System.Web.UI.WebControls.CheckBox ChkShowMaxMin;
        protected global::System.Web.UI.WebControls.DropDownList dlstBackGradientStyle;
        protected global::System.Web.UI.WebControls.DropDownList dlstYInterval;
        protected global::System.Web.UI.WebControls.CheckBox ChkShowTotalAvg;
        protected global::System.Web.UI.WebControls.DropDownList LisChartType;
        protected global::System.Web.UI.WebControls.DropDownList dlstAxisColor;
        protected global::System.Web.UI.WebControls.DropDownList dlstChartHatchStyle;
        protected global::System.Web.UI.WebControls.CheckBox ChkShowEntropy;
        protected global::System.Web.UI.WebControls.CheckBox Chk3D;
    }
}
