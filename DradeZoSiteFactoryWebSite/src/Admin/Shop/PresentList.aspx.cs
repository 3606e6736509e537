/*
 * Popup picker that lists presents so another window can select one. On load it registers a client
 * ReturnValue(strText, strValue) function. That function either writes the chosen name and id into
 * the opener's elements named by OpenerText and OpenerKey, or calls the opener function path given
 * in ReturnFunction, and then closes the popup. The list is paged through AspNetPager at 20 rows
 * and filtered by the keyword box. Each row's image and name are wired to call ReturnValue with
 * that row's name and id.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class PresentList : AdminPage
    {
        /// <summary>
        /// URL prefix for uploaded files, rebuilt on every request; row binding prepends it to
        /// picture paths.
        /// </summary>
        private string m_UploadPath;

        protected HtmlForm form1;
        protected TextBox TxtKeyWord;
        protected Button BtnSearch;
        protected DataList DlstPresent;
        protected Table TbEmpty;
        protected AspNetPager Pager;

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Registered once under the key "ReturnValue", so repeated loads do not add the script
            // twice.
            if (!ClientScript.IsStartupScriptRegistered("ReturnValue"))
            {
                string ReturnFunction = RequestString("ReturnFunction");

                var script = new System.Text.StringBuilder();
                script.Append("<script type='text/javascript'>");
                script.Append("function ReturnValue(strText ,strValue){");
                if (String.IsNullOrEmpty(ReturnFunction))
                {
                    // The element ids from the query string are JavaScript-encoded before being
                    // placed inside single-quoted script strings.
                    script.Append("window.opener.document.getElementById('" +
                                  HttpUtility.JavaScriptStringEncode(RequestString("OpenerKey")) +
                                  "').value=strValue;");
                    script.Append("window.opener.document.getElementById('" +
                                  HttpUtility.JavaScriptStringEncode(RequestString("OpenerText")) +
                                  "').value=strText;");
                }
                else
                {
                    // The ReturnFunction path is split on dots into bracket lookups, so "a.b"
                    // becomes window.opener['a']['b'](strText,strValue), with each part encoded.
                    script.Append("window.opener");
                    foreach (string part in ReturnFunction.Split('.'))
                        script.Append("['" + HttpUtility.JavaScriptStringEncode(part) + "']");
                    script.Append("(strText,strValue);");
                }

                script.Append("window.close();}");
                script.Append("</script>");
                ClientScript.RegisterStartupScript(GetType(), "ReturnValue", script.ToString());
            }

            // Must be set before any binding, because DlstPresent_ItemDataBound builds image URLs
            // from it.
            m_UploadPath = FullBasePath + SiteConfig.UploadFilesConfig.UploadDir + "/";

            if (!IsPostBack)
            {
                // Only the first request binds here; search and page changes rebind through their
                // own handlers.
                Pager.PageSize = 20;
                DlstPresentDataBind();
            }
        }

        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            DlstPresentDataBind();
        }

        /// <summary>
        /// 列表数据绑定
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        protected void DlstPresent_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            // Only data rows are handled; header, footer and separator rows are skipped.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                var Imgbtn = e.Item.FindControl("Imgbtn") as ImageButton;
                var LbtnProductName = e.Item.FindControl("LbtnProductName") as LinkButton;

                var info = e.Item.DataItem as PresentInfo;

                if (info.IsNull == false && Imgbtn != null)
                {
                    // A configured size of 0 leaves the image button's own size unchanged.
                    int thumbsWidth = SiteConfig.ThumbsConfig.ThumbsWidth;
                    int thumbsHeight = SiteConfig.ThumbsConfig.ThumbsHeight;

                    if (thumbsWidth != 0)
                        Imgbtn.Width = thumbsWidth;

                    if (thumbsHeight != 0)
                        Imgbtn.Height = thumbsHeight;

                    // The full picture takes precedence over the thumbnail; when neither is set,
                    // ImageUrl is not changed.
                    if (!String.IsNullOrEmpty(info.PresentPic))
                        Imgbtn.ImageUrl = m_UploadPath + info.PresentPic;
                    else if (!String.IsNullOrEmpty(info.PresentThumb))
                        Imgbtn.ImageUrl = m_UploadPath + info.PresentThumb;

                    Imgbtn.OnClientClick = GetReturnValue(info);

                    if (LbtnProductName != null)
                    {
                        LbtnProductName.Text = info.PresentName;
                        LbtnProductName.OnClientClick = GetReturnValue(info);
                    }
                }
            }
        }

        private string GetReturnValue(PresentInfo info)
        {
            // Builds the client call, for example ReturnValue('Pen','7') for a record named Pen
            // with id 7; the name is JavaScript-encoded so quotes cannot break the string.
            return "ReturnValue('" + HttpUtility.JavaScriptStringEncode(info.PresentName) + "','" + info.PresentId.ToString() + "')";
        }


        /// <summary>
        /// 绑定商品列表
        /// </summary>
        private void DlstPresentDataBind()
        {
            // The start offset is (CurrentPageIndex - 1) * PageSize, so page 3 with 20 rows starts
            // at 40.
            IList<PresentInfo> lists = Bll.Shop.Present.GetPresentList((Pager.CurrentPageIndex - 1)*Pager.PageSize,
                                                                                    Pager.PageSize, 1,
                                                                                    TxtKeyWord.Text.Trim());
            DlstPresent.DataSource = lists;

            Pager.RecordCount = Bll.Shop.Present.GetPresentTotal();
            DlstPresent.DataBind();

            // An empty result hides the list and shows the TbEmpty table instead.
            DlstPresent.Visible = !(DlstPresent.Items.Count == 0);
            TbEmpty.Visible = !DlstPresent.Visible;
        }

        /// <summary>
        /// 页码改变
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        protected void Pager_PageChanged(object sender, PageChangedEventArgs e)
        {
            // The new page index must be set before rebinding so that the offset calculation uses
            // it.
            Pager.CurrentPageIndex = e.NewPageIndex;
            DlstPresentDataBind();
        }
    }
}
