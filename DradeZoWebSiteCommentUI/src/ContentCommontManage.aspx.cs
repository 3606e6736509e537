/*
 * Lists the comments under one item, one page at a time, and handles moderation actions passed in
 * the query string. On first load InitComment runs any Action (delete, audit, elite or adding a
 * debate entry) and then binds the list. Each repeater row gets a floor number,
 * support/oppose/neutral counts, the comment with any public admin reply, and per-comment links.
 * The filter buttons and the pager change HdnListType or Pager.CurrentPageIndex and rebind.
 * floorNumber is shared between CommentBindData and the ItemDataBound handler, so it must be reset
 * before each DataBind.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Caching;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using DradeZo.Web.UI;
using DradeZo.Controls;
using DradeZo.Model.Contents;
using DradeZo.Contents;
using DradeZo.Common;
using DradeZo.Components;

namespace DradeZo.WebSite.CommentUI
{
    /// <summary>
    /// 信息评论管理
    /// </summary>
    public partial class ContentCommontManage : AdminPage
    {
        /// <summary>
        /// Running floor counter; CommentBindData seeds it with the page offset, and each bound row
        /// adds one.
        /// </summary>
        public int floorNumber = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            InitComment();
        }

        /// <summary>
        /// 初始化评论信息
        /// </summary>
        protected void InitComment()
        {
            if (!IsPostBack)
            {
                // GeneralId is required; without it an error is written and no action or binding
                // happens.
                int generalID = RequestInt32("GeneralId");
                if (generalID == 0)
                {
                    AdminPage.WriteErrMsg("<li>没有找到隶属信息评论，请返回！</li>");
                    return;
                }
                string title = RequestString("Title");
                LblTitle.Text = HttpUtility.HtmlEncode(title);
                // Success messages send the user to ContentView.aspx with the item id and the
                // URL-encoded title.
                string linkUrl = "ContentView.aspx?GeneralID=" + generalID + "&title=" + Server.UrlEncode(title);
                int commentID = RequestInt32("CommentID");
                // Each moderation case shows a success message only when its call returns true. A
                // false result, an unknown Action or no Action falls through to binding the list.
                switch (RequestString("Action"))
                {
                    case "Delete":
                        if (Comment.Delete(commentID))
                        {
                            AdminPage.WriteSuccessMsg("<li>删除指定信息评论成功！</li>", linkUrl);
                        }
                        break;
                    case "Audited":
                        if (Comment.SetStatus(commentID, true))
                        {
                            AdminPage.WriteSuccessMsg("<li>指定信息评论审核成功！</li>", linkUrl);
                        }
                        break;
                    case "UnAudited":
                        if (Comment.SetStatus(commentID, false))
                        {
                            AdminPage.WriteSuccessMsg("<li>已取消指定评论审核！</li>", linkUrl);
                        }
                        break;
                    case "Premier":
                        if (Comment.Elite(commentID, true))
                        {
                            AdminPage.WriteSuccessMsg("<li>设定指定评论精华成功！</li>", linkUrl);
                        }
                        break;
                    case "UnPremier":
                        if (Comment.Elite(commentID, false))
                        {
                            AdminPage.WriteSuccessMsg("<li>已取消指定评论精华！</li>", linkUrl);
                        }
                        break;
                    // Records an anonymous debate entry for the comment from the posted
                    // ItemContent and RadlPosition fields, together with the client address. The
                    // success message does not depend on Add's result.
                    case "AddPKZone":
                        DradeZo.Model.Contents.CommentPKZoneInfo cpzi = new DradeZo.Model.Contents.CommentPKZoneInfo();
                        cpzi.CommentId = commentID;
                        cpzi.Content = Request["ItemContent"];
                        cpzi.Position = DataConverter.CLng(Request["RadlPosition"]);
                        cpzi.IP = PEContext.Current.UserHostAddress;
                        cpzi.UpdateTime = System.DateTime.Now;
                        cpzi.UserName = "匿名发表";
                        CommentPKZone.Add(cpzi);
                        AdminPage.WriteSuccessMsg("<li>感谢您的参与，添加辩论成功！</li>", linkUrl);
                        break;
                    default:
                        break;
                }

                CommentBindData();
            }
        }

        protected void RptCommentContent_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Only data rows are handled; header, footer and separator items carry no CommentInfo.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                Label LblNum = e.Item.FindControl("LblNum") as Label;

                Label LblUserFace = e.Item.FindControl("LblUserFace") as Label;
                CommentInfo c = (CommentInfo)e.Item.DataItem;
                Label LblSustain = e.Item.FindControl("LblSustain") as Label;
                Label LblOppose = e.Item.FindControl("LblOppose") as Label;
                Label LblNeutralismNetizen = e.Item.FindControl("LblNeutralismNetizen") as Label;

                Label LblPKZone = e.Item.FindControl("LblPKZone") as Label;
                Label LblPKAgree = e.Item.FindControl("LblPKAgree") as Label;
                Label LblPKOppose = e.Item.FindControl("LblPKOppose") as Label;
                Label LblExcerpt = e.Item.FindControl("LblExcerpt") as Label; ;
                Label LblRestore = e.Item.FindControl("LblRestore") as Label;
                Label LblDelete = e.Item.FindControl("LblDelete") as Label;


                // Query fragment shared by every per-comment link. The title is re-encoded because
                // RequestString returns it decoded.
                string url = "CommentID=" + c.CommentId.ToString() + "&GeneralId=" + RequestInt32("GeneralId") + "&Title=" + Server.UrlEncode(RequestString("Title"));

                // Gives continuous numbering across pages. For example, with a page size of 10 on
                // page 3 the counter starts at 20, so the first row reads floor 21.
                floorNumber++;

                // The positions 1, -1 and 0 give the support, oppose and neutral counts, matching
                // the Position values stored by AddPKZone.
                LblSustain.Text = CommentPKZone.GetPKCount(c.CommentId, 1).ToString();
                LblOppose.Text = CommentPKZone.GetPKCount(c.CommentId, -1).ToString();
                LblNeutralismNetizen.Text = CommentPKZone.GetPKCount(c.CommentId, 0).ToString();


                //楼层
                LblNum.Text = "第<span style='color:Red'>" + floorNumber.ToString() + "</span>楼";

                //用户头像
                if (!String.IsNullOrEmpty(c.UserFace))
                {
                    LblUserFace.Text = "<img alt='' src='" + HttpUtility.HtmlAttributeEncode(c.UserFace) + "' width='" + HttpUtility.HtmlAttributeEncode(c.FaceWidth.ToString()) + "' height='" + HttpUtility.HtmlAttributeEncode(c.FaceHeight.ToString()) + "' />";
                }
                else
                {
                    LblUserFace.Text = "<img alt='' src='../Images/Comment/01.gif' width='80' height='90' />";
                }
                //评论内容
                Label LblContent = e.Item.FindControl("LblContent") as Label;
                LblContent.Text = StringHelper.RemoveXss(c.Content);
                //管理员回复
                StringBuilder strBuilderReply = new StringBuilder();
                // The reply block is always built, but it is appended to the content only when the
                // reply is non-empty and not private.
                strBuilderReply.Append("<table class='Reply' cellspacing='0' cellpadding='6' width='95%' border='0'>");
                strBuilderReply.Append("<tr>");
                strBuilderReply.Append("  <td class='ReplyAdminTd' >");
                strBuilderReply.Append("    <span class='ReplyAdmin'>管理员回复</span>：<br/>");
                strBuilderReply.Append(c.Reply);
                strBuilderReply.Append("<br/>");
                strBuilderReply.Append("<p align='right'>" + c.ReplyDateTime.ToString() + "</span>");
                strBuilderReply.Append("</td>");
                strBuilderReply.Append("</tr>");
                strBuilderReply.Append("</table>");
                if (!c.ReplyIsPrivate && (!String.IsNullOrEmpty(c.Reply)))
                {
                    LblContent.Text = LblContent.Text + strBuilderReply.ToString();
                }
                //PK区
                LblPKZone.Text = " <a href='CommentPKZoneManage.aspx?" + url.ToString() + "'> PK Zone</a>";
                //支持
                LblPKAgree.Text = " <a href='CommentPKZoneManage.aspx?" + url.ToString() + "' onkeydown=\"return Agree(event);\" onmouseover=\"PopupArea(event, 'Agree" + c.CommentId.ToString() + "')\"> 支持</a>";
                //反对
                LblPKOppose.Text = " <a href='CommentPKZoneManage.aspx?" + url.ToString() + "' onkeydown=\"return Oppose(event);\" onmouseover=\"PopupArea(event, 'Oppose" + c.CommentId.ToString() + "')\"> 反对</a>";
                //信息引用
                LblExcerpt.Text = " <a href='CommentExcerpt.aspx?" + url.ToString() + "'> 信息引用</a>";
                //回复
                LblRestore.Text = " <a href='CommentRestore.aspx?" + url.ToString() + "'> 回复</a>";//回复的时候的附带参数要特别注意Url中抽取信息

                #region 设置删除、审核、精华链接地址
                // The delete, audit and elite links are filled in only when the current context
                // has a user name; otherwise those labels keep their template text.
                if (!String.IsNullOrEmpty(PEContext.Current.User.UserName))
                {
                    // Delete targets this page with Action=Delete, which InitComment handles. The
                    // audit and elite links target ContentView.aspx, and all of them pass through
                    // AppendSecurityCode.
                    LblDelete.Text = "<a href='" + AdminPage.AppendSecurityCode("ContentCommontManage.aspx?Action=Delete&" + url) + "' onclick=\"return confirm('确定要删除此评论吗？');\">删除</a>";
                    Label LblAuditing = e.Item.FindControl("LblAuditing") as Label;
                    // Each toggle link offers the opposite of the comment's current state, so an
                    // audited comment shows "取消审核".
                    if (c.Status)
                    {
                        LblAuditing.Text = "<span style='color:green'><a href='" + AdminPage.AppendSecurityCode("ContentView.aspx?Action=UnAudited&" + url) + "'>取消审核</a></span>";
                    }
                    else
                    {
                        LblAuditing.Text = "<span style='color:blue'><a href='" + AdminPage.AppendSecurityCode("ContentView.aspx?Action=Audited&" + url) + "'>通过审核</a></span>";
                    }
                    Label LblIsElite = e.Item.FindControl("LblIsElite") as Label;
                    if (c.IsElite)
                    {
                        LblIsElite.Text = "<span style='color:green'><a href='" + AdminPage.AppendSecurityCode("ContentView.aspx?Action=UnPremier&" + url) + "'>取消精华</a></span>";
                    }
                    else
                    {
                        LblIsElite.Text = "<span style='color:blue'><a href='" + AdminPage.AppendSecurityCode("ContentView.aspx?Action=Premier&" + url) + "'>设置为精华</a></span>";
                    }
                }
                #endregion

                // Hides the per-row experience cell when points are disabled, mirroring the same
                // check on the reply page.
                if (SiteConfig.SiteOption.EnablePointMoneyExp == false)
                {
                    e.Item.FindControl("UserExp").Visible = false;
                }
            }
        }

        protected void LbtnAllComment_Click(object sender, EventArgs e)
        {
            // HdnListType keeps the chosen filter (0, 1 or 2) across postbacks, and
            // CommentBindData passes it to GetList. Resetting to page 1 stops an old page index
            // from pointing past the filtered list.
            HdnListType.Value = "0";
            LbtnAllComment.CssClass = "openbutton";
            LbtnAuditedComment.CssClass = "closebutton";
            LbtnUNAuditedComment.CssClass = "closebutton";
            Pager.CurrentPageIndex = 1;
            CommentBindData();
        }

        protected void LbtnAuditedComment_Click(object sender, EventArgs e)
        {
            HdnListType.Value = "1";
            LbtnAllComment.CssClass = "closebutton";
            LbtnAuditedComment.CssClass = "openbutton";
            LbtnUNAuditedComment.CssClass = "closebutton";
            Pager.CurrentPageIndex = 1;
            CommentBindData();
        }

        protected void LbtnUNAuditedComment_Click(object sender, EventArgs e)
        {
            HdnListType.Value = "2";
            LbtnAllComment.CssClass = "closebutton";
            LbtnAuditedComment.CssClass = "closebutton";
            LbtnUNAuditedComment.CssClass = "openbutton";
            Pager.CurrentPageIndex = 1;
            CommentBindData();
        }
        /// <summary>
        /// Stores the requested page, then rebinds so both the rows and the floor offset follow it.
        /// </summary>
        protected void Pager_PageChanged(Object src, PageChangedEventArgs e)
        {
            Pager.CurrentPageIndex = e.NewPageIndex;
            CommentBindData();
        }

        private void CommentBindData()
        {
            // Offset = (page - 1) * size, so page 3 with a page size of 20 gives 40. The same
            // value seeds floorNumber and is passed to GetList as the start position.
            floorNumber = (Pager.CurrentPageIndex - 1) * Pager.PageSize;
            RptCommentList.DataSource = Comment.GetList((Pager.CurrentPageIndex - 1) * Pager.PageSize, Pager.PageSize, RequestInt32("GeneralId"), DataConverter.CLng(HdnListType.Value));
            Pager.RecordCount = Comment.GetTotalOfCommentInfo();

            // DataBind raises ItemDataBound once per row, and that handler advances floorNumber,
            // which is why the counter is reset above first.
            RptCommentList.DataBind();
        }
    }
}
