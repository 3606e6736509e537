/*
 * Lets an administrator settle a member's promotion earnings. When the Id query value is not "0",
 * the page loads that payout application and fixes the member; otherwise the admin picks a member
 * first. Two list boxes are filled with that member's commission items and registration-rule
 * rebate items, either all of them or only those in a date range. Generated client script selects
 * or clears every item in either list. BtnUpdate_Click sums the selected items, tags their rows
 * with a gathering ID, and inserts or updates the application as successful. HdnUserName is kept
 * equal to TxtUserName before the two grids are rebound.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.Promotion;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Enumerations;


namespace DradeZo.SiteFactory.WebSite.Admin.Promotion
{
    /// <summary>
    /// 管理员支付申请
    /// </summary>                                                                                                                                                          
    public partial class PaymentAction : AdminPage
    {
        /// <summary>
        /// Empty unless IsPririFen is false, in which case Page_Load sets it to a CSS rule that
        /// hides an element.
        /// </summary>
        public string ShopDisplay = "";
        /// <summary>
        /// Runs on every request, postbacks included, in this order: control visibility, the
        /// default tab marker, loading the application, handling an AddUserButton postback, the
        /// first-load binding, and finally script registration.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //是私人订制版才显示返点店铺
            if (IsPririFen == true)
            {
                PnlShop.Visible = true;
                LblShopList.Visible = true;
                LblShop.Visible = true;
            }
            else
            {
                PnlShop.Visible = false;
                LblShopList.Visible = false;
                LblShop.Visible = false;
                ShopDisplay = "display:none";
                pnl.Visible = false;
            }


            // Marks the commission tab as current. Click handlers run after Page_Load, so
            // ShowBookmarks can still replace this marker during a tab postback.
            LtrCommissionDetail.Text = "id=\"current\"";
            // __EVENTTARGET and __EVENTARGUMENT are the hidden fields filled by ASP.NET's
            // __doPostBack. They are read here to spot a client postback whose target is
            // "AddUserButton".
            string target = Request.Params.Get("__EVENTTARGET");
            string arg = Request.Params.Get("__EVENTARGUMENT");
            string id =RequestString("Id");
            // An existing application fixes the member: the name box becomes read-only and the
            // member-selection dialog is hidden.
            if (id != "0")
            {
                ApplyGatheringInfo info = DradeZo.SiteFactory.Bll.Promotion.ApplyGathering.GetApplyGatheringInfoById(id);
                string username = info.UserName;
                HdnUserName.Value = username;
                TxtUserName.Text = username;
                ELblAmount.Text = info.Amount.ToString("0.00") + "元";
                ELblTime.Text = info.CreateTime.ToString("yyyy-MM-dd HH:mm:ss");
                // The balance is looked up separately by user name. Every amount is shown with two
                // decimals and a 元 suffix, so 12.5 becomes "12.50元".
                ELbBalance.Text = DradeZo.SiteFactory.Bll.Promotion.ApplyGathering.GetUserNameBalance(username).ToString("0.00") + "元";
                PnlShow.Visible = true;
                FdSelectUser.Visible = false;
                TxtUserName.ReadOnly = true;
            }
            else
            {
                // A new payment has nothing to reject, so that button is hidden. UpdatePanel1 is
                // shown only once a member name has been entered.
                BtnNoPass.Visible = false;
                BtnUpdate.Text = "确认";
                if (string.IsNullOrEmpty(TxtUserName.Text))
                {
                    UpdatePanel1.Visible = false;
                }
                else
                {
                    UpdatePanel1.Visible = true;
                    HdnUserName.Value = TxtUserName.Text;
                }
            }

            //设置查询条件
            if (target == "AddUserButton" && string.IsNullOrEmpty(arg) == false)
            {
                // The argument is comma-separated and only its first part is used as the user
                // name, so "abc,12" gives "abc". An argument with no comma is used whole.
                var username = arg.Split(',');
                TxtUserName.Text = username[0];
                BindAll();
                HdnUserName.Value = TxtUserName.Text;
                EgvCommissionDetail.DataBind();
                EgvGatheringDetail.DataBind();
            }
            // On first load, a ranged bind is done only when both date pickers hold text;
            // otherwise every item for the member is listed.
            if (!IsPostBack)
            {
                if (string.IsNullOrEmpty(DpkBeginDate.Text) || string.IsNullOrEmpty(DpkEndDate.Text))
                {
                    BindAll();
                }
                else
                {
                    DataBind(TxtUserName.Text,
                        DataConverter.CDate(DpkBeginDate.Text),
                        DataConverter.CDate(DpkEndDate.Text));
                }
            }

            // Registered on every request so the select functions are present after each render,
            // including postbacks.
            CreateJS();
            
        }

        /// <summary>
        /// 创建JS
        /// </summary>
        private void CreateJS()
        {
            // Emits four functions. SelectAll and UnSelectAll loop over LstCommissionDetail;
            // SelectUserAll and UnSelectUserAll loop over LstRegisterCommission. Each sets or
            // clears every option, then calls GetSum with '1' for the commission list or '2' for
            // the rule-rebate list. ClientID is used so the script matches the element ids as
            // rendered.
            var builder = new StringBuilder();
            builder.Append("<script type=\"text/javascript\">");
            //佣金类型全部选择
            builder.Append("function SelectAll(){");
            builder.Append("for(var i=0;i<document.getElementById('");
            builder.Append(LstCommissionDetail.ClientID);
            builder.Append("').length;i++){");
            builder.Append("document.getElementById('");
            builder.Append(LstCommissionDetail.ClientID);
            builder.Append("').options[i].selected=true;}");
            builder.Append("GetSum('1');}");
            //佣金类型全部不选
            builder.Append("function UnSelectAll(){");
            builder.Append("for(var i=0;i<document.getElementById('");
            builder.Append(LstCommissionDetail.ClientID);
            builder.Append("').length;i++){");
            builder.Append("document.getElementById('");
            builder.Append(LstCommissionDetail.ClientID);
            builder.Append("').options[i].selected=false;}");
            builder.Append("GetSum('1');}");
            //规则中的集体所有返点全部选
            builder.Append("function SelectUserAll(){");
            builder.Append("for(var i=0;i<document.getElementById('");
            builder.Append(LstRegisterCommission.ClientID);
            builder.Append("').length;i++){");
            builder.Append("document.getElementById('");
            builder.Append(LstRegisterCommission.ClientID);
            builder.Append("').options[i].selected=true;}");
            builder.Append("GetSum('2');}");
            //规则中的集体所有返点全部不选
            builder.Append("function UnSelectUserAll(){");
            builder.Append("for(var i=0;i<document.getElementById('");
            builder.Append(LstRegisterCommission.ClientID);
            builder.Append("').length;i++){");
            builder.Append("document.getElementById('");
            builder.Append(LstRegisterCommission.ClientID);
            builder.Append("').options[i].selected=false;}");
            builder.Append("GetSum('2');}");
            builder.Append("</script>");

            // Uses the page type and the key "Select"; ClientScriptManager ignores a second
            // registration with the same type and key.
            ClientScript.RegisterClientScriptBlock(GetType(), "Select", builder.ToString());
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="userName">会员名称</param>
        /// <param name="startTime">开始时间</param>
        /// <param name="overTime">结束时间</param>
        private void DataBind(string userName, DateTime startTime, DateTime overTime)
        {
            // Both tables must have columns named "longfiled" and "id", used as display text and
            // value. A missing column makes the indexer return null, and ToString then throws.
            DataTable dt = DradeZo.SiteFactory.Bll.Promotion.CommissionDetailManage.GetCommissionByUserName(userName, startTime, overTime);
            LstCommissionDetail.DataTextField = dt.Columns["longfiled"].ToString();
            LstCommissionDetail.DataValueField = dt.Columns["id"].ToString();
            LstCommissionDetail.DataSource = dt;
            LstCommissionDetail.DataBind();
            LstCommissionDetail.DataBound += new EventHandler(LstCommissionDetail_DataBound);

            DataTable commissionTable = DradeZo.SiteFactory.Bll.Promotion.RegisterPromotionManage.GetCommissionByUserName(userName, startTime, overTime);
            LstRegisterCommission.DataTextField = commissionTable.Columns["longfiled"].ToString();
            LstRegisterCommission.DataValueField = commissionTable.Columns["id"].ToString();
            LstRegisterCommission.DataSource = commissionTable;
            LstRegisterCommission.DataBind();
        }

        void LstCommissionDetail_DataBound(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// 处理
        /// </summary>
        protected void BtnUpdate_Click(object sender, EventArgs e)
        {
            // Collects the selected item values from both lists into two separate id strings.
            // Values that do not parse as int are skipped.
            var sbCommissionGatherid = new StringBuilder();
            var sbRegisterGatherid = new StringBuilder();

            //规则中的集体所有返点
            foreach (ListItem item in LstRegisterCommission.Items)
            {
                int result;
                if (item.Selected == true && int.TryParse(item.Value, out result))
                {
                    StringHelper.AppendString(sbRegisterGatherid, item.Value);
                }
            }
            //会员佣金
            foreach (ListItem item in LstCommissionDetail.Items)
            {
                int result;
                if (item.Selected == true && int.TryParse(item.Value, out result))
                {
                    StringHelper.AppendString(sbCommissionGatherid, item.Value);
                }
            }
            // With nothing selected in either list, an error is shown and the method returns
            // before any database call.
            if (sbCommissionGatherid.Length + sbRegisterGatherid.Length <= 0)
            {
                WriteErrMsg("请先选择佣金！");
                return;
            }
            var id = RequestString("Id");
            // The paid amount is the commission total for the selected commission ids plus the
            // rebate total for the selected rule ids.
            decimal sumCommission = DradeZo.SiteFactory.Bll.Promotion.CommissionDetailManage.GetSumCommissionById(sbCommissionGatherid.ToString()) +
                  DradeZo.SiteFactory.Bll.Promotion.RegisterPromotionManage.GetSumCommissionById(sbRegisterGatherid.ToString());
            var gatheringInfo = new ApplyGatheringInfo();
            //更新会员佣金
            if (id == "0")
            {
                // A new application takes the current maximum ID plus one; an existing one keeps
                // the ID from the query string.
                gatheringInfo.ID = DradeZo.SiteFactory.Bll.Promotion.ApplyGathering.GetMaxId() + 1;
            }
            else
            {
                gatheringInfo.ID = DataConverter.CLng(id);
            }
            gatheringInfo.ProcessingTime = DateTime.Now;
            // The remittance time is set to DateTime.MaxValue, and the state is always Success
            // whichever path follows.
            gatheringInfo.RemittancesTime = DateTime.MaxValue;
            gatheringInfo.RealityAmount = sumCommission;
            gatheringInfo.Remark = "";
            gatheringInfo.State = Convert.ToInt16(ApplyGatheringState.Success);//只处理成功的
            gatheringInfo.ApprovalHuman = PEContext.Current.Admin.AdminName;

            // Each non-empty id list is tagged with the gathering ID before the application record
            // itself is saved.
            if (!string.IsNullOrEmpty(sbCommissionGatherid.ToString()))
            {
                DradeZo.SiteFactory.Bll.Promotion.CommissionDetailManage.UpdateGatheringID(gatheringInfo.ID, sbCommissionGatherid.ToString());
            }
            //更新会员规则返点
            if (!string.IsNullOrEmpty(sbRegisterGatherid.ToString()))
            {
                DradeZo.SiteFactory.Bll.Promotion.RegisterPromotionManage.UpdateGatheringID(gatheringInfo.ID, sbRegisterGatherid.ToString());
            }
            //插入记录
            if (id == "0")
            {
                // Only a new record gets the user name, the creation time and this remark. The
                // update path sends Remark as an empty string.
                gatheringInfo.UserName = TxtUserName.Text;
                gatheringInfo.CreateTime = DateTime.Now;
                gatheringInfo.Remark = "管理员管理支付";
                if (DradeZo.SiteFactory.Bll.Promotion.ApplyGathering.AddGathering(gatheringInfo))
                {
                    WriteSuccessMsg("处理成功！", "ApplyGatheringLog.aspx");
                }
                else
                {
                    WriteErrMsg("处理失败！");
                }

            }
            else //更新记录
            {
                if (DradeZo.SiteFactory.Bll.Promotion.ApplyGathering.UpdateApply(gatheringInfo))
                {
                    WriteSuccessMsg("处理成功！", "ApplyGatheringLog.aspx");
                }
                else
                {
                    WriteErrMsg("处理失败！");
                }
            }
        }

        /// <summary>
        /// 不通过
        /// </summary>
        protected void BtnNoPass_Click(object sender, EventArgs e)
        {
            // Passes the same Id on to the rejection-reason page.
            ResponseRedirect("DenyReasons.aspx?Id=" + RequestString("Id"));
        }

        /// <summary>
        /// The link's CommandArgument picks the tab: 0 shows the commission grid and 1 shows the
        /// gathering grid. Any other value clears both markers and leaves grid visibility
        /// unchanged.
        /// </summary>
        protected void ShowBookmarks(object sender, EventArgs e)
        {
            LtrCommissionDetail.Text = string.Empty;
            LtrGatheringDetail.Text = string.Empty;
            var link = (LinkButton)sender;
            const string current = "id=\"current\"";
            switch (DataConverter.CLng(link.CommandArgument))
            {
                case 0:
                    LtrCommissionDetail.Text = current;
                    EgvCommissionDetail.Visible = true;
                    EgvGatheringDetail.Visible = false;
                    break;
                case 1:
                    LtrGatheringDetail.Text = current;
                    EgvGatheringDetail.Visible = true;
                    EgvCommissionDetail.Visible = false;
                    break;
            }
        }
        /// <summary>
        /// Rebinds both lists for the typed member within the chosen dates, then refreshes the
        /// hidden name and both grids.
        /// </summary>
        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            DataBind(TxtUserName.Text,DataConverter.CDate(DpkBeginDate.Text),DataConverter.CDate(DpkEndDate.Text));
            HdnUserName.Value = TxtUserName.Text;
            EgvCommissionDetail.DataBind();
            EgvGatheringDetail.DataBind();
        }

        /// <summary>
        /// Same as BtnSearch_Click but with no date limit.
        /// </summary>
        protected void BtnAllSearch_Click(object sender, EventArgs e)
        {
            BindAll();
            HdnUserName.Value = TxtUserName.Text;
            EgvCommissionDetail.DataBind();
            EgvGatheringDetail.DataBind();
        }

        /// <summary>
        /// Date-free counterpart of DataBind. It reads the member straight from TxtUserName and
        /// binds the same two list boxes the same way.
        /// </summary>
        private void BindAll()
        {
            DataTable dt = DradeZo.SiteFactory.Bll.Promotion.CommissionDetailManage.GetCommissionByUserName(TxtUserName.Text);
            LstCommissionDetail.DataTextField = dt.Columns["longfiled"].ToString();
            LstCommissionDetail.DataValueField = dt.Columns["id"].ToString();
            LstCommissionDetail.DataSource = dt;
            LstCommissionDetail.DataBind();
            DataTable commissionTable = DradeZo.SiteFactory.Bll.Promotion.RegisterPromotionManage.GetCommissionByUserName(TxtUserName.Text);
            LstRegisterCommission.DataTextField = commissionTable.Columns["longfiled"].ToString();
            LstRegisterCommission.DataValueField = commissionTable.Columns["id"].ToString();
            LstRegisterCommission.DataSource = commissionTable;
            LstRegisterCommission.DataBind();
        }
        /// <summary>
        /// 返回
        /// </summary>
        protected void BtnComeBack_Click(object sender, EventArgs e)
        {
            // Returns to the application log without saving.
            ResponseRedirect("ApplyGatheringLog.aspx");
        }

        /// <summary>
        /// Typing a new member name rebinds everything undated, exactly as BtnAllSearch_Click does.
        /// </summary>
        protected void TxtUserName_TextChanged(object sender, EventArgs e)
        {
            BindAll();
            HdnUserName.Value = TxtUserName.Text;
            EgvCommissionDetail.DataBind();
            EgvGatheringDetail.DataBind();
        }

      

        
   
    }
}
