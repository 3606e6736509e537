/*
 * Search form for service records. On first load it fills five choice lists from the
 * "PE_ServiceItem" choice sets, relabels each list's first entry as an "all" option and selects
 * it. On Search it replaces the page's ServiceInfo with one built from the trimmed and filtered
 * text boxes, the selected values and the date pickers. Until a search runs, the Info property
 * hands out a lazily created default ServiceInfo(true), so readers of Info see either that default
 * or the last submitted criteria.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZentaVio.Framework.QueryBuilder;
using System.Data.Common;

using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.ModelControls;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.Framework.Controls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ServiceSearch : AdminPage
    {
        #region 实体信息
        /// <summary>
        /// 实体信息
        /// </summary>
        ServiceInfo m_Info;
        /// <summary>
        /// Returns m_Info, creating and caching a ServiceInfo(true) on first access. After
        /// BtnSearch_Click has run, this returns the search criteria instead.
        /// </summary>
        public ServiceInfo Info 
        { 
            get
            {
                if (m_Info == null)
                    m_Info = new ServiceInfo(true);

                return m_Info;
            } 
        } 
        #endregion

        #region Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {

            // Binding only on the first request lets postbacks keep the user's selections through
            // view state.
            if (!Page.IsPostBack)
            {
                Choiceset.DropDownListDataBind("PE_ServiceItem", "ServiceType", RadlServiceType);
                Choiceset.DropDownListDataBind("PE_ServiceItem", "ServiceMode", RadlServiceMode);
                Choiceset.DropDownListDataBind("PE_ServiceItem", "TakeTime", DropTakeTime);
                Choiceset.DropDownListDataBind("PE_ServiceItem", "Result", RadlServiceResult);
                Choiceset.DropDownListDataBind("PE_ServiceItem", "ConfirmScore", RadlConfirmScore);
                // The first entry of each list becomes the catch-all choice ("all types", "all
                // modes" and so on). Each list must hold at least one item after binding, or
                // Items[0] throws.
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
        #endregion

        #region 搜索
        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            // Replacing m_Info here makes Info return the submitted criteria rather than the
            // lazily built default.
            m_Info = new ServiceInfo();
            m_Info.ClientName = DataSecurity.FilterBadChar(TxtClientName.Text.Trim());
            m_Info.ServiceTitle = DataSecurity.FilterBadChar(TxtServiceTitle.Text.Trim());
            m_Info.Processor = DataSecurity.FilterBadChar(TxtProcessor.Text.Trim());
            m_Info.Inputer = DataSecurity.FilterBadChar(TxtInputer.Text.Trim());
            m_Info.ConfirmCaller = DataSecurity.FilterBadChar(TxtConfirmCaller.Text.Trim());
            // Numeric choices go through DataConverter.CLng. Text choices such as type and mode
            // are copied as selected.
            m_Info.TakeTime = DataConverter.CLng(DropTakeTime.SelectedValue);
            m_Info.ServiceType = RadlServiceType.SelectedValue;
            m_Info.ServiceMode = RadlServiceMode.SelectedValue;
            m_Info.ConfirmScore = DataConverter.CLng(RadlConfirmScore.SelectedValue);
            m_Info.ServiceResult = DataConverter.CLng(RadlServiceResult.SelectedValue);
            // Packs five fields into Remark with "|" separators: the confirmation choice, then the
            // service begin, service end, confirm begin and confirm end dates. Each date is
            // written as yyyy-MM-dd, or as an empty string when its picker text is empty. With
            // only the service begin date set, the result reads value|yyyy-MM-dd|||, so positions
            // stay fixed.
            m_Info.Remark = RadlIsConfirm.SelectedValue + "|" + (string.IsNullOrEmpty(DpkServiceBeginTime.Text) ? string.Empty : DpkServiceBeginTime.Date.ToString("yyyy-MM-dd")) + "|" + (string.IsNullOrEmpty(DpkServiceEndTime.Text) ? string.Empty : DpkServiceEndTime.Date.ToString("yyyy-MM-dd")) + "|" + (string.IsNullOrEmpty(DpkConfirmBeginTime.Text) ? string.Empty : DpkConfirmBeginTime.Date.ToString("yyyy-MM-dd")) + "|" + (string.IsNullOrEmpty(DpkConfirmEndTime.Text) ? string.Empty : DpkConfirmEndTime.Date.ToString("yyyy-MM-dd"));
        } 
        #endregion
    }
}
