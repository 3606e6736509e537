/*
 * Gives tests a small HTTP client that behaves like a browser toward the user-management host.
 * Send is the single path to the network. All requests share one cookie container, redirects come
 * back as 3xx Responses with their Location instead of being followed, and error statuses become
 * Responses instead of exceptions. Post sends explicit pairs. Submit fetches a page, picks one
 * form by its action, gathers what a browser would send through FormFields and Attribute, swaps in
 * the given values, and posts to the form's action. Token and Text are static helpers for reading
 * pages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace DradeZo.UserManage.Tests
{
    /// <summary>An answer of the host: its status, body and, for a redirect, where it points.</summary>
    public sealed class Response
    {
        /// <summary>
        /// The numeric HTTP status, e.g. 302 for a redirect or 200 for a page.
        /// </summary>
        public int Status { get; set; }
        public string Body { get; set; }
        /// <summary>
        /// Null when the reply has no Location header.
        /// </summary>
        public string Location { get; set; }
    }

    /// <summary>
    /// A visitor's browser: keeps its cookies, follows no redirect, sends the page as Referer, and fills and submits a
    /// page's form as a browser would (its fields with their values, checked boxes only, selected options).
    /// </summary>
    public sealed class Browser
    {
        readonly string m_Base;
        readonly CookieContainer m_Cookies = new CookieContainer();

        public Browser(string baseUrl)
        {
            m_Base = baseUrl;
        }

        public Response Get(string path)
        {
            return Send("GET", path, null);
        }

        /// <summary>Posts name/value pairs (a name may come more than once).</summary>
        public Response Post(string path, params string[] fields)
        {
            var pairs = new List<KeyValuePair<string, string>>();
            // A list keeps order and allows a name to repeat. The arguments run name, value, …,
            // and an odd count throws on fields[i + 1].
            for (int i = 0; i < fields.Length; i += 2)
            {
                pairs.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
            }
            return Send("POST", path, pairs);
        }

        /// <summary>
        /// Opens the page, fills its form whose action holds the given one, with the given name/value pairs in place
        /// of the page's (a value "a|b" posts the name twice), and submits it.
        /// </summary>
        public Response Submit(string page, string action, params string[] fields)
        {
            string html = Get(page).Body;
            // The first form whose action contains the given text is used, and its body runs only
            // up to the first </form>. If no form matches, First throws InvalidOperationException.
            Match form = Regex.Matches(html, "<form[^>]*action=\"([^\"]*)\"[^>]*>(.*?)</form>", RegexOptions.Singleline).Cast<Match>()
                .First(m => m.Groups[1].Value.Contains(action));
            var given = new Dictionary<string, string>();
            for (int i = 0; i < fields.Length; i += 2)
            {
                // A name given twice keeps its last value.
                given[fields[i]] = fields[i + 1];
            }
            // Every page field carrying a given name is dropped, including repeats such as a group
            // of checkboxes. The given values are appended after the remaining page fields.
            var pairs = FormFields(form.Groups[2].Value).Where(p => !given.ContainsKey(p.Key)).ToList();
            foreach (var field in given)
            {
                // "a|b" becomes two pairs a and b for the same name, so a value cannot hold a
                // literal '|'. An empty value still posts once, empty.
                pairs.AddRange(field.Value.Split('|').Select(v => new KeyValuePair<string, string>(field.Key, v)));
            }
            // The action is HTML-decoded because an attribute may hold &amp;. It is appended to
            // the base URL, so it must be a root-relative path.
            return Send("POST", WebUtility.HtmlDecode(form.Groups[1].Value), pairs);
        }

        /// <summary>The anti-forgery token of a page.</summary>
        public static string Token(string html)
        {
            // The attributes must come in the order name, type, value; when no such input exists
            // the result is the empty string.
            return Regex.Match(html, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;
        }

        /// <summary>The text of a page without its tags.</summary>
        public static string Text(string html)
        {
            // Each tag becomes a space, so words from adjacent elements do not run together.
            return WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", " "));
        }

        static IEnumerable<KeyValuePair<string, string>> FormFields(string form)
        {
            // Inputs are matched as single tags. Textarea and select are matched with their
            // content, in groups 1 and 2 respectively.
            foreach (Match tag in Regex.Matches(form, "<input\\b[^>]*>|<textarea\\b[^>]*>(.*?)</textarea>|<select\\b[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                string name = Attribute(tag.Value, "name");
                if (name == null)
                {
                    continue;
                }
                if (tag.Value.StartsWith("<textarea", StringComparison.Ordinal))
                {
                    // Leading line breaks are trimmed, as a browser ignores a newline right after
                    // <textarea>.
                    yield return new KeyValuePair<string, string>(name, WebUtility.HtmlDecode(tag.Groups[1].Value.TrimStart('\r', '\n')));
                }
                else if (tag.Value.StartsWith("<select", StringComparison.Ordinal))
                {
                    var options = Regex.Matches(tag.Groups[2].Value, "<option\\b[^>]*>").Cast<Match>().Select(m => m.Value).ToList();
                    var selected = options.Where(o => Regex.IsMatch(o, "\\sselected\\b")).ToList();
                    // A single select with nothing selected posts its first option, as a browser
                    // does. A multiple select posts none, and a select without options posts
                    // nothing.
                    if (selected.Count == 0 && options.Count > 0 && !Regex.IsMatch(tag.Value, "^<select[^>]*\\smultiple\\b"))
                    {
                        selected.Add(options[0]);
                    }
                    foreach (string option in selected)
                    {
                        // An option without a value attribute posts the empty string.
                        yield return new KeyValuePair<string, string>(name, Attribute(option, "value") ?? "");
                    }
                }
                else
                {
                    string type = Attribute(tag.Value, "type") ?? "text";
                    // && binds tighter than ||, so the skipped fields are unchecked checkboxes and
                    // radios, plus every submit and button. A checked radio, or any input of
                    // another type, is kept.
                    if ((type == "checkbox" || type == "radio") && !Regex.IsMatch(tag.Value, "\\schecked\\b") || type == "submit" || type == "button")
                    {
                        continue;
                    }
                    // A checked checkbox without a value posts "on"; any other input without one
                    // posts "".
                    yield return new KeyValuePair<string, string>(name, Attribute(tag.Value, "value") ?? (type == "checkbox" ? "on" : ""));
                }
            }
        }

        static string Attribute(string tag, string name)
        {
            // The leading whitespace keeps "name" from matching inside an attribute like
            // data-name. The name is not escaped, and only double-quoted values are found.
            Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        Response Send(string method, string path, IEnumerable<KeyValuePair<string, string>> fields)
        {
            var request = (HttpWebRequest)WebRequest.Create(m_Base + path);
            request.Method = method;
            request.CookieContainer = m_Cookies;
            request.AllowAutoRedirect = false;
            // 300000 ms, five minutes, both for the response and for reading its stream.
            request.Timeout = request.ReadWriteTimeout = 300000;
            // The Referer is the requested URL itself.
            request.Referer = m_Base + path;
            if (fields != null)
            {
                // Uri.EscapeDataString encodes a space as %20 rather than '+'. A null value is
                // sent as empty.
                byte[] body = Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value ?? ""))));
                request.ContentType = "application/x-www-form-urlencoded";
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                response = (HttpWebResponse)e.Response;
            }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                // The body is read as UTF-8 whatever charset the reply declares.
                return new Response { Status = (int)response.StatusCode, Body = reader.ReadToEnd(), Location = response.Headers["Location"] };
            }
        }
    }
}
