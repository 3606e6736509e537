using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DradeZo.Framework.Controls
{
    /// <summary>
    /// 验证码图片：显示 ImageUrl 页面（其上的 ValidateCodeImage）生成的验证码图，点击图片换一张。
    /// ValidateCodeValue 是最近一张图上的验证码，存在会话里。
    /// </summary>
    [ToolboxData("<{0}:ValidateCode ID=\"Vcode\" runat=\"server\"></{0}:ValidateCode>")]
    public class ValidateCode : WebControl
    {
        /// <summary>
        /// 会话里存放验证码的键
        /// </summary>
        internal const string SessionKey = "ValidateCodeSession";

        public ValidateCode() : base(HtmlTextWriterTag.Img)
        {
        }

        [DefaultValue("~/Controls/ValidateCodeImage2.aspx"), Description("生成验证码图片的页面")]
        public string ImageUrl
        {
            get { return (string)ViewState["ImageUrl"] ?? "~/Controls/ValidateCodeImage2.aspx"; }
            set { ViewState["ImageUrl"] = value; }
        }

        /// <summary>
        /// 最近一张验证码图上的文字；还没有图时为 null。
        /// </summary>
        [Browsable(false)]
        public string ValidateCodeValue
        {
            get { return Current; }
        }

        internal static string Current
        {
            get
            {
                HttpContext context = HttpContext.Current;
                return context == null || context.Session == null ? null : context.Session[SessionKey] as string;
            }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            string url = ResolveClientUrl(ImageUrl);
            url += url.Contains("?") ? "&" : "?";
            writer.AddAttribute(HtmlTextWriterAttribute.Src, url + DateTime.Now.Ticks);
            writer.AddAttribute(HtmlTextWriterAttribute.Alt, "验证码");
            writer.AddAttribute(HtmlTextWriterAttribute.Title, "看不清？点击换一张");
            writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "this.src='" + url.Replace("'", "\\'") + "'+new Date().getTime();");
            writer.AddStyleAttribute(HtmlTextWriterStyle.Cursor, "pointer");
            base.AddAttributesToRender(writer);
        }
    }

    /// <summary>
    /// 放在生成验证码的页面上：取一个新的验证码存入会话，并把它画成 PNG 图片作为整个响应。
    /// </summary>
    [ToolboxData("<{0}:ValidateCodeImage ID=\"ValidateCodeImage1\" runat=\"server\"></{0}:ValidateCodeImage>")]
    public class ValidateCodeImage : Control
    {
        private const string Chars = "23456789ABCDEFGHJKLMNPQRSTUVWXYZ";

        [DefaultValue(4), Description("验证码的字符数")]
        public int Length
        {
            get { return (int)(ViewState["Length"] ?? 4); }
            set { ViewState["Length"] = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            var code = new char[Length];
            var bytes = new byte[code.Length * 3];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                random.GetBytes(bytes);
            }
            for (int i = 0; i < code.Length; i++)
            {
                code[i] = Chars[bytes[i] % Chars.Length];
            }
            string text = new string(code);
            Page.Session[ValidateCode.SessionKey] = text;

            HttpResponse response = Page.Response;
            response.Clear();
            response.ContentType = "image/png";
            response.Cache.SetCacheability(HttpCacheability.NoCache);
            using (var image = new Bitmap(18 * code.Length + 10, 28))
            using (Graphics graphics = Graphics.FromImage(image))
            using (var font = new Font(FontFamily.GenericSansSerif, 18, FontStyle.Bold, GraphicsUnit.Pixel))
            using (var stream = new System.IO.MemoryStream())
            {
                graphics.Clear(Color.White);
                for (int i = 0; i < code.Length; i++)
                {
                    // Each character is moved up or down a little and crossed by a grey line.
                    graphics.DrawString(code[i].ToString(), font, Brushes.DarkBlue, 5 + 18 * i, bytes[code.Length + i] % 5);
                    graphics.DrawLine(Pens.Silver, 0, bytes[2 * code.Length + i] % 28, image.Width, (bytes[code.Length + i] * 7) % 28);
                }
                graphics.DrawRectangle(Pens.Gray, 0, 0, image.Width - 1, image.Height - 1);
                image.Save(stream, ImageFormat.Png);
                stream.WriteTo(response.OutputStream);
            }
            response.End();
        }
    }

    /// <summary>
    /// 验证码校验：输入（不分大小写，去掉首尾空白）与最近一张验证码图上的文字相同才通过；只在服务器端检查。
    /// </summary>
    [ToolboxData("<{0}:ValidCodeValidator ID=\"ValidCodeValidator1\" runat=\"server\"></{0}:ValidCodeValidator>")]
    public class ValidCodeValidator : BaseValidator
    {
        public ValidCodeValidator()
        {
            EnableClientScript = false;
        }

        protected override bool EvaluateIsValid()
        {
            string code = ValidateCode.Current;
            return !string.IsNullOrEmpty(code) && string.Equals(GetControlValidationValue(ControlToValidate).Trim(), code, StringComparison.OrdinalIgnoreCase);
        }
    }
}
