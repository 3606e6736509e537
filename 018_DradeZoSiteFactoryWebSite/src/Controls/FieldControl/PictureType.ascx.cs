using System;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.ExtendedControls;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    /// <summary>
    /// 图片字段：图片地址
    /// </summary>
    public class PictureType : BaseFieldControl
    {
        protected TextBox TxtPicUrl;
        protected RequiredFieldValidator ReqTxtPicUrl;

        protected void Page_Load(object sender, EventArgs e)
        {
            ReqTxtPicUrl.Visible = EnableNull;
        }

        public override string FieldValue
        {
            get { return TxtPicUrl.Text; }
            set { TxtPicUrl.Text = value; }
        }
    }
}
