using System.IO;
using System.Xml;
using Sgml;

namespace DradeZo.Framework.Common.SgmlReader
{
    /// <summary>
    /// 用 SgmlReader 把 HTML 整理为 XHTML：补上未闭合的标签，空元素写成 &lt;br /&gt;。
    /// </summary>
    public static class Helper
    {
        private static SgmlDtd s_HtmlDtd;

        /// <summary>
        /// 把 HTML 转为格式良好的 XHTML。isFragment 为 true 时 html 是一段正文（如分页截出的一页），
        /// 只返回这段内容；否则返回整个文档。
        /// </summary>
        public static string HtmlToXhtml(string html, bool isFragment)
        {
            if (string.IsNullOrEmpty(html))
            {
                return string.Empty;
            }
            Sgml.SgmlReader reader = new Sgml.SgmlReader();
            reader.Dtd = HtmlDtd;
            reader.DocType = "HTML";
            reader.CaseFolding = CaseFolding.ToLower;
            reader.WhitespaceHandling = WhitespaceHandling.All;
            reader.InputStream = new StringReader(isFragment ? "<div>" + html + "</div>" : html);
            XmlDocument doc = new XmlDocument();
            doc.PreserveWhitespace = true;
            doc.Load(reader);
            if (!isFragment)
            {
                return doc.DocumentElement.OuterXml;
            }
            XmlNode wrapper = doc.DocumentElement.Name == "div" ? doc.DocumentElement : doc.DocumentElement.SelectSingleNode("div");
            return wrapper.InnerXml;
        }

        // The package's reader looks its HTML DTD up under a resource name the assembly does not
        // use, so the DTD is loaded here from the resource and handed to each reader.
        private static SgmlDtd HtmlDtd
        {
            get
            {
                if (s_HtmlDtd == null)
                {
                    using (StreamReader dtd = new StreamReader(typeof(Sgml.SgmlReader).Assembly.GetManifestResourceStream("Html.dtd")))
                    {
                        s_HtmlDtd = SgmlDtd.Parse(null, "HTML", dtd, null, null, new NameTable());
                    }
                }
                return s_HtmlDtd;
            }
        }
    }
}
