namespace DradeZo.SiteFactory.WebSite.Controls
{
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Xml;

    /// <summary> 客户服务中心公共组件.</summary>
    public class ServiceCenterInfomation : UserControl
    {
        /// <summary> 用于在标记文件中处理 Localize 控件.</summary>
        protected Localize Localize1;
        /// <summary> 用于在标记文件中处理 Localize 控件.</summary>
        protected Localize Localize2;
        /// <summary> 用于在标记文件中处理 Label 控件.</summary>
        protected Label LblMessage;
        /// <summary> 用于在标记文件中处理 Localize 控件.</summary>
        protected Localize Localize3;
        /// <summary> 用于在标记文件中处理 Localize 控件.</summary>
        protected Localize Localize4;
        /// <summary> 用于在标记文件中处理 Localize 控件.</summary>
        protected Localize Localize5;
        /// <summary> 用于在标记文件中处理 Localize 控件.</summary>
        protected Localize Localize6;
        /// <summary> 用于在标记文件中处理 Localize 控件.</summary>
        protected Localize Localize7;
        /// <summary> 用于在标记文件中处理 Localize 控件.</summary>
        protected Localize Localize8;
        /// <summary> 用于在标记文件中处理 Localize 控件.</summary>
        protected Localize Localize9;

        /// <summary> 页面load事件.</summary>
        /// <param name="sender"> 对象. </param>
        /// <param name="e"> 参数. </param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request reads the file; postbacks do not read it again, so the label
            // shows whatever text it restores itself.
            if (!this.IsPostBack)
            {
                var doc = new XmlDocument();
                // With no resolver, external entities and DTDs in the file are not fetched.
                doc.XmlResolver = null;
                doc.Load(this.Server.MapPath("~/Config/Question.Config"));
                // The root element must be Config with a PhoneNum child, otherwise
                // SelectSingleNode returns null and this throws.
                this.LblMessage.Text = doc.SelectSingleNode("Config/PhoneNum").InnerText;
            }
        }
    }
}
