namespace DradeZo.SiteFactory.WebSite.Admin.Shop {
    
    
    public partial class ShoppingCartGuide {
        
        /// <summary>
        /// RadlDatepartType control.
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.RadioButtonList RadlDatepartType;
    }
}
