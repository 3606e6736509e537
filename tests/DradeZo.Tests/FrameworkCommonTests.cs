/*
 * Pins down the Common helpers that pages call directly, with each test standing alone and needing
 * no server. It covers how conversions fall back, what each encoder escapes, the MD5 and Base64
 * forms, the shape of generated names, list and text utilities, HTML cleaning and repair, and
 * first-letter spell codes. It also covers the file and XML helpers. The file test makes and
 * removes its own temp folder, so no test shares state with another.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using DradeZo.Framework.Common;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>DradeZo.Framework.Common: the conversion, encoding, hashing and file rules the pages rest on.</summary>
    public class FrameworkCommonTests
    {
        [Fact]
        public void ConversionsFallBackToTheirDefaultsOnBadInput()
        {
            // CLng gives 0, or the given default, for null, DBNull and non-numbers, and it allows
            // surrounding spaces. Text '12.7' is rejected (-1), yet the decimal 12.7m is rounded
            // to 13, so text must parse as a whole number while numeric values are rounded.
            Assert.Equal(0, DataConverter.CLng(null));
            Assert.Equal(0, DataConverter.CLng("abc"));
            Assert.Equal(-1, DataConverter.CLng(DBNull.Value, -1));
            Assert.Equal(-1, DataConverter.CLng("12.7", -1));
            Assert.Equal(42, DataConverter.CLng(" 42 "));
            Assert.Equal(13, DataConverter.CLng(12.7m));
            Assert.Equal(-1m, DataConverter.CDecimal("", -1));
            Assert.Equal(12.5m, DataConverter.CDecimal("12.50"));
            Assert.Equal(0d, DataConverter.CDouble("x"));
            Assert.Equal(2.5f, DataConverter.CSingle("2.5"));
            // CBoolean accepts 'True' and '1' but not 'yes', and null is false.
            Assert.True(DataConverter.CBoolean("True") && DataConverter.CBoolean("1"));
            Assert.False(DataConverter.CBoolean("yes") || DataConverter.CBoolean(null));
            Assert.Null(DataConverter.CDate("not a date", null));
            Assert.Equal(new DateTime(2010, 5, 1), DataConverter.CDate("2010-05-01"));
            // CDate with no default returns the current time for an empty string, which is why
            // this check uses a one-minute window instead of equality.
            Assert.True((DateTime.Now - DataConverter.CDate("")).TotalMinutes < 1);
        }

        [Fact]
        public void EncodersEscapeAndFilterBadCharKeepsTheQuote()
        {
            // HtmlEncode escapes <, >, " and &. XmlEncode output holds no '<', and HtmlDecode
            // turns it back into the original markup, so stored markup round-trips through the
            // pair.
            Assert.Equal("&lt;b&gt;&quot;a&quot; &amp; b&lt;/b&gt;", DataSecurity.HtmlEncode("<b>\"a\" & b</b>"));
            string stored = DataSecurity.XmlEncode("<p class='x'>A&B</p>");
            Assert.DoesNotContain("<", stored);
            Assert.Equal("<p class='x'>A&B</p>", DataSecurity.HtmlDecode(stored));
            // FilterBadChar drops parentheses, semicolons, angle brackets and percent signs, but
            // keeps the apostrophe, '@' and spaces; null passes through as null.
            Assert.Equal("O'Neil1 a@b.com", DataSecurity.FilterBadChar("O'Neil(1); <a@b.com>%"));
            Assert.Null(DataSecurity.FilterBadChar(null));
            // ConvertToJavaScript puts a backslash before each quote and turns CR and LF into the
            // two-character sequences \r and \n, so the text can sit inside a JavaScript string
            // literal.
            Assert.Equal("it\\'s \\\"x\\\"\\r\\n", DataSecurity.ConvertToJavaScript("it's \"x\"\r\n"));
        }

        [Fact]
        public void UrlEncodeKeepsThePathAndEncodesValueSeparators()
        {
            // On plain text UrlEncode escapes &, # and space. On a path with a query it leaves the
            // path, '?' and '=' alone but still escapes '&', so the whole query ends up as one
            // value. With true as the second argument, non-ASCII path characters are
            // percent-encoded and the query's '&' is kept.
            Assert.Equal("a%26b%23c%20d", DataSecurity.UrlEncode("a&b#c d"));
            Assert.Equal("/User/Index.aspx?a=1%26b=2", DataSecurity.UrlEncode("/User/Index.aspx?a=1&b=2"));
            Assert.Equal("http://x/%E6%96%87.rar?a=1&b=2", DataSecurity.UrlEncode("http://x/文.rar?a=1&b=2", true));
        }

        [Fact]
        public void Md5FormsMatchTheStoredPasswords()
        {
            // MD5 and MD5GB2312 give different hashes for the same Chinese text, so a stored
            // password must be checked with the form that produced it.
            Assert.Equal("21232f297a57a5a743894a0e4a801fc3", StringHelper.MD5("admin"));
            Assert.Equal("a7bac2239fcdcb3a067903d8077c4a07", StringHelper.MD5("中文"));
            Assert.Equal("bcce109775e8e1972e9f5fcda3e12895", StringHelper.MD5GB2312("中文"));
            // ValidateMD5 ignores case, and it also accepts a 16-digit value matched against the
            // 16 digits that start at the ninth place of the 32-digit hash. One wrong digit fails,
            // and a null input is false.
            Assert.True(StringHelper.ValidateMD5("21232F297A57A5A743894A0E4A801FC3", StringHelper.MD5("admin")));
            Assert.True(StringHelper.ValidateMD5("7a57a5a743894a0e", StringHelper.MD5("admin")));
            Assert.False(StringHelper.ValidateMD5("7a57a5a743894a0f", StringHelper.MD5("admin")));
            Assert.False(StringHelper.ValidateMD5(null, StringHelper.MD5("")));
        }

        [Fact]
        public void Base64RoundTripsChineseAndRejectsBadInput()
        {
            // Decoding text that is not valid Base64 returns an empty string instead of throwing.
            Assert.Equal("5Y2h5a+GYWJj", StringHelper.Base64StringEncode("卡密abc"));
            Assert.Equal("卡密abc", StringHelper.Base64StringDecode("5Y2h5a+GYWJj"));
            Assert.Equal(string.Empty, StringHelper.Base64StringDecode("%%%"));
        }

        [Fact]
        public void RandomMakersHaveTheirShape()
        {
            // MakeFileRndName gives 17 digits. In a pattern, '#' becomes a digit, '?' an
            // upper-case letter and '*' a digit or upper-case letter, while other characters are
            // copied as they stand.
            Assert.Matches("^[0-9]{17}$", DataSecurity.MakeFileRndName());
            Assert.Matches("^[a-z0-9_*]{10}$", DataSecurity.MakeRandomString("abcdefghijklmnopqrstuvwxyz0123456789_*", 10));
            Assert.Matches("^[A-Za-z0-9]{10}$", DataSecurity.MakeRandomString(10));
            Assert.Matches("^PE-[0-9]{3}[A-Z]{2}[0-9A-Z]$", RandomManage.GetRandStringByPattern("PE-###??*"));
        }

        [Fact]
        public void ListAndTextRules()
        {
            // FoundCharInArr is true when any item of the first list equals a whole item of the
            // second, not a substring: 3 matches in '0,3,12', but neither 3 nor 7 matches in
            // '0,33,'. The third argument replaces the comma as separator.
            Assert.True(StringHelper.FoundCharInArr("3,7", "0,3,12"));
            Assert.False(StringHelper.FoundCharInArr("3,7", "0,33,"));
            Assert.True(StringHelper.FoundCharInArr("asp|php", "php", "|"));
            var sb = new StringBuilder();
            // AppendString puts a comma between items and none before the first.
            StringHelper.AppendString(sb, "1");
            StringHelper.AppendString(sb, "2");
            Assert.Equal("1,2", sb.ToString());
            // SubString keeps the given number of characters and adds the suffix only when text
            // was actually cut.
            Assert.Equal("abc...", StringHelper.SubString("abcdef", 3, "..."));
            Assert.Equal("ab", StringHelper.SubString("ab", 3, "..."));
            // ReplaceDoubleChar collapses the doubled '/' wherever it occurs, at the start as well
            // as in the middle.
            Assert.Equal("/News/12.html", StringHelper.ReplaceDoubleChar("//News//12.html", '/', '/'));
            // ReplaceIgnoreCase matches 'ab' regardless of case, so both 'Ab' and 'aB' are
            // replaced.
            Assert.Equal("x-Y-x", StringHelper.ReplaceIgnoreCase("xAbYaBx", "ab", "-"));
            // IsValidId allows empty items between commas, but rejects any separator other than a
            // comma and a list that holds no number.
            Assert.True(DataValidator.IsValidId("3,,5"));
            Assert.False(DataValidator.IsValidId("3;5") || DataValidator.IsValidId(","));
            Assert.True(DataValidator.IsEmail("a.b@c.com") && !DataValidator.IsEmail("a@b"));
            // ConvertAbsolutePath joins a relative path onto the base and leaves a full http URL
            // unchanged.
            Assert.Equal("/PayOnline/a.aspx", Utility.ConvertAbsolutePath("/", "PayOnline/a.aspx"));
            Assert.Equal("http://x/a.gif", Utility.ConvertAbsolutePath("/Up/", "http://x/a.gif"));
        }

        [Fact]
        public void RemoveXssKeepsMarkupButDropsScript()
        {
            string html = "<p onclick=\"evil()\">Hi<script>alert(1)</script><a href=\"javascript:x()\">l</a></p>";
            // RemoveXss strips event attributes and script elements along with their content. It
            // removes the 'javascript:' scheme from a link but keeps the rest of the href value.
            Assert.Equal("<p>Hi<a href=\"x()\">l</a></p>", StringHelper.RemoveXss(html));
        }

        [Fact]
        public void HashKeyIgnoresTagsCaseAndPunctuation()
        {
            // With FilterOptions.All, GetHashKey ignores tags, case and punctuation, yet a single
            // changed letter still gives a different key.
            Assert.Equal(StringHelper.GetHashKey("<b>Hello</b>, World!", FilterOptions.All), StringHelper.GetHashKey("hello world", FilterOptions.All));
            Assert.NotEqual(StringHelper.GetHashKey("hello world", FilterOptions.All), StringHelper.GetHashKey("hello word", FilterOptions.All));
        }

        [Fact]
        public void SpellCodeGivesFirstLettersThroughGb2312()
        {
            // MakeSpellCode gives the first letter of each Chinese character, keeps ASCII letters
            // and digits, and drops spaces and punctuation. A character it cannot map becomes '?'
            // only with TranslateUnknowWordToInterrogation; with FirstLetterOnly it is dropped,
            // and so is the accented é.
            Assert.Equal("ZG2008", ChineseSpell.MakeSpellCode("中国 2008!", SpellOptions.FirstLetterOnly));
            Assert.Equal("A?", ChineseSpell.MakeSpellCode("啊亍", SpellOptions.TranslateUnknowWordToInterrogation));
            Assert.Equal("A", ChineseSpell.MakeSpellCode("啊亍é", SpellOptions.FirstLetterOnly));
        }

        [Fact]
        public void HtmlToXhtmlClosesTagsOfACutPage()
        {
            // HtmlToXhtml closes the <b> left open inside <p>, self-closes br and img, and quotes
            // the bare attribute value.
            Assert.Equal("<p>a<b>b</b></p>c<br />d<img src=\"x.gif\" />", DradeZo.Framework.Common.SgmlReader.Helper.HtmlToXhtml("<p>a<b>b</p>c<br>d<img src=x.gif>", true));
        }

        [Fact]
        public void FilesAreWrittenListedAndDeleted()
        {
            // Each run gets a folder of its own, and WriteFile creates the missing 'sub' directory
            // on the way.
            string dir = Path.Combine(Path.GetTempPath(), "fso-" + Guid.NewGuid().ToString("N"));
            FileSystemObject.WriteFile(Path.Combine(dir, "sub", "a.html"), "模板");
            FileSystemObject.WriteFile(Path.Combine(dir, "b.html"), "<b>label</b>");
            Assert.Equal("模板", FileSystemObject.ReadFile(Path.Combine(dir, "sub", "a.html")));

            // SearchFiles lists only the folder's own entries. The subfolder is listed even though
            // its name misses the pattern, as type 1, and the matching file is type 2; a.html
            // inside sub is not listed, so the count is 2.
            DataTable list = FileSystemObject.SearchFiles(dir, "*.htm*");
            Assert.Equal(2, list.Rows.Count);
            Assert.Equal(1, list.Select("name = 'sub'")[0]["type"]);
            Assert.Equal(2, list.Select("name = 'b.html'")[0]["type"]);
            // SearchFileContent does look into subfolders and names each hit by its path relative
            // to the root, using '/'. SearchTemplateFiles matches 'B.' against the name b.html
            // regardless of case.
            Assert.Equal("sub/a.html", FileSystemObject.SearchFileContent(dir, "*.html", "模").Rows[0]["name"]);
            Assert.Equal(1, FileSystemObject.SearchTemplateFiles(dir, "B.").Rows.Count);
            // 1536 bytes is 1536 / 1024 = 1.5 KB, shown with two decimals.
            Assert.Equal("1.50 KB", FileSystemObject.ConvertSizeToShow(1536));
            // ReadFile throws for a missing file instead of returning empty text.
            Assert.Throws<FileNotFoundException>(() => FileSystemObject.ReadFile(Path.Combine(dir, "none.html")));

            FileSystemObject.Delete(dir, FsoMethod.Folder);
            Assert.False(FileSystemObject.IsExist(dir, FsoMethod.Folder));
        }

        [Fact]
        public void MissingAttributeReadsAsEmpty()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<loop range=\"5\" />");
            Assert.Equal("5", XmlManage.GetAttributesValue(doc.DocumentElement, "range"));
            // GetAttributesValue returns an empty string, not null, for an attribute the element
            // does not have.
            Assert.Equal(string.Empty, XmlManage.GetAttributesValue(doc.DocumentElement, "mode"));
        }
    }
}
