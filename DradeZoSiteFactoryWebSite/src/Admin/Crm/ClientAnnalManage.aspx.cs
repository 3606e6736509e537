/*
 * Lists contact records through the odsClientAnnal data source and lets admins delete one record
 * or several. When the page is reached by a cross-page post from ClientAnnalSearch, Page_Load
 * switches the data source to a complex search whose keyword is the serialized search criteria.
 * Row binding shortens the content, resolves the client name and relation type text, and enables
 * the edit link only for admins who hold CRM0303 rights and entered the record themselves.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Web;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Enumerations;
using ClientAnnalBll = DradeZo.SiteFactory.Bll.Crm.ClientAnnal;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ClientAnnalManage : AdminPage
    {
        #region 页面载入事件
        protected void Page_Load(object sender, EventArgs e)
        {
            int searchType = RequestInt32("SearchType");
            if (!Page.IsPostBack)
            {
                // PreviousPage is set only for a cross-page post or transfer; the data source
                // parameters are overwritten only when the source page is ClientAnnalSearch and
                // its Info is not flagged IsNull.
                if (PreviousPage != null)
                {
                    ClientAnnalSearch searchPage = PreviousPage as ClientAnnalSearch;
                    if (searchPage != null && !searchPage.Info.IsNull)
                    {
                        odsClientAnnal.SelectParameters["searchType"].DefaultValue = "100";
                        odsClientAnnal.SelectParameters["field"].DefaultValue = "ComplexSearch";

                        Serialize<ClientAnnalInfo> sz = new Serialize<ClientAnnalInfo>();
                        // The whole criteria object, including the pipe-joined dates and client
                        // name packed into AnnalContent, goes to the data source as one serialized
                        // string.
                        odsClientAnnal.SelectParameters["keyword"].DefaultValue = sz.SerializeField(searchPage.Info);
                    }
                }

            }
        }
        #endregion
        #region 删除联系记录
        protected void LBtnDelete_Click(object sender, EventArgs e)
        {
            // The row's CommandArgument carries the ID of the record to delete; no message is
            // shown when Delete reports zero rows.
            string id = (sender as LinkButton).CommandArgument;
            if (ClientAnnalBll.Delete(id) > 0)
            {
                WriteSuccessMsg("删除成功！", "ClientAnnalManage.aspx?SearchType=0");
            }
        }
        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            // SelectList holds the IDs of the checked grid rows; an empty builder means nothing
            // was checked.
            StringBuilder id = EgvClientAnnal.SelectList;
            if (id.Length == 0)
            {
                WriteErrMsg("<li>对不起，您还没选择要删除的记录！</li>");
                return;
            }
            if (ClientAnnalBll.Delete(id.ToString()) > 0)
            {
                WriteSuccessMsg("删除成功！", "ClientAnnalManage.aspx?SearchType=0");
            }
        }
        #endregion
        #region 数据绑定
        protected void EgvClientAnnal_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ClientAnnalInfo info = e.Row.DataItem as ClientAnnalInfo;
                // Cell 4 shows at most 50 characters plus an ellipsis, with the full content in
                // the tooltip; cell 3 holds the numeric relation type, which is replaced with its
                // display text below.
                e.Row.Cells[4].Text = StringHelper.SubString(e.Row.Cells[4].Text, 50, "...");
                e.Row.Cells[4].ToolTip = info.AnnalContent;
                ExtendedAnchor eAnc = e.Row.FindControl("Client") as ExtendedAnchor;
                eAnc.InnerText = Client.GetClientNameById(info.ClientID);
                e.Row.Cells[3].Text = Choiceset.GetDataText("PE_ClientAnnal", "RelationType", DataConverter.CLng(e.Row.Cells[3].Text));
                ExtendedAnchor EBtnUpdate = e.Row.FindControl("ClientAnnalUpdate") as ExtendedAnchor;
                // The edit link is enabled only when the role check passes and the record's
                // Inputer is the current admin.
                if (m_ClientAnnalUpdate && info.Inputer == PEContext.Current.Admin.AdminName)
                {
                    EBtnUpdate.Disabled = false;
                }

            }
        }
        #endregion
        #region 权限判断
        /// <summary>
        /// 联系记录维护
        /// </summary>
        bool m_ClientAnnalUpdate = RolePermissions.AccessCheck(OperateCode.CRM0303);
        #endregion
    }
}
