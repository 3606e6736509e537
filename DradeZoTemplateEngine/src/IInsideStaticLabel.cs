/*
 * Declares a contract of mostly parameterless accessors and string-taking helpers; every parameter
 * is a string, so implementers must parse any numeric argument themselves. Most members return
 * strings, and the three int-returning members are Convert2Int, HitsOfHot and TimeSpan.
 */
namespace DradeZo.TemplateEngine
{
    public interface IInsideStaticLabel
    {


        string ADdir();

        string Banner();

        string Convert2Char(string a1, string a2);

        /// <summary>
        /// One of only three members returning int rather than string, so its callers get a number
        /// directly.
        /// </summary>
        int Convert2Int(string a1);

        string Convert2JS(string a1);

        string ConverToWeek(string a1);

        string Copyright();

        /// <summary>
        /// The len argument is a string, so the implementation must parse it before cutting the
        /// text.
        /// </summary>
        string CutText(string oringstr, string len, string substr);

        string EncodeText(string a1, string a2);

        string FiltKey(string a1);

        string FiltText(string a1);

        string FormatDate(string a1, string a2);

        string GetInfoPath(string id);

        string GetNode(string id, string meth);


        string GetNodePath(string id);

        string GetSpecial(string id, string meth);

        string GetSpecialPath(string id);

        string InstallDir();

        string Int2Chinese(string a1);

        string Int2CMoney(string numstr);

        string ReadTxtFile(string filepath);

        /// <summary>
        /// Takes eight string arguments, including sizes, colours and a flag, and each needs
        /// parsing by the implementation.
        /// </summary>
        string Txt2Img(string stext, string font, string hwsize, string fcolor, string gcolor, string showshadow, string outfile, string rtime);

        string Logo();
        string ManageDir();

        string MetaDescription();

        int HitsOfHot();

        string CreateHtmlPath();

        string MetaKeywords();

        string RemoveHtml(string a1);

        string ReplaceText(string a1, string a2, string a3);
        string SiteName();

        string SitePath();

        string SiteTitle();


        string TimeNow();

        /// <summary>
        /// Its two string arguments yield an int result.
        /// </summary>
        int TimeSpan(string a1, string a2);
        string WebmasterEmail();

        string Webmaster();
        string UpLoadDir();
    }
}
