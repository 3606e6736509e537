/*
 * Collects contact-record search criteria into a ClientAnnalInfo that ClientAnnalManage reads
 * through the public Info property after a cross-page post. BtnSearch_Click packs the annal date,
 * the relation date and the client name into AnnalContent, separated by pipes, and stores inputer,
 * contacter and relation type in their own fields.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Web;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Accessories;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ClientAnnalSearch : AdminPage
    {
        #region 属性
        private ClientAnnalInfo m_Info;
        public ClientAnnalInfo Info
        {
            get
            {
                // Until BtnSearch_Click runs, Info returns an object made with
                // ClientAnnalInfo(true), created once per page instance.
                if (m_Info == null)
                {
                    m_Info = new ClientAnnalInfo(true);
                }
                return m_Info;
            }
        }
        #endregion
        #region 页面载入事件
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                Choiceset.DropDownListDataBind("PE_ClientAnnal", "RelationType", RadlRelationType);
            }
        }
        #endregion
        #region 按钮组
        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            m_Info = new ClientAnnalInfo();
            // AnnalContent always has three pipe-separated parts, each empty where its field is
            // blank: entering only a client name X gives "||X".
            m_Info.AnnalContent = string.IsNullOrEmpty(DpkAnnalTime.Text) ? string.Empty : DpkAnnalTime.Date.ToString("yyyy-MM-dd");
            m_Info.AnnalContent += "|" + (string.IsNullOrEmpty(DpkRelationTime.Text) ? string.Empty : DpkRelationTime.Date.ToString("yyyy-MM-dd"));
            m_Info.AnnalContent += "|" + (string.IsNullOrEmpty(txtClientName.Text) ? string.Empty : txtClientName.Text);
            m_Info.Inputer = txtInputer.Text;
            m_Info.Contacter = txtContacter.Text;
            // With no radio option selected, RelationType becomes "-99"; otherwise the selected
            // value is normalized through CLng.
            if (RadlRelationType.SelectedIndex != -1)
            {
                m_Info.RelationType = DataConverter.CLng(RadlRelationType.SelectedValue).ToString();
            }
            else
            {
                m_Info.RelationType = (-99).ToString();
            }
        }
        #endregion
    }
}
