/*
 * Edits one shop promotion scheme. On the first request it either fills in default values for a
 * new scheme or loads a stored scheme by its ProjectId, and it records the mode in
 * ViewState["action"]. On submit it builds a PresentProjectInfo from the form and encodes the
 * chosen reward kinds as comma-separated digits 1 to 4. It checks the amount range against the
 * other schemes, then calls Add or Update and returns to PresentProjectManage.aspx.
 * ViewState["projectId"] is the only link between the loaded record and the submit handler, and
 * only FillData writes it.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class PresentProjectUI : AdminPage
    {
        /// <summary>
        /// Point unit and name from the user config, exposed as public fields for the page to read;
        /// they are filled only on the first, non-postback request.
        /// </summary>
        public string PointUnit;
        public string PointName;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected Label LblTitle;
        protected TextBox TxtProjectName;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrProjectName;
        protected DradeZo.Framework.Controls.DatePicker DpkBeginDate;
        protected DradeZo.Framework.Controls.DatePicker DpkEndDate;
        protected CompareValidator CompareValidator1;
        protected TextBox TxtMinMoney;
        protected RangeValidator RangeValidator1;
        protected TextBox TxtMaxMoney;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrMaxMoney;
        protected CompareValidator CompareValidator2;
        protected Label LblMsg1;
        protected CheckBox ChkPresentContent1;
        protected TextBox TxtPrice;
        protected ListBox LstPresent;
        protected HiddenField HdnPresent;
        protected CheckBox ChkPresentContent2;
        protected TextBox TxtCash;
        protected CheckBox ChkPresentContent3;
        protected TextBox TxtPresentExp;
        protected CheckBox ChkPresentContent4;
        protected TextBox TxtPresentPoint;
        protected Label LblMsg;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnSubmit;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnReturn;

        #region 页面加载
        /// <summary>
        /// 页面加载事件
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Defaults and stored values load only on the first request, so a postback keeps what
            // the user typed.
            if (!IsPostBack)
            {
                this.PointUnit = SiteConfig.UserConfig.PointUnit;
                this.PointName = SiteConfig.UserConfig.PointName;
                // The mode chosen here is kept in ViewState for BtnSubmit_Click; any value other
                // than Add or Modify is saved as Add but leaves the form without defaults.
                string action = RequestString("Action", "Add");
                switch (action)
                {
                    case "Add":
                        ViewState["action"] = "Add";
                        // A new scheme defaults to running from today to the same day one month
                        // later.
                        DpkBeginDate.Text = DateTime.Now.Date.ToString("yyyy-MM-dd") ;
                        DpkEndDate.Text = DateTime.Now.AddMonths(1).ToString("yyyy-MM-dd");
                        TxtMinMoney.Text = "100.00";
                        TxtMaxMoney.Text = "500.00";
                        ChkPresentContent1.Checked = true;
                        TxtPrice.Text = "10";
                        TxtCash.Text = "20";
                        TxtPresentExp.Text = "20";
                        TxtPresentPoint.Text = "20";
                        break;
                    case "Modify":
                        ViewState["action"] = "Modify";
                        LblTitle.Text = "修改促销方案";
                        FillData();
                        break;
                    default:
                        ViewState["action"] = "Add";
                        break;
                }
            }
        }
        #endregion

        #region 事件处理
        /// <summary>
        /// 取消事件
        /// </summary>
        protected void BtnRetrun_Click(object sender, EventArgs e)
        {
            ResponseRedirect("PresentProjectManage.aspx");
        }

        /// <summary>
        /// 提交事件
        /// </summary>
        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                string content = "";
                bool blAction = false;
                // ViewState["projectId"] is set only by FillData in Modify mode, so a scheme being
                // added gets id 0.
                int projectId = ViewState["projectId"] == null ? 0 : DataConverter.CLng(ViewState["projectId"].ToString());
                PresentProjectInfo sbj = new PresentProjectInfo();

                sbj.ProjectId = projectId;

                // Each ticked reward kind appends its digit; e.g. boxes 1 and 3 build "1,3,"
                // (trimmed below to "1,3"), while boxes 2 and 4 build "2,4" because digit 4 is
                // added without a comma.
                if (ChkPresentContent1.Checked)
                {
                    content += "1,";
                    if (string.IsNullOrEmpty(TxtPrice.Text))
                        WriteErrMsg("请指定换购价格！");
                    else
                    {
                        sbj.Price = DataConverter.CDecimal(TxtPrice.Text);
                    }
                    if (string.IsNullOrEmpty(HdnPresent.Value))
                        WriteErrMsg("请指定换购的商品！");
                    else
                    {
                        sbj.PresentId = HdnPresent.Value;
                    }
                }

                if (ChkPresentContent2.Checked)
                {
                    content += "2,";
                    if (string.IsNullOrEmpty(TxtCash.Text))
                        WriteErrMsg("请指定返还的现金券的金额！");
                    else
                    {
                        sbj.Cash = DataConverter.CDecimal(TxtCash.Text);
                    }

                }
                if (ChkPresentContent3.Checked)
                {
                    content += "3,";
                    if (string.IsNullOrEmpty(TxtPresentExp.Text))
                        WriteErrMsg("请指定可以得到的积分分数！");
                    else
                    {
                        sbj.PresentExp = DataConverter.CLng(TxtPresentExp.Text);
                    }
                }
                if (ChkPresentContent4.Checked)
                {
                    content += "4";
                    if (string.IsNullOrEmpty(TxtPresentPoint.Text))
                        WriteErrMsg("请指定可以得到的" + SiteConfig.UserConfig.PointName + "数！");
                    else
                    {
                        sbj.PresentPoint = DataConverter.CLng(TxtPresentPoint.Text);
                    }
                }
                else
                {
                    // Reached only when box 4 is unticked: empty content means no reward kind was
                    // chosen, otherwise the trailing comma is cut off.
                    if (string.IsNullOrEmpty(content))
                        WriteErrMsg("请最少要选择一种促销方式！");
                    else
                    {
                        content = content.Substring(0, content.Length - 1);
                    }
                }

                decimal minMoney = DataConverter.CDecimal(TxtMinMoney.Text);
                decimal maxMoney = DataConverter.CDecimal(TxtMaxMoney.Text);
                var projectInfo = new PresentProjectInfo();
                // In Modify mode the stored record is loaded so the range check and the Disabled
                // flag can compare against it.
                if (projectId != 0)
                {
                    projectInfo = PresentProject.GetPresentProjectById(projectId);
                }

                // The overlap check runs for new schemes and for edits that change either bound;
                // an edit that keeps the same range skips it.
                if (projectId == 0 || minMoney != projectInfo.MinMoney || maxMoney != projectInfo.MaxMoney)
                {
                    bool blProduct = true;
                    IList<PresentProjectInfo> list = PresentProject.GetList(0, int.MaxValue);
                    foreach (PresentProjectInfo info in list)
                    {
                        // The scheme being edited is skipped so it is not compared with its own
                        // stored range.
                        if (info.ProjectId != projectInfo.ProjectId)
                        {
                            // A range passes only when it lies wholly at or above, or wholly at or
                            // below, each other scheme, so shared endpoints are allowed; e.g.
                            // against 100–500, both 500–800 and 50–100 pass, while 300–800 fails
                            // and ends the loop.
                            if ((minMoney >= info.MaxMoney && maxMoney >= info.MaxMoney) || (minMoney <= info.MinMoney && maxMoney <= info.MinMoney))
                            {
                                blProduct = true;
                            }
                            else
                            {
                                blProduct = false;
                                break;
                            }
                        }
                    }
                    if (!blProduct)
                    {
                        WriteErrMsg("已经存在此价格区间的促销方案，请重新设置价格区间");

                    }
                }
                sbj.ProjectName = TxtProjectName.Text;
                sbj.BeginDate = DataConverter.CDate(DpkBeginDate.Date);
                sbj.EndDate = DataConverter.CDate(DpkEndDate.Date);
                sbj.MinMoney = minMoney;
                sbj.MaxMoney = maxMoney;
                sbj.PresentContent = content;
                // A new scheme is saved enabled; an edit keeps the stored Disabled value.
                sbj.Disabled = projectId != 0 && projectInfo.Disabled;
                // The mode saved in Page_Load selects Add or Update; Update relies on
                // sbj.ProjectId taken from ViewState.
                switch (ViewState["action"].ToString())
                {

                    case "Add":
                        blAction = PresentProject.Add(sbj);
                        break;
                    case "Modify":
                        blAction = PresentProject.Update(sbj);
                        break;
                    default:
                        blAction = PresentProject.Update(sbj);
                        break;
                }
                // On success the page returns to the list; on failure the same message is shown
                // whether adding or updating.
                if (blAction)
                {
                    ResponseRedirect("PresentProjectManage.aspx");
                }
                else
                {
                    LblMsg.Text = "添加数据失败";
                    LblMsg.Visible = true;
                }
            }
        }
        #endregion

        #region 帮助方法
        private void FillData()
        {
            // The raw ProjectId query value is kept in ViewState for the submit handler, which
            // converts it with CLng.
            ViewState["projectId"] = RequestString("ProjectId");

            var info = new PresentProjectInfo();
            info = PresentProject.GetPresentProjectById(DataConverter.CLng(ViewState["projectId"]));
            TxtProjectName.Text = info.ProjectName;
            DpkBeginDate.Text = info.BeginDate.ToString("yyyy-MM-dd");
            DpkEndDate.Text = info.EndDate.ToString("yyyy-MM-dd");
            TxtMinMoney.Text = info.MinMoney.ToString("0.00");
            TxtMaxMoney.Text = info.MaxMoney.ToString("0.00");
            // PresentContent holds single digits 1–4, so one substring search per digit restores
            // each checkbox; e.g. "1,3" ticks boxes 1 and 3.
            if (info.PresentContent.IndexOf("1", StringComparison.Ordinal) != -1)
            {
                ChkPresentContent1.Checked = true;
                if (!string.IsNullOrEmpty(info.PresentId))
                {
                    // The list box is bound to the presents stored for this scheme so they show
                    // again.
                    LstPresent.DataSource = Bll.Shop.Present.GetPresentList(info.PresentId);
                    LstPresent.DataBind();
                }

            }
            if (info.PresentContent.IndexOf("2", StringComparison.Ordinal) != -1)
                ChkPresentContent2.Checked = true;
            if (info.PresentContent.IndexOf("3", StringComparison.Ordinal) != -1)
                ChkPresentContent3.Checked = true;
            if (info.PresentContent.IndexOf("4", StringComparison.Ordinal) != -1)
                ChkPresentContent4.Checked = true;
            // Amount fields are filled whatever the checkboxes say, so an unticked kind still
            // shows its stored value.
            TxtPrice.Text = info.Price.ToString("0.00");
            TxtCash.Text = info.Cash.ToString("0.00");
            TxtPresentExp.Text = Convert.ToString(info.PresentExp);
            TxtPresentPoint.Text = Convert.ToString(info.PresentPoint);
        }
        #endregion
    }
}
