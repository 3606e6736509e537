using System;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.ExtendedControls;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    /// <summary>
    /// 多图片字段：每行一张图片（说明|地址，只写地址时说明取文件名），字段值为以 $$$ 分隔的“说明|地址”
    /// </summary>
    public class MultiplePhotoType : BaseFieldControl
    {
        protected TextBox TxtPhotos;
        protected RequiredFieldValidator ReqTxtPhotos;

        protected void Page_Load(object sender, EventArgs e)
        {
            ReqTxtPhotos.Visible = EnableNull;
        }

        public override string FieldValue
        {
            get { return FileType.ToFieldValue(TxtPhotos.Text); }
            set { TxtPhotos.Text = FileType.ToLines(value); }
        }
    }
}
