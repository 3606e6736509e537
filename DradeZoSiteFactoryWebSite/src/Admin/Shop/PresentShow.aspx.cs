/*
 * Picker grid of presents. Page_Load hides price columns by the PresentType query value. The
 * search button stores its field and keyword in hidden fields, which keep them across postbacks,
 * and restarts at page 0. Each row's name becomes a clickable span that hands the id and name to
 * the client-side ReturnValue function and previews the picture on hover.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    ///礼品列表
    /// </summary>
    public class PresentShow : AdminPage
    {
        private string m_UpdateDir;
        protected HtmlForm form1;
        protected DropDownList DropSearchField;
        protected TextBox TxtKeyword;
        protected Button Button1;
        protected DradeZo.Framework.Controls.ExtendedGridView Egv;
        protected HiddenField HdnSearch;
        protected HiddenField HdnKeyword;
        protected ObjectDataSource OdsPresentList;

        #region 页面加载事件
        /// <summary>
        /// 加载
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            m_UpdateDir = SiteConfig.UploadFilesConfig.UploadDir;
            // Type 1 hides column 3; any other type hides columns 4 and 5 instead.
            if (RequestInt32("PresentType") == 1)
            {
                Egv.Columns[3].Visible = false;
            }
            else
            {
                Egv.Columns[4].Visible = false; Egv.Columns[5].Visible = false;
            }
        }
        #endregion 页面加载事件

       

        /// <summary>
        /// An empty picture name falls back to Images/nopic.gif; otherwise the result is BasePath
        /// plus the upload directory plus the name, e.g. "a.jpg" under "UploadFiles" becomes
        /// BasePath + "UploadFiles/a.jpg".
        /// </summary>
        private string GetPresentPic(string presentPic)
        {
            if (string.IsNullOrEmpty(presentPic))
            {
                return BasePath + "Images/nopic.gif";
            }

            return BasePath + m_UpdateDir + "/" + presentPic;
        }

        /// <summary>
        /// 搜索按钮事件
        /// </summary>
        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            HdnSearch.Value = DropSearchField.SelectedValue;
            HdnKeyword.Value = TxtKeyword.Text;
            // Paging restarts so a new filter is not shown from a page that may no longer exist.
            Egv.PageIndex = 0;
        }

        /// <summary>
        /// GridView绑定数据,鼠标悬停事件，显示小图
        /// </summary>
        protected void Egv_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var info = (PresentInfo)e.Row.DataItem;
                var labelPresentName = e.Row.FindControl("LblPresentName") as Label;
                var labelPresentPrice = e.Row.FindControl("LblPresentPrice") as Label;
                // "&#13;" puts the retail price on a second tooltip line.
                labelPresentPrice.ToolTip = "市场参考价：" + info.PriceMarket.ToString("0.00") + "&#13;当前零售价：" + info.Price.ToString("0.00");
                labelPresentPrice.Text = info.Price.ToString("0.00");

                // The name passed to ReturnValue is JavaScript-encoded and then attribute-encoded
                // because it sits in a JS string inside an HTML attribute; the visible text is
                // HTML-encoded instead.
                labelPresentName.Text =
                    "<span style='cursor:pointer;' onclick='ReturnValue(\"" + info.PresentId.ToString() +
                    "\",\"" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(info.PresentName)) + "\")'" +
                    "  onmouseover=\"ShowADPreview('<img src=\\'" + GetPresentPic(
                        info.PresentPic) + "\\' width=\\'150\\'  border=\\'0\\' />')\" onmouseout=\"hideTooltip('dHTMLADPreview')\">" +
                    HttpUtility.HtmlEncode(info.PresentName) +
                    "</span>";
            }
        }

    }
}
