/*
 * Collects complex-search criteria for service records and exposes them through Info, which
 * ServiceManage reads via PreviousPage. Page_Load fills five lookup lists and relabels their first
 * entry as the catch-all choice. BtnSearch_Click copies the form into a new ServiceInfo, filtering
 * the text fields and packing the confirmation choice and four date bounds into Remark.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ServiceSearch : AdminPage  
    {
        private ServiceInfo m_Info;
        /// <summary>
        /// Returns the record built by BtnSearch_Click, or lazily creates one with the
        /// true-argument constructor when no search ran; ServiceManage checks its IsNull before
        /// applying it.
        /// </summary>
        public ServiceInfo Info
        {
            get
            {
                if (null == m_Info)
                {
                    m_Info = new ServiceInfo(true);
                }
                return m_Info;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                //绑定服务类型
                Choiceset.DropDownListDataBind("PE_ServiceItem", "ServiceType", RadlServiceType);
                Choiceset.DropDownListDataBind("PE_ServiceItem", "ServiceMode", RadlServiceMode);
                Choiceset.DropDownListDataBind("PE_ServiceItem", "TakeTime", DropTakeTime);
                Choiceset.DropDownListDataBind("PE_ServiceItem", "Result", RadlServiceResult);
                Choiceset.DropDownListDataBind("PE_ServiceItem", "ConfirmScore", RadlConfirmScore);
                // The first item of each bound list is relabelled as the all-values option and
                // selected, so a list the user never touches leaves that criterion at its first
                // value.
                RadlServiceType.Items[0].Text = "所有类型";
                RadlServiceMode.Items[0].Text = "所有方式";
                RadlServiceResult.Items[0].Text = "所有结果";
                DropTakeTime.Items[0].Text = "=所有时间=";
                RadlConfirmScore.Items[0].Text = "所有评分";
                RadlConfirmScore.SelectedIndex = 0;
                RadlServiceType.SelectedIndex = 0;
                RadlServiceMode.SelectedIndex = 0;
                RadlServiceResult.SelectedIndex = 0;
                DropTakeTime.SelectedIndex = 0;
            }
        }

        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            m_Info = new ServiceInfo();
            m_Info.ClientName = DataSecurity.FilterBadChar(TxtClientName.Text.Trim());
            m_Info.ServiceTitle = DataSecurity.FilterBadChar(TxtServiceTitle.Text.Trim());
            m_Info.Processor = DataSecurity.FilterBadChar(TxtProcessor.Text.Trim());
            m_Info.Inputer = DataSecurity.FilterBadChar(TxtInputer.Text.Trim());
            m_Info.ConfirmCaller = DataSecurity.FilterBadChar(TxtConfirmCaller.Text.Trim());
            m_Info.TakeTime = DataConverter.CLng(DropTakeTime.SelectedValue);
            m_Info.ServiceType = RadlServiceType.SelectedValue;
            m_Info.ServiceMode = RadlServiceMode.SelectedValue;
            m_Info.ConfirmScore = DataConverter.CLng(RadlConfirmScore.SelectedValue);
            m_Info.ServiceResult = DataConverter.CLng(RadlServiceResult.SelectedValue);
            // Remark packs five slots separated by |: confirmation choice, service begin, service
            // end, confirm begin and confirm end. An empty date box keeps its empty slot, so with
            // only a service begin date the value reads flag|yyyy-MM-dd||| and slot positions
            // never shift.
            m_Info.Remark = RadlIsConfirm.SelectedValue + "|"
                + (string.IsNullOrEmpty(DpkServiceBeginTime.Text) ? string.Empty : this.DpkServiceBeginTime.Date.ToString("yyyy-MM-dd")) + "|"
                + (string.IsNullOrEmpty(DpkServiceEndTime.Text) ? string.Empty : this.DpkServiceEndTime.Date.ToString("yyyy-MM-dd")) + "|"
                + (string.IsNullOrEmpty(DpkConfirmBeginTime.Text) ? string.Empty : this.DpkConfirmBeginTime.Date.ToString("yyyy-MM-dd")) + "|"
                + (string.IsNullOrEmpty(DpkConfirmEndTime.Text) ? string.Empty : this.DpkConfirmEndTime.Date.ToString("yyyy-MM-dd"));
        }
    }
}
