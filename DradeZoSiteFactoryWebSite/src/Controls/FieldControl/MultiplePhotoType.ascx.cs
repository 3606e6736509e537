using System;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.ExtendedControls;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    /// <summary>
    /// 多图片字段控件：字段值为各图片的 "名称|地址"，以 $$$ 分隔；输入框中每行一张图片
    /// </summary>
    public class MultiplePhotoType : BaseFieldControl
    {
        protected TextBox TxtPhotos;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtPhotos;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (EnableNull)
            {
                ReqTxtPhotos.Visible = true;
            }
        }

        /// <summary>
        /// 字段所属的模型ID
        /// </summary>
        public string ModelId { get; set; }

        /// <summary>
        /// 字段值：各行的 "名称|地址"（只写地址时名称取文件名）以 $$$ 相连，空行略去
        /// </summary>
        public override string FieldValue
        {
            get { return FileType.ToFieldValue(TxtPhotos.Text); }
            set { TxtPhotos.Text = FileType.ToLines(value); }
        }
    }
}
