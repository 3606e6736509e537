namespace DradeZo.SiteFactory.WebSite.Admin.Contents {
    
    
    public partial class WorkFlowsGuide {
        
        /// <summary>
        /// EahWorkFlowsManage 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlAnchor EahWorkFlowsManage;
        
        /// <summary>
        /// EahWorkFlowsAdd 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlAnchor EahWorkFlowsAdd;
        
        /// <summary>
        /// RptWorkFlowsList 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Repeater RptWorkFlowsList;
    }
}
