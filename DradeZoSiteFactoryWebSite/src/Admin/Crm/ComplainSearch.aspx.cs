/*
 * Advanced search form for complaints. Page_Load fills the option lists and selects their first
 * entries. BtnSearch_Click packs the entered criteria into a ComplainItemInfo. The Info property
 * exposes that object to another page (ComplainManage reads it through PreviousPage and serializes
 * it as a keyword).
 */
namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    using DradeZo.Framework.Common;
    using DradeZo.SiteFactory.Bll.Accessories;
    using DradeZo.SiteFactory.Model.Crm;
    using DradeZo.SiteFactory.Web.UI;
    using System;
    using System.Web;
    using System.Web.UI.WebControls;

    public class ComplainSearch : AdminPage
    {
        /// <summary>
        /// Set only by BtnSearch_Click. It stays null until then, and Info covers that case.
        /// </summary>
        private ComplainItemInfo m_Info;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected TextBox TxtClient;
        protected TextBox TxtFirstReceiver;
        protected TextBox TxtProcessor;
        protected TextBox TxtConfirm;
        protected TextBox TxtTitle;
        protected RadioButtonList RadlStatus;
        protected RadioButtonList RadlComplainType;
        protected RadioButtonList RadlComplainMode;
        protected RadioButtonList RadlMagnitudeOfExigence;
        protected RadioButtonList RadlConfirmScore;
        protected DradeZo.Framework.Controls.DatePicker DpkComlainBeginTime;
        protected CompareValidator ValcComlainBeginTime;
        protected DradeZo.Framework.Controls.DatePicker DpkComplainEndTime;
        protected CompareValidator CompareValidator1;
        protected DradeZo.Framework.Controls.DatePicker DpkProcessBeginTime;
        protected CompareValidator CompareValidator2;
        protected DradeZo.Framework.Controls.DatePicker DpkProcessEndTime;
        protected CompareValidator CompareValidator3;
        protected DradeZo.Framework.Controls.DatePicker DpkConfirmBeginTime;
        protected CompareValidator CompareValidator4;
        protected DradeZo.Framework.Controls.DatePicker DpkConfirmEndTime;
        protected CompareValidator CompareValidator5;
        protected Button BtnSearch;

        /// <summary>
        /// Returns the picked date as yyyy-MM-dd, or an empty string when the picker's text is
        /// empty, so unset bounds become empty slots.
        /// </summary>
        private string GetTime(DradeZo.Framework.Controls.DatePicker dpk)
        {
            if (!string.IsNullOrEmpty(dpk.Text))
            {
                return dpk.Date.ToString("yyyy-MM-dd");
            }
            return string.Empty;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                Choiceset.DropDownListDataBind("PE_ComplainItem", "ComplainMode", this.RadlComplainMode);
                Choiceset.DropDownListDataBind("PE_ComplainItem", "ComplainType", this.RadlComplainType);
                Choiceset.DropDownListDataBind("PE_ComplainItem", "MagnitudeOfExigence", this.RadlMagnitudeOfExigence);
                Choiceset.DropDownListDataBind("PE_ServiceItem", "ConfirmScore", this.RadlConfirmScore);
                // Renames the first entry of each bound list to an "all ..." caption and selects
                // it as the default.
                this.RadlComplainMode.Items[0].Text = "所有方式";
                this.RadlComplainType.Items[0].Text = "所有类型";
                this.RadlMagnitudeOfExigence.Items[0].Text = "所有类型";
                this.RadlConfirmScore.Items[0].Text = "所有评分";
                this.RadlComplainMode.SelectedIndex = 0;
                this.RadlComplainType.SelectedIndex = 0;
                this.RadlMagnitudeOfExigence.SelectedIndex = 0;
                this.RadlConfirmScore.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Builds the search criteria. Text fields are trimmed and passed through FilterBadChar,
        /// and selected radio values are converted to numbers.
        /// </summary>
        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            this.m_Info = new ComplainItemInfo();
            this.m_Info.ShortedForm = DataSecurity.FilterBadChar(this.TxtClient.Text.Trim());
            this.m_Info.FirstReceiver = DataSecurity.FilterBadChar(this.TxtFirstReceiver.Text.Trim());
            this.m_Info.Processor = DataSecurity.FilterBadChar(this.TxtProcessor.Text.Trim());
            this.m_Info.ConfirmCaller = DataSecurity.FilterBadChar(this.TxtConfirm.Text.Trim());
            this.m_Info.Title = DataSecurity.FilterBadChar(this.TxtTitle.Text.Trim());
            this.m_Info.ConfirmScore = DataConverter.CLng(this.RadlConfirmScore.SelectedValue);
            this.m_Info.Status = DataConverter.CLng(this.RadlStatus.SelectedValue);
            this.m_Info.ComplainType = DataConverter.CLng(this.RadlComplainType.SelectedValue);
            this.m_Info.ComplainMode = DataConverter.CLng(this.RadlComplainMode.SelectedValue);
            this.m_Info.MagnitudeOfExigence = DataConverter.CLng(this.RadlMagnitudeOfExigence.SelectedValue);
            // Remark carries six date bounds (complaint, process and confirm; begin and end each)
            // joined by "|". Example: if only the first picker is filled, Remark is that date
            // followed by five pipes with empty slots.
            this.m_Info.Remark = this.GetTime(this.DpkComlainBeginTime) + "|" + this.GetTime(this.DpkComplainEndTime) + "|" + this.GetTime(this.DpkProcessBeginTime) + "|" + this.GetTime(this.DpkProcessEndTime) + "|" + this.GetTime(this.DpkConfirmBeginTime) + "|" + this.GetTime(this.DpkConfirmEndTime);
        }

        /// <summary>
        /// Returns the criteria built by BtnSearch_Click. When no search ran, it lazily creates an
        /// instance with the true argument. ComplainManage ignores such an object when its IsNull
        /// is set.
        /// </summary>
        public ComplainItemInfo Info
        {
            get
            {
                if (this.m_Info == null)
                {
                    this.m_Info = new ComplainItemInfo(true);
                }
                return this.m_Info;
            }
        }
    }
}
