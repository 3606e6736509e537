/*
 * An admin page that lists keywords in pages of 40, filtered by the search text in TxtKeyWord, and
 * shows each one as a clickable span that calls the client-side add function. Page_Load binds on
 * every request, including postbacks, and Pager_PageChanged sets the new index and binds again.
 * While the repeater binds, RepKeyWords_ItemDataBound adds each keyword to allKeyword.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.Framework.Common;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Accessories
{
    public class KeyWordList : AdminPage
    {
        protected string keywordInput;
        /// <summary>
        /// 后台所有关键字集合
        /// </summary>
        protected string allKeyword;
        protected string keyword;
        protected int i = 0;
        protected HtmlForm form1;
        protected TextBox TxtKeyWord;
        protected Button BtnSearch;
        protected Repeater RepKeyWords;
        protected AspNetPager Pager;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack) 
            {
                // The page size is set only on the first request.
                Pager.PageSize = 40;
            }
            BindData();
        }

        //绑定关键词
        private void BindData()
        {
            // Cleared before each bind, so allKeyword holds only the keywords of the page being
            // bound.
            allKeyword = "";
            // The start offset treats the pager index as 1-based: page 3 with 40 per page starts
            // at row 80. The search text is passed through FilterBadChar first.
            RepKeyWords.DataSource = Keywords.GetList((Pager.CurrentPageIndex - 1) * Pager.PageSize, Pager.PageSize, 2, DataSecurity.FilterBadChar(TxtKeyWord.Text), 2);
            Pager.RecordCount = Keywords.GetTotalOfKeyword(0, "0", 2);
            RepKeyWords.DataBind();
        }

        protected void Pager_PageChanged(object src, PageChangedEventArgs e)
        {
            Pager.CurrentPageIndex = e.NewPageIndex;
            BindData();
        }

        protected void RepKeyWords_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Only data rows carry a KeywordInfo; header, footer and separator items are skipped.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                KeywordInfo keword = (KeywordInfo)e.Item.DataItem;
                // Keywords are joined with a leading space, giving a string like " a b".
                allKeyword = allKeyword + " " + DataSecurity.HtmlEncode(DataSecurity.ConvertToJavaScript(keword.KeywordText));
                ExtendedLiteral LitKeyword = e.Item.FindControl("LitKeyword") as ExtendedLiteral;
                string opstr = "<span onclick=\"add('{0}')\" title='{1}' style=\"cursor: hand;\">{2}</span>";
                LitKeyword.HtmlEncode = false;
                // Labels of 6 or more characters are cut to their first 6 plus "...", so
                // "abcdefgh" shows as "abcdef...". The title always holds the full encoded text.
                LitKeyword.Text = string.Format(opstr, DataSecurity.HtmlEncode(DataSecurity.ConvertToJavaScript(keword.KeywordText)), DataSecurity.HtmlEncode(keword.KeywordText), keword.KeywordText.Length < 6 ? DataSecurity.HtmlEncode(keword.KeywordText) : DataSecurity.HtmlEncode(keword.KeywordText.Substring(0, 6)) + "...");
            }
        }
    }
}
