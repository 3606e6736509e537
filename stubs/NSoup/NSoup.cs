// Stand-in for NSoup (the .NET port of jsoup; no registry serves it): the members the ContentManage module calls,
// over HtmlAgilityPack. A document's text and its elements by tag name; Select takes a tag name, not a full CSS query.
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using NSoup.Nodes;
using NSoup.Select;

namespace NSoup
{
    public static class NSoupClient
    {
        /// <summary>
        /// Parses an HTML fragment into a document.
        /// </summary>
        public static Document Parse(string html)
        {
            var document = new HtmlDocument();
            document.LoadHtml(html ?? string.Empty);
            return new Document(document.DocumentNode);
        }
    }
}

namespace NSoup.Nodes
{
    public class Element
    {
        private static readonly Regex Whitespace = new Regex(@"\s+");

        private readonly HtmlNode node;

        public Element(HtmlNode node)
        {
            this.node = node;
        }

        /// <summary>
        /// The element's text: tags removed, entities decoded, each run of white space one space, trimmed.
        /// </summary>
        public string Text()
        {
            return Whitespace.Replace(WebUtility.HtmlDecode(node.InnerText), " ").Trim();
        }

        /// <summary>
        /// The elements under this one named tagName.
        /// </summary>
        public Elements Select(string tagName)
        {
            return new Elements(node.Descendants(tagName).Select(n => new Element(n)));
        }
    }

    public class Document : Element
    {
        public Document(HtmlNode node) : base(node)
        {
        }
    }
}

namespace NSoup.Select
{
    public class Elements : List<Element>
    {
        public Elements(IEnumerable<Element> elements) : base(elements)
        {
        }
    }
}
