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

        /// <summary>
        /// 信息的已上传文件（以 | 分隔的路径），保存时记入信息与文件的关联
        /// </summary>
        public string UploadFiles
        {
            get { return (string)ViewState["UploadFiles"] ?? string.Empty; }
            set { ViewState["UploadFiles"] = value; }
        }
    }
}
