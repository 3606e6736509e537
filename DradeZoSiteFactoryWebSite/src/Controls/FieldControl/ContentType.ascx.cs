using System;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.ExtendedControls;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    /// <summary>
    /// 内容字段（多行的正文）
    /// </summary>
    public class ContentType : BaseFieldControl
    {
        protected TextBox TxtContent;
        protected RequiredFieldValidator ReqTxtContent;

        protected void Page_Load(object sender, EventArgs e)
        {
            ReqTxtContent.Visible = EnableNull;
        }

        public override string FieldValue
        {
            get { return TxtContent.Text; }
            set { TxtContent.Text = value; }
        }

        /// <summary>
        /// 内容的首页图片地址
        /// </summary>
        public string DefaultPicurl
        {
            get { return (string)ViewState["DefaultPicurl"] ?? string.Empty; }
            set { ViewState["DefaultPicurl"] = value; }
        }
    }
}
