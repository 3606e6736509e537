using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.ExtendedControls
{
    /// <summary>
    /// 上传文件控件：文本框保存文件路径，后面的框架页(Accessories/FileUpload.aspx)上传文件，
    /// 上传后调用本页的 [UniqueID去掉$和_]UpdatePath(path,size,id) 写回路径和文件ID(隐藏域 ClientID__FileId)，
    /// 出错时调用 ...UpdatePathErrMessage(errMessage)。
    /// </summary>
    [ToolboxData("<{0}:FileUploadControl runat=\"server\" />")]
    public class FileUploadControl : TextBox
    {
        /// <summary>
        /// 文件路径
        /// </summary>
        [DefaultValue("")]
        public string FilePath
        {
            get { return Text; }
            set { Text = value; }
        }

        private string JSPrefix
        {
            get { return UniqueID.Replace("$", "").Replace("_", ""); }
        }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            var script = new StringBuilder();
            script.Append("function " + JSPrefix + "UpdatePath(path,size,id){");
            script.Append("document.getElementById(\"" + ClientID + "\").value=path;");
            script.Append("document.getElementById(\"" + ClientID + "__FileId\").value=id;}");
            script.Append("function " + JSPrefix + "UpdatePathErrMessage(errMessage){alert(errMessage);}");
            Page.ClientScript.RegisterStartupScript(typeof(FileUploadControl), UniqueID, script.ToString(), true);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
            writer.Write("<input type=\"hidden\" id=\"" + ClientID + "__FileId\" name=\"" + UniqueID + "__FileId\" />");
            string url = ResolveUrl("~/" + SiteConfig.SiteOption.ManageDir + "/Accessories/FileUpload.aspx")
                + "?ReturnJSFunction=" + HttpUtility.UrlEncode(JSPrefix + "UpdatePath");
            writer.Write("<iframe src=\"" + HttpUtility.HtmlAttributeEncode(url) + "\" width=\"100%\" height=\"30\" frameborder=\"0\" scrolling=\"no\"></iframe>");
        }
    }
}
