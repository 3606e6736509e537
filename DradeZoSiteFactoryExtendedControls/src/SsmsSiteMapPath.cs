/*
 * Rewrites site map path items whose text starts with "[$Name]", swapping each [$...] token for
 * breadcrumb links built from the query string value of that name. The value is split on ">>" into
 * grade, class and student levels. Each level links to its own management page, carrying SchoolId,
 * GradeId and ClassId from the query string. Literals switch to pass-through mode and hyperlinks
 * lose their own URL and tooltip, so the generated anchors stand alone.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Controls;

namespace DradeZo.SiteFactory.ExtendedControls
{
    [Themeable(true), ToolboxData("<{0}:SmssSiteMapPath ID=\"Ssp\" runat=\"server\" />")]
    public class SsmsSiteMapPath : ExtendedSiteMapPath
    {
        protected override void OnItemCreated(SiteMapNodeItemEventArgs e)
        {
            base.OnItemCreated(e);

            if (e.Item.Controls[0] is Literal)
            {
                Literal lit = e.Item.Controls[0] as Literal;

                if (lit.Text.StartsWith("[$Name]", StringComparison.Ordinal))
                {
                    lit.Mode = LiteralMode.PassThrough;

                    // The pattern matches "[$", then one or more characters other than "]", then
                    // "]", so in "[$Name] list" only "[$Name]" is replaced.
                    lit.Text = Regex.Replace(
                      lit.Text,
                      @"\[\$[^\]]+\]",
                      new MatchEvaluator(UrlSsmsVarMatch));
                }
            }
            else if (e.Item.Controls[0] is HyperLink)
            {
                HyperLink lit = e.Item.Controls[0] as HyperLink;

                if (lit.Text.StartsWith("[$Name]", StringComparison.Ordinal))
                {
                    // With no NavigateUrl the hyperlink renders no href of its own around the
                    // generated links.
                    lit.NavigateUrl = null;
                    lit.ToolTip = null;

                    lit.Text = Regex.Replace(
                      lit.Text,
                      @"\[\$[^\]]+\]",
                      new MatchEvaluator(UrlSsmsVarMatch));
                }
            }
        }

        private string UrlSsmsVarMatch(Match match)
        {


            string varCode = match.ToString();
            varCode = varCode.Replace("[$", "");
            varCode = varCode.Replace("]", "");

            // A missing query parameter makes the token vanish entirely, with no trailing
            // separator.
            string Name = HttpContext.Current.Request.QueryString[varCode];
            if (Name == null)
            {
                return "";
            }

            int pos = 0;
            // The number of ">>" pairs sets the depth: "G1" gives 0, "G1>>C2" gives 1 and
            // "G1>>C2>>S3" gives 2. Any other count leaves rValue empty, so only the separator is
            // returned.
            var ms = Regex.Matches(Name, ">>");
            pos = ms.Count;

            var rValue = "";
            int SchoolId = DataConverter.CLng(HttpContext.Current.Request.QueryString["SchoolId"], -1);
            int GradeId = DataConverter.CLng(HttpContext.Current.Request.QueryString["GradeId"], -1);
            int ClassId = DataConverter.CLng(HttpContext.Current.Request.QueryString["ClassId"], -1);
            switch (pos) //0年级>>1班级>>2学员
            {
                case 0:
                    rValue = "&nbsp<a href='GradeManager.aspx?SchoolId=" + SchoolId + "&Name=" + EscapeNameParameter(Name) + "'>" + HttpUtility.HtmlEncode(Name) + "</a>";
                    break;
                case 1:
                    int pos1, pos2;
                    pos1 = Name.IndexOf(">");
                    var gradeName = Name.Substring(0, pos1);
                    // For "G1>>C2", gradeName is "G1" and className is "C2" after the last '>'.
                    var className = Name.Remove(0, Name.LastIndexOf(">") + 1);

                    rValue = rValue + "<a href='GradeManager.aspx?SchoolId=" + SchoolId + "&Name=" + EscapeNameParameter(gradeName) + "'>" + HttpUtility.HtmlEncode(gradeName) + "</a>";
                    rValue = rValue + "&nbsp>>&nbsp";
                    // The class link passes the full "G1>>C2" as Name, while the grade link above
                    // passes only "G1".
                    rValue = rValue + "<a href='StudentClassManager.aspx?SchoolId=" + SchoolId + "&GradeId=" + GradeId + "&Name=" + EscapeNameParameter(Name) + "'>" + HttpUtility.HtmlEncode(className) + "</a>";

                    break;
                case 2:

                    pos1 = Name.IndexOf(">");
                    // For "G1>>C2>>S3", pos1 is 2 and the text after the first ">>" is "C2>>S3",
                    // so pos2 is 2. That gives grade "G1", classRoom "C2" and studentName "S3".
                    pos2 = Name.Remove(0, Name.IndexOf(">") + 2).IndexOf(">");
                    var grade = Name.Substring(0, pos1);
                    var classRoom = Name.Remove(0, pos1 + 2).Substring(0, pos2);
                    var studentName = Name.Remove(0, Name.LastIndexOf(">") + 1);

                    rValue = rValue + "<a href='GradeManager.aspx?SchoolId=" + SchoolId + "&Name=" + EscapeNameParameter(grade) + "'>" + HttpUtility.HtmlEncode(grade) + "</a>";
                    rValue = rValue + "&nbsp>>&nbsp";
                    rValue = rValue + "<a href='StudentClassManager.aspx?SchoolId=" + SchoolId + "&GradeId=" + GradeId;
                    // Rebuilds "G1>>C2" so the class link carries the same Name form as in the
                    // one-level case.
                    rValue = rValue + "&Name=" + EscapeNameParameter(grade + ">>" + classRoom) + "'>" + HttpUtility.HtmlEncode(classRoom) + "</a>";
                    rValue = rValue + "&nbsp>>&nbsp";
                    rValue = rValue + "<a href='StudentManager.aspx?SchoolId=" + SchoolId + "&GradeId=" + GradeId + "&ClassId=" + ClassId;
                    rValue = rValue + "&Name=" + EscapeNameParameter(Name) + "'>" + HttpUtility.HtmlEncode(studentName) + "</a>";

                    break;
            }

            // Every non-empty result ends with a separator, so the next site map node follows
            // after ">>".
            return rValue + "&nbsp>>&nbsp";
        }

        /// <summary>
        /// EscapeUriString percent-encodes characters not allowed in a URI, so "G1&gt;&gt;C2"
        /// becomes "G1%3E%3EC2". It leaves apostrophes alone, so they are replaced with %27 because
        /// the href is single-quoted. HtmlAttributeEncode then encodes the result for the
        /// attribute.
        /// </summary>
        private static string EscapeNameParameter(string value)
        {
            return HttpUtility.HtmlAttributeEncode(System.Uri.EscapeUriString(value).Replace("'", "%27"));
        }
    }
}
