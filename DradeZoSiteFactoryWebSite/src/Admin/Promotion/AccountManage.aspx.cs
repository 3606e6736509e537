/*
 * Back end of an admin page listing user bank accounts. When a keyWords search value is present,
 * Page_Load adds a breadcrumb line that names the searched field. Records are deleted either by a
 * row command for one record or by the batch button for the grid's selected rows. Both go through
 * UserAccount.Delete and end with a message that points back to AccountManage.aspx.
 */
using System;
using DradeZo.SiteFactory.Bll.Promotion;
using DradeZo.SiteFactory.Web.UI;
using System.Text;

namespace DradeZo.SiteFactory.WebSite.Admin.Promotion
{
    public class AccountManage : AdminPage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

        protected DradeZo.Framework.Controls.ExtendedGridView EgvUserAccount;

        protected System.Web.UI.WebControls.ObjectDataSource OdsUserAccount;

        protected System.Web.UI.WebControls.Button EBtnBatchDelete;

        protected void Page_Load(object sender, EventArgs e)
        {
            string keyWords = RequestString("keyWords");
            if (!string.IsNullOrEmpty(keyWords))
            {
                var keyType = RequestInt32("keyType");
                // The keyword is HTML-encoded because it is placed inside the breadcrumb's span
                // markup.
                string encodedKeyWords = System.Web.HttpUtility.HtmlEncode(keyWords);
                // keyType 0 to 3 selects bank account, user name, holder name or bank name; any
                // other value leaves the breadcrumb without an extra line.
                switch (keyType)
                {
                    case 0:
                        SmpNavigator.AdditionalNode = "搜索银行帐号为<span style='color:red'>" + encodedKeyWords + "</span> 的记录";
                        break;
                    case 1:
                        SmpNavigator.AdditionalNode = "搜索用户名为 <span style='color:red'>" + encodedKeyWords + "</span> 的记录";
                        break;
                    case 2:
                        SmpNavigator.AdditionalNode = "搜索户名为 <span style='color:red'>" + encodedKeyWords + "</span> 的记录";
                        break;
                    case 3:
                        SmpNavigator.AdditionalNode = "搜索银行名为 <span style='color:red'>" + encodedKeyWords + "</span> 的记录";
                        break;
                }

            }
        }

        protected void EgvKUserAccount_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Del")
            {
                // The row's command argument is passed as a string with false; the batch handler
                // passes its whole selection with true.
                if (UserAccount.Delete(e.CommandArgument.ToString(), false))
                {
                    WriteSuccessMsg("删除成功！", "AccountManage.aspx");
                }
                else
                {
                    WriteErrMsg("删除失败！", "AccountManage.aspx");
                }
            }
        }

        protected void EBtnBatchDelete_Click(object sender, EventArgs e)
        {
            StringBuilder selectList = EgvUserAccount.SelectList;
            // An empty selection ends here with an error, before any delete call.
            if (selectList.Length == 0)
            {
                WriteErrMsg("<li>对不起，您还没选择要删除的项目！</li>", "AccountManage.aspx");
                return;
            }
            if (UserAccount.Delete(selectList.ToString(), true))
            {
                WriteSuccessMsg("删除成功！", "AccountManage.aspx");
            }
            else
            {
                WriteErrMsg("删除失败！", "AccountManage.aspx");
            }
        }
    }
}
