/*
 * Pop-up picker that lists promotional gifts in a paged DataList with keyword search and hands the
 * chosen gift back to the opening window. Page_Load registers a client-side ReturnValue function,
 * and each bound item's image and name call it with the gift's name and id. ReturnValue either
 * writes the id and name into the opener elements named by the OpenerKey and OpenerText query
 * values, or calls the opener function named by ReturnFunction. It then closes the pop-up. Query
 * values and gift names pass through JsString before they go into script.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.Framework.Checking;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components.SiteConfig;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 代码：PresentList
    /// 功能说明：客户促销列表
    /// </summary>
    public partial class PresentList : AdminPage
    {
        /// <summary>
        /// Base URL for gift images: the site base path, then the configured upload folder, then a
        /// slash.
        /// </summary>
        string m_UploadPath;//上传文件路径
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Checking the key first means the ReturnValue function is registered only once for
            // the page.
            if (!Page.ClientScript.IsStartupScriptRegistered("ReturnValue"))
            {
                string ReturnFunction = RequestString("ReturnFunction");
                string javastr = "<script type='text/javascript'>";
                javastr += "function ReturnValue(strText ,strValue){";
                // With no ReturnFunction, the picker fills two opener inputs by id; otherwise it
                // hands both values to the named opener function.
                if (string.IsNullOrEmpty(ReturnFunction))
                {
                    javastr += "window.opener.document.getElementById('" + JsString(RequestString("OpenerKey")) + "').value=strValue;";
                    javastr += "window.opener.document.getElementById('" + JsString(RequestString("OpenerText")) + "').value=strText;";
                }
                else
                {
                    javastr += "window.opener['" + JsString(ReturnFunction) + "'](strText,strValue);";
                }
                javastr += "window.close();}";
                javastr += "</script>";
                Page.ClientScript.RegisterStartupScript(GetType(), "ReturnValue", javastr);
            }
            // Set on every request, postbacks included, because item binding during search and
            // paging reads it.
            m_UploadPath = base.FullBasePath + DradeZo.Framework.Components.SiteConfig.SiteOption.UploadDir + "/";
            if (!Page.IsPostBack)
            {
                // Twenty gifts per page, set only on first load.
                Pager.PageSize = 20;
                DlstPresentDataBind();
            }
        }

        #region 控件的事件
        /// <summary>
        /// 搜索
        /// </summary>
        protected void BtnSearch_Click(object sender, System.EventArgs e)
        {
            DlstPresentDataBind();
        }

        /// <summary>
        /// DataList项数据绑定
        /// </summary>
        protected void DlstPresent_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                ImageButton ibtnPresent = e.Item.FindControl("Imgbtn") as ImageButton;
                LinkButton lbtnPresentName = e.Item.FindControl("LbtnProductName") as LinkButton;
                PresentInfo info = e.Item.DataItem as PresentInfo;
                // Items with an empty gift record or no image button are left unchanged.
                if (!info.IsNull && ibtnPresent != null)
                {
                    int w = DradeZo.Framework.Components.SiteConfig.ThumbsConfig.ThumbsWidth;
                    int h = DradeZo.Framework.Components.SiteConfig.ThumbsConfig.ThumbsHeight;
                    // A configured thumbnail width or height of 0 leaves that dimension unchanged.
                    if (w != 0)
                    {
                        ibtnPresent.Width = (Unit)(w);
                    }
                    if (h != 0)
                    {
                        ibtnPresent.Height = (Unit)(h);
                    }
                    // The full picture is preferred and the thumbnail is used only when no picture
                    // is set; with neither, the image URL stays as it was.
                    if (!String.IsNullOrEmpty(info.PresentPic))
                    {
                        ibtnPresent.ImageUrl = m_UploadPath + info.PresentPic;
                    }
                    else if(!String.IsNullOrEmpty(info.PresentThumb))
                    {
                        ibtnPresent.ImageUrl = m_UploadPath + info.PresentThumb;
                    }

                    // Clicking the image or the name returns the same gift.
                    ibtnPresent.OnClientClick = GetReturnValue(info);
                    if (lbtnPresentName != null)
                    {
                        lbtnPresentName.Text = info.PresentName;
                        lbtnPresentName.OnClientClick = GetReturnValue(info);
                    }
                }
            }
        }

        /// <summary>
        /// 获取returnValue脚本
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private string GetReturnValue(PresentInfo info)
        {
            // Builds a call such as ReturnValue('Mug','12'); the name is escaped, while the id is
            // an integer and needs no escaping.
            return "ReturnValue('" + JsString(info.PresentName) + "','" + info.PresentId.ToString() + "')";
        }

        /// <summary>
        /// 转换为脚本字符串内容
        /// </summary>
        private static string JsString(string value)
        {
            StringBuilder sb = new StringBuilder();
            // A null value is treated as empty, so the result is "".
            foreach (char c in value ?? string.Empty)
            {
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '_')
                {
                    sb.Append(c);
                }
                else
                {
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
                }
            }
            return sb.ToString();
        }
        #endregion

        #region 绑定
        /// <summary>
        /// 绑定
        /// </summary>
        private void DlstPresentDataBind()
        {
            // The start index is (page − 1) × page size, e.g. page 3 with 20 per page starts at
            // 40; the keyword is trimmed before the query.
            IList<PresentInfo> listPresent = DradeZo.SiteFactory.Bll.Shop.Present.GetPresentList((Pager.CurrentPageIndex - 1) * Pager.PageSize, Pager.PageSize, 1, TxtKeyWord.Text.Trim());
            DlstPresent.DataSource = listPresent;
            Pager.RecordCount = DradeZo.SiteFactory.Bll.Shop.Present.GetPresentTotal();
            DlstPresent.DataBind();
            // When nothing is returned, the list is hidden and the empty-notice table is shown
            // instead.
            DlstPresent.Visible = !(DlstPresent.Items.Count == 0);
            TbEmpty.Visible = !DlstPresent.Visible;
        }
        #endregion

        #region 翻页事件

        /// <summary>
        /// 页码更改
        /// </summary>
        protected void Pager_PageChanged(object sender, DradeZo.Framework.Controls.PageChangedEventArgs e)
        {
            // The new index must be set before rebinding, because DlstPresentDataBind computes the
            // start offset from it.
            Pager.CurrentPageIndex = e.NewPageIndex;
            DlstPresentDataBind();
        }

        #endregion
    }
}
