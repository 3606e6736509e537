/*
 * Maintains the mail subscription items in an editable, paged grid, where the admin can add,
 * rename, delete one item or delete the selected items. Every handler first changes the grid's
 * state or the stored items and then calls BindSubscriptionItems, which reloads and binds all
 * items. Names are HTML-encoded before they are saved.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Accessories
{
    public partial class MailSubscriptionConfig : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindSubscriptionItems();
            }
        }
        /// <summary>
        /// Reloads every item on each call. Paging and edit mode come from the grid's PageIndex and
        /// EditIndex, which callers set beforehand.
        /// </summary>
        protected void BindSubscriptionItems()
        {
            try
            {
                EgvSubscriptionItems.DataSource = MailSubscriptionItem.GetSubscriptionItems();
                EgvSubscriptionItems.DataBind();
            }
            catch (Exception ex)
            {
                WriteErrMsg(ex.Message);
            }
        }
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            string name = txtSubscriptionName.Text.Trim();
            if (!string.IsNullOrEmpty(name))
            {
                try
                {
                    // The name is stored encoded, which is why the update path decodes the edit
                    // box before it encodes again.
                    MailSubscriptionItem.AddMailSubscriptionItem(DataSecurity.HtmlEncode(name));
                }
                catch (Exception ex)
                {
                    WriteErrMsg("添加订阅项目出错，原因：" + ex.Message);
                }
                // The box is cleared and the grid rebound after the try, including when the add
                // threw.
                txtSubscriptionName.Text = "";
                BindSubscriptionItems();
            }
        }
        protected void EgvSubscriptionItems_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // Setting EditIndex before rebinding makes that row render with its edit template.
            EgvSubscriptionItems.EditIndex = e.NewEditIndex;
            BindSubscriptionItems();
        }
        protected void EgvSubscriptionItems_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            EgvSubscriptionItems.PageIndex = e.NewPageIndex;
            BindSubscriptionItems();
        }

        protected void EgvSubscriptionItems_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The row's data key is converted to int and back to a string, the same ID-string form
            // the bulk delete passes.
            MailSubscriptionItem.DeleteMailSubscriptionItem(Convert.ToInt32(EgvSubscriptionItems.DataKeys[e.RowIndex].Value).ToString());
            BindSubscriptionItems();
        }
        protected void EgvSubscriptionItems_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            EgvSubscriptionItems.EditIndex = -1;
            BindSubscriptionItems();
        }
        protected void EgvSubscriptionItems_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            int ID = Convert.ToInt32(EgvSubscriptionItems.DataKeys[e.RowIndex].Value);
            TextBox txtC = (EgvSubscriptionItems.Rows[e.RowIndex].FindControl("txtEditSubscriptionName")) as TextBox;
            // Accepts only a non-empty trimmed name shorter than 30 characters, so 29 characters
            // pass and 30 are rejected.
            if (txtC != null && !string.IsNullOrEmpty(txtC.Text.Trim()) && txtC.Text.Trim().Length < 30)
            {
                // The edit box holds the stored, already encoded name, so it is decoded before it
                // is encoded again as on add.
                DradeZo.SiteFactory.Bll.Accessories.MailSubscriptionItem.UpdateMailSubscriptionItem(ID, DataSecurity.HtmlEncode(DataSecurity.HtmlDecode(txtC.Text.Trim())));
                EgvSubscriptionItems.EditIndex = -1;
                BindSubscriptionItems();
            }
            else
                Page.ClientScript.RegisterStartupScript(GetType(), "error", "<script>alert('出错了：订阅项目名为空或者长度过长！');</script>");
        }

        protected void BtnDelAll_Click(object sender, EventArgs e)
        {
            // SelectList holds the grid's selected keys, and its text is passed straight to the
            // same delete method as single-row deletion.
            System.Text.StringBuilder sValue = EgvSubscriptionItems.SelectList;

            try
            {
                MailSubscriptionItem.DeleteMailSubscriptionItem(sValue.ToString());
            }
            catch (Exception ex)
            {
                
                WriteErrMsg(ex.Message);
            }
            // The grid is rebound even after a failed delete, so it shows what is stored.
            BindSubscriptionItems();
        }
    }
}
