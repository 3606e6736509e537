/*
 * Keeps a one-time image captcha: a random code is stored in the session under SessionKey, drawn
 * as an SVG string, and checked by Validate. CaptchaHandler ties the first two together per
 * request. It calls CreateCode, which overwrites any earlier code in the session, and then writes
 * CreateSvg of that code. Validate must run in a later request with the same session.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.SessionState;
using DradeZo.Foundation.Utilities;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 图片验证码：验证码存于会话，图片为 SVG（见 <see cref="CaptchaHandler"/>）；验证一次后作废
    /// </summary>
    public static class CaptchaHelper
    {
        public const string SessionKey = "DradeZo.Captcha";

        /// <summary>
        /// 新的验证码，存入会话
        /// </summary>
        public static string CreateCode(HttpContextBase context, int length = 4)
        {
            // The code is upper-cased before storing, so the session always holds the upper-case
            // form, and Validate compares case-insensitively.
            string code = RandomHelper.GetNoSymbolRandomString(length).ToUpperInvariant();
            context.Session[SessionKey] = code;
            return code;
        }

        /// <summary>
        /// 输入的验证码是否与会话中的相同（不分大小写）；验证后会话中的验证码作废
        /// </summary>
        public static bool Validate(HttpContextBase context, string code)
        {
            string expected = context.Session?[SessionKey] as string;
            // The key is removed before the comparison, so a wrong guess also spends the code;
            // each image allows exactly one attempt.
            context.Session?.Remove(SessionKey);
            // A missing session or missing code yields false, as does a null input.
            return !string.IsNullOrEmpty(expected) && string.Equals(expected, code, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 验证码的图片（SVG）：字符略作旋转，加干扰线
        /// </summary>
        public static string CreateSvg(string code)
        {
            // The buffer holds code.Length*3+8 random bytes. There is one byte per character
            // rotation, and the rest feed the four noise lines. The +8 keeps indices such as
            // code.Length+7 in range even for short codes.
            var random = new byte[code.Length * 3 + 8];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(random);
            }
            // Each character takes 22 px plus a 10 px margin; a 4-character code gives a width of
            // 98.
            var sb = new StringBuilder("<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"" + (code.Length * 22 + 10) + "\" height=\"36\"><rect width=\"100%\" height=\"100%\" fill=\"#f2f2f2\"/>");
            for (int i = 0; i < code.Length; i++)
            {
                // The angle is byte%30-15, in the range -15..14 degrees; a byte of 200 gives 5.
                // Each character rotates about its own point (16+i*22, 18).
                sb.Append("<text x=\"" + (8 + i * 22) + "\" y=\"26\" font-size=\"22\" font-family=\"monospace\" transform=\"rotate(" + (random[i] % 30 - 15) + " " + (16 + i * 22) + " 18)\">" + code[i] + "</text>");
            }
            for (int i = 0; i < 4; i++)
            {
                // Line starts fall in 0..39 horizontally and 0..35 vertically. Line ends sit up to
                // 39 px left of code.Length*22.
                sb.Append("<line x1=\"" + random[code.Length + i] % 40 + "\" y1=\"" + random[code.Length + 4 + i] % 36 + "\" x2=\"" + (code.Length * 22 - random[code.Length * 2 + i % code.Length] % 40) + "\" y2=\"" + random[i] % 36 + "\" stroke=\"#999\"/>");
            }
            return sb.Append("</svg>").ToString();
        }
    }

    /// <summary>
    /// 验证码图片的处理程序：每次请求生成新的验证码
    /// </summary>
    public class CaptchaHandler : IHttpHandler, IRequiresSessionState
    {
        /// <summary>
        /// The handler keeps no instance state, so one instance can serve many requests.
        /// </summary>
        public bool IsReusable => true;

        public void ProcessRequest(HttpContext context)
        {
            // IRequiresSessionState on the class is what makes Session available here for
            // CreateCode.
            string code = CaptchaHelper.CreateCode(new HttpContextWrapper(context));
            context.Response.ContentType = "image/svg+xml";
            // Without no-cache, a cached image could show a code that no longer matches the
            // session.
            context.Response.Cache.SetCacheability(HttpCacheability.NoCache);
            context.Response.Write(CaptchaHelper.CreateSvg(code));
        }
    }
}
