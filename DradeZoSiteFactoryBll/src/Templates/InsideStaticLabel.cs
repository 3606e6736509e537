/*
 * Implements the built-in template labels. Site values come from the SiteInfo and SiteOption
 * objects captured when the instance is built. String-in, string-out helpers format numbers, dates
 * and money, encode text, read site files, draw text into PNG images and look up content, node and
 * special records. Most helpers hand their arguments to shared utilities such as DataConverter,
 * StringHelper and DataSecurity, so bad input is handled the way those utilities handle it.
 * Int2Chinese and Int2CMoney share ChineseNumber, each with its own digit and unit strings.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.TemplateEngine;

namespace DradeZo.SiteFactory.Bll.Templates
{
    public class InsideStaticLabel : IInsideStaticLabel
    {
        #region 静态调用字段
        private const string m_InsideStaticLabelCacheKey = "pe_InsideStaticLabelObject";
        private SiteInfo m_SiteInfo;
        private SiteOption m_SiteOption;
        private string m_InstallDir;
        #endregion

        /// <summary>
        /// 内置静态标签，取网站信息、网站选项和网站的安装目录（虚拟路径）
        /// </summary>
        public InsideStaticLabel()
        {
            m_SiteInfo = SiteConfig.SiteInfo;
            m_SiteOption = SiteConfig.SiteOption;
            // A null VirtualPath falls back to the site root, and AppendTrailingSlash turns
            // "/site" into "/site/", so Txt2Img can join it directly with a path stripped of its
            // leading slash.
            m_InstallDir = VirtualPathUtility.AppendTrailingSlash(m_SiteInfo.VirtualPath ?? "/");
        }
        #region 实现接口方法
        public string SiteName()
        {
            return m_SiteInfo.SiteName;
        }

        public string SiteTitle()
        {
            return m_SiteInfo.SiteTitle;
        }

        public string InstallDir()
        {
            return m_InstallDir;
        }

        public string SitePath()
        {
            return m_SiteInfo.SiteUrl;
        }

        public string Logo()
        {
            return m_SiteInfo.LogoUrl;
        }

        public string Banner()
        {
            return m_SiteInfo.BannerUrl;
        }

        public string WebmasterEmail()
        {
            return m_SiteInfo.WebmasterEmail;
        }

        public string Webmaster()
        {
            return m_SiteInfo.Webmaster;
        }

        public string UpLoadDir()
        {
            return m_SiteOption.UploadDir;
        }

        public string Copyright()
        {
            return m_SiteInfo.Copyright;
        }

        public string ManageDir()
        {
            return m_SiteOption.ManageDir;
        }

        public string ADdir()
        {
            return m_SiteOption.AdvertisementDir;
        }

        public string MetaKeywords()
        {
            return m_SiteInfo.MetaKeywords;
        }

        public string MetaDescription()
        {
            return m_SiteInfo.MetaDescription;
        }

        public int HitsOfHot()
        {
            return m_SiteOption.HitsOfHot;
        }

        public string CreateHtmlPath()
        {
            return m_SiteOption.CreateHtmlPath;
        }

        #region cms修改
        /// <summary>
        /// 字符类型转换为int类型
        /// </summary>
        public int Convert2Int(string a1)
        {
            // Parsing is delegated to DataConverter.CLng, so bad input follows that helper's rules
            // rather than throwing here.
            return DataConverter.CLng(a1);
        }

        /// <summary>
        /// 截取字符串长度
        /// </summary>
        public string CutText(string oringstr, string len, string substr)
        {
            return StringHelper.CutString(oringstr, len, substr);
        }

        /// <summary>
        /// 替换字符串
        /// </summary>
        public string ReplaceText(string a1, string a2, string a3)
        {
            // The helper gets a3 as its second argument and a2 as its third, not in the label's
            // order, so swapping them changes the result.
            return StringHelper.ReplaceIgnoreCase(a1, a3, a2);
        }
        #endregion

        /// <summary>
        /// 敏感字过滤
        /// </summary>
        public string FiltText(string a1)
        {
            return WordReplace.ReplaceText(a1);
        }
        /// <summary>
        /// 敏感字替换函数，用于搜索关键词
        /// </summary>
        public string FiltKey(string a1)
        {
            return a1;
        }

        /// <summary>
        /// 按格式 a2 把数字或日期 a1 转为字符串；a1 既不是数字也不是日期时原样返回
        /// </summary>
        public string Convert2Char(string a1, string a2)
        {
            decimal number;
            // Numbers are tried before dates, so "12" is always formatted as a number; both parses
            // use the current culture. Example: a1 "3.5" with a2 "0.00" gives "3.50".
            if (decimal.TryParse(a1, out number))
            {
                return number.ToString(a2);
            }
            DateTime date;
            if (DateTime.TryParse(a1, out date))
            {
                return date.ToString(a2);
            }
            return a1;
        }

        /// <summary>
        /// 转为输出这段文本的 JavaScript 语句（document.write）
        /// </summary>
        public string Convert2JS(string a1)
        {
            // The converted text is wrapped in a document.write call, so the result is a complete
            // statement meant for a script block.
            return "document.write('" + DataSecurity.ConvertToJavaScript(a1) + "');";
        }

        /// <summary>
        /// 日期是星期几，如“星期一”
        /// </summary>
        public string ConverToWeek(string a1)
        {
            // DayOfWeek counts Sunday as 0, matching 日 at index 0 of the string, so a Monday (1)
            // picks 一 and gives 星期一.
            return "星期" + "日一二三四五六"[(int)DataConverter.CDate(a1).DayOfWeek];
        }

        /// <summary>
        /// 按 a2（html、url、xml、js）编码文本，默认 html
        /// </summary>
        public string EncodeText(string a1, string a2)
        {
            // Matching ignores case through ToLowerInvariant, so "URL" works; null, "html" and any
            // unknown name all fall to HTML encoding.
            switch ((a2 ?? string.Empty).ToLowerInvariant())
            {
                case "url":
                    return DataSecurity.UrlEncode(a1);
                case "xml":
                    return DataSecurity.XmlEncode(a1);
                case "js":
                    return DataSecurity.ConvertToJavaScript(a1);
                default:
                    return DataSecurity.HtmlEncode(a1);
            }
        }

        /// <summary>
        /// 按格式 a2 输出日期 a1
        /// </summary>
        public string FormatDate(string a1, string a2)
        {
            return DataConverter.CDate(a1).ToString(a2);
        }

        /// <summary>
        /// 整数的中文读法，如 105 为“一百零五”
        /// </summary>
        public string Int2Chinese(string a1)
        {
            long number;
            if (!long.TryParse(a1, out number))
            {
                return a1;
            }
            // Digits are built from the absolute value and the minus sign is added afterwards;
            // Math.Abs throws OverflowException for long.MinValue.
            string text = ChineseNumber(Math.Abs(number), "零一二三四五六七八九", "十百千");
            // Drops only a leading 一 before 十, so 15 reads 十五 rather than 一十五, while 115 keeps
            // 一百一十五.
            if (text.StartsWith("一十"))
            {
                text = text.Substring(1);
            }
            return (number < 0 ? "负" : string.Empty) + text;
        }

        /// <summary>
        /// 金额的中文大写，如 105.5 为“壹佰零伍元伍角”
        /// </summary>
        public string Int2CMoney(string numstr)
        {
            decimal money;
            if (!decimal.TryParse(numstr, out money))
            {
                return numstr;
            }
            const string digits = "零壹贰叁肆伍陆柒捌玖";
            // Whole yuan come from truncating the absolute value, and cents from rounding the
            // remaining fraction times 100: 105.5 gives 105 yuan and 50 cents.
            long yuan = (long)Math.Truncate(Math.Abs(money));
            int cents = (int)Math.Round((Math.Abs(money) - yuan) * 100);
            var builder = new StringBuilder(money < 0 ? "负" : string.Empty);
            // The yuan part is written when there are whole yuan or no cents at all, so 0 gives
            // 零元整 while 0.5 gives only 伍角.
            if (yuan > 0 || cents == 0)
            {
                builder.Append(ChineseNumber(yuan, digits, "拾佰仟")).Append("元");
            }
            if (cents == 0)
            {
                return builder.Append("整").ToString();
            }
            // Tens of cents become 角; with no 角 but some yuan, a 零 marks the gap, so 105.05 gives
            // 壹佰零伍元零伍分.
            if (cents >= 10)
            {
                builder.Append(digits[cents / 10]).Append("角");
            }
            else if (yuan > 0)
            {
                builder.Append(digits[0]);
            }
            if (cents % 10 > 0)
            {
                builder.Append(digits[cents % 10]).Append("分");
            }
            return builder.ToString();
        }

        /// <summary>
        /// 数字的中文写法：digits 为零到九，units 为十、百、千位的单位，万位和亿位用万、亿
        /// </summary>
        private static string ChineseNumber(long number, string digits, string units)
        {
            if (number == 0)
            {
                return digits[0].ToString();
            }
            string text = number.ToString();
            var builder = new StringBuilder();
            bool zero = false;
            bool groupHasDigit = false;
            // Walks the decimal digits left to right. Position is the power of ten, position % 4
            // picks the unit within a four-digit group, and each group boundary (positions 4, 8,
            // 12) closes with 万, 亿 or 万亿.
            for (int i = 0; i < text.Length; i++)
            {
                int digit = text[i] - '0';
                int position = text.Length - 1 - i;
                if (digit == 0)
                {
                    // A zero only marks that a 零 may be due, and only once something has been
                    // written. That 零 is emitted before the next nonzero digit, so a run of zeros
                    // gives one 零 and trailing zeros give none.
                    zero = builder.Length > 0;
                }
                else
                {
                    if (zero)
                    {
                        builder.Append(digits[0]);
                        zero = false;
                    }
                    builder.Append(digits[digit]);
                    if (position % 4 > 0)
                    {
                        builder.Append(units[position % 4 - 1]);
                    }
                    groupHasDigit = true;
                }
                // The group word is added only if the group had a nonzero digit, so 100000000
                // gives 一亿 without a stray 万, and 10005 gives 一万零五.
                if (position % 4 == 0 && position > 0 && groupHasDigit)
                {
                    builder.Append(new[] { "万", "亿", "万亿" }[position / 4 - 1]);
                    groupHasDigit = false;
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// 网站中文本文件的内容；filepath 为相对网站根的路径，文件不存在时为空
        /// </summary>
        public string ReadTxtFile(string filepath)
        {
            // Leading slashes and tildes are stripped before "~/" is added, so "/a.txt", "~/a.txt"
            // and "a.txt" all map to the same file under the site root.
            string file = Utility.ServerMapPath("~/" + (filepath ?? string.Empty).TrimStart('/', '~'));
            return File.Exists(file) ? FileSystemObject.ReadFile(file) : string.Empty;
        }

        /// <summary>
        /// 把文字画成图片，返回图片的地址
        /// </summary>
        /// <param name="stext">文字</param>
        /// <param name="font">字体</param>
        /// <param name="hwsize">字号（像素）</param>
        /// <param name="fcolor">文字颜色，如 #000000</param>
        /// <param name="gcolor">背景颜色</param>
        /// <param name="showshadow">是否画阴影（true）</param>
        /// <param name="outfile">图片相对网站根的路径，如 /UploadFiles/title.png</param>
        /// <param name="rtime">图片的有效时间（分钟）：图片比这更旧时重画，0 为每次重画</param>
        public string Txt2Img(string stext, string font, string hwsize, string fcolor, string gcolor, string showshadow, string outfile, string rtime)
        {
            string file = Utility.ServerMapPath("~/" + outfile.TrimStart('/', '~'));
            // An existing image is reused while its last write time plus rtime minutes is still in
            // the future. With "30", a file written ten minutes ago is returned as is; with "0",
            // any file written in the past is redrawn.
            if (File.Exists(file) && File.GetLastWriteTime(file).AddMinutes(DataConverter.CLng(rtime)) > DateTime.Now)
            {
                return m_InstallDir + outfile.TrimStart('/', '~');
            }
            // An empty font name falls back to the generic sans-serif family. The size is in
            // pixels because of GraphicsUnit.Pixel, with 12 handed to DataConverter.CLng alongside
            // hwsize.
            using (var textFont = new Font(string.IsNullOrEmpty(font) ? FontFamily.GenericSansSerif.Name : font, DataConverter.CLng(hwsize, 12), GraphicsUnit.Pixel))
            {
                Size size;
                // A throwaway 1×1 bitmap supplies a Graphics object only for measuring;
                // Size.Ceiling rounds the measured size up to whole pixels.
                using (var measure = new Bitmap(1, 1))
                using (Graphics graphics = Graphics.FromImage(measure))
                {
                    size = Size.Ceiling(graphics.MeasureString(stext, textFont));
                }
                // Two extra pixels each way leave room for the shadow drawn at offset (2, 2);
                // Math.Max keeps both sides at least 1 pixel.
                using (var image = new Bitmap(Math.Max(size.Width + 2, 1), Math.Max(size.Height + 2, 1)))
                using (Graphics graphics = Graphics.FromImage(image))
                {
                    graphics.Clear(ColorTranslator.FromHtml(string.IsNullOrEmpty(gcolor) ? "#FFFFFF" : gcolor));
                    if (DataConverter.CBoolean(showshadow))
                    {
                        using (var shadow = new SolidBrush(Color.Gray))
                        {
                            // The shadow is drawn first so the text drawn next at (0, 0) lies on
                            // top of it.
                            graphics.DrawString(stext, textFont, shadow, 2, 2);
                        }
                    }
                    using (var brush = new SolidBrush(ColorTranslator.FromHtml(string.IsNullOrEmpty(fcolor) ? "#000000" : fcolor)))
                    {
                        graphics.DrawString(stext, textFont, brush, 0, 0);
                    }
                    // Creates any missing folders on the output path and leaves existing ones
                    // alone.
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    image.Save(file, ImageFormat.Png);
                }
            }
            // The address is InstallDir joined with outfile minus its leading slash or tilde, so
            // with InstallDir "/" the outfile "/UploadFiles/title.png" comes back unchanged.
            return m_InstallDir + outfile.TrimStart('/', '~');
        }

        /// <summary>
        /// 去掉 HTML 标记
        /// </summary>
        public string RemoveHtml(string a1)
        {
            // Removes every run from < to the next >; a < with no later > is left in place, and
            // null input gives an empty string.
            return Regex.Replace(a1 ?? string.Empty, "<[^>]*>", string.Empty);
        }

        /// <summary>
        /// 内容页的地址；id 为内容的 GeneralID
        /// </summary>
        public string GetInfoPath(string id)
        {
            CommonModelInfo info = ContentManage.GetCommonModelInfoById(DataConverter.CLng(id));
            // The content record supplies the input time, id, pinyin title and node id; the node
            // is then fetched from the node cache so PagePath can build the address.
            return PagePath.GetInfoPath(info.InputTime, info.GeneralId, info.PinyinTitle, Nodes.GetCacheNodeById(info.NodeId), false, string.Empty, false);
        }

        /// <summary>
        /// 栏目的一项信息；meth 为 NodeInfo 的属性名，如 NodeName
        /// </summary>
        public string GetNode(string id, string meth)
        {
            return PropertyText(Nodes.GetCacheNodeById(DataConverter.CLng(id)), meth);
        }

        /// <summary>
        /// 栏目页的地址
        /// </summary>
        public string GetNodePath(string id)
        {
            return PagePath.GetNodePath(Nodes.GetCacheNodeById(DataConverter.CLng(id)), false, false, string.Empty, false);
        }

        /// <summary>
        /// 专题的一项信息；meth 为 SpecialInfo 的属性名，如 SpecialName
        /// </summary>
        public string GetSpecial(string id, string meth)
        {
            return PropertyText(Special.GetSpecialInfoById(DataConverter.CLng(id)), meth);
        }

        /// <summary>
        /// 专题页的地址
        /// </summary>
        public string GetSpecialPath(string id)
        {
            return PagePath.GetSpecialPath(id);
        }

        /// <summary>
        /// 对象的属性 name（不分大小写）的值，没有这个属性时为空
        /// </summary>
        private static string PropertyText(object info, string name)
        {
            // Matches a public instance property ignoring case, so "nodename" finds NodeName. A
            // null name matches nothing and gives an empty string, and so does a null property
            // value, through Convert.ToString.
            PropertyInfo property = info.GetType().GetProperty(name ?? string.Empty, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            return property == null ? string.Empty : Convert.ToString(property.GetValue(info, null));
        }

        /// <summary>
        /// 当前时间
        /// </summary>
        public string TimeNow()
        {
            return DateTime.Now.ToString();
        }

        /// <summary>
        /// 从日期 a1 到日期 a2 的天数
        /// </summary>
        public int TimeSpan(string a1, string a2)
        {
            // Subtracts a1 from a2 and keeps whole days only, truncating toward zero: 45 hours
            // apart gives 1, and a2 before a1 gives a negative count.
            return (DataConverter.CDate(a2) - DataConverter.CDate(a1)).Days;
        }
        #endregion
    }
}
