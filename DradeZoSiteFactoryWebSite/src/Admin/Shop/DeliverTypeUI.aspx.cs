/*
 * Admin form that adds or modifies a delivery type and its per-region freight rows. On first load
 * the Action query value, which defaults to Add, is stored in ViewState. In Modify mode
 * FillControls loads the type and its charge rows into the controls and keeps typeId and orderId
 * in ViewState, which the save methods and grid rebinds read back later. The charge-type radio
 * list chooses the visible panels through ShowControls, and BtnSave picks one of three save
 * methods by the same value. Region-4 rows are listed in GdvAreaType4 together with the provinces
 * none of them cover. They are added in a popup window, which triggers a rebind by posting back
 * with the event target DeliverCharge_PostBack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Bll.CommonModel;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class DeliverTypeUI : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // __EVENTTARGET is the ASP.NET postback field; the popup posts back with this target
            // so the region-4 grid is refreshed for the type stored in ViewState.
            string eventArg = Request.Params.Get("__EVENTTARGET");
            if (eventArg == "DeliverCharge_PostBack")
            {
                GdvAreaType4DataBind(DataConverter.CLng(ViewState["typeId"]));
            }
            // The hidden field holds the area list that is saved, and this copies it into the
            // visible textbox on every request so that changes made on the client show after a
            // postback.
            TxtarrArea.Text = HdnArrArea.Value;
            if (!IsPostBack)
            {
                // Without an Action query value the page runs in Add mode.
                string action = BasePage.RequestString("Action", "Add");
                ViewState["action"] = action;
                LtrShowStep.Visible = true;
                if (action == "Modify")
                {
                    FillControls();
                    LtrShowStep.Visible = false;
                    // The handler is called directly after FillControls has set the radio list, so
                    // the panels shown match the loaded charge type.
                    RadlChargeType_SelectedIndexChanged(sender, e);
                    PnlAddCharge.Visible = true;
                    // The popup URL needs ViewState["typeId"], which FillControls stores only when
                    // the TypeId query value is present.
                    string url = "JavaScript:return window.open('DeliverCharge.aspx?DeliverTypeId=" + ViewState["typeId"].ToString() + "&Action=Add','window','height=380, width=640')";
                    BtnAddAreaType4.Attributes.Add("onclick", url);
                    LblTitle.Text = "修改送货方式";
                }
                else
                {
                    // In Add mode, the panel visibility follows whatever radio item the markup
                    // selects.
                    RadlChargeType_SelectedIndexChanged(sender, e);
                    LblTitle.Text = "添加送货方式";
                }
            }
        }

        /// <summary>
        /// Loads the type named by the TypeId query value into the form and does nothing when that
        /// value is empty.
        /// </summary>
        private void FillControls()
        {
            if (!string.IsNullOrEmpty(BasePage.RequestString("TypeId")))
            {
                DeliverTypeInfo deliverType = DradeZo.SiteFactory.Bll.Shop.DeliverType.GetDeliverTypeById(BasePage.RequestInt32("TypeId"));
                // These are kept so that a Modify save writes back the same id and list position
                // instead of the values built by BtnSave.
                ViewState["orderId"] = deliverType.OrderId;
                ViewState["typeId"] = deliverType.TypeId;
                TxtTypeName.Text = deliverType.TypeName;
                TxtIntro.Text = deliverType.Intro;
                RadlChargeType.SelectedValue = deliverType.ChargeType.ToString();
                // A fixed-value type keeps its amount in MinMoney1, the same field
                // SaveWithFixMoneyType writes.
                if (deliverType.ChargeType == 3)
                {
                    TxtFixMoney.Text = deliverType.MinMoney1.ToString("0.00");
                }
                ChkIsDefault.Checked = deliverType.IsDefault;
                RadlReleaseType.SelectedValue = deliverType.ReleaseType.ToString();
                TxtMinMoney1.Text = deliverType.MinMoney1.ToString("0.00");
                TxtReleaseCharge.Text = deliverType.ReleaseCharge.ToString("0.00");
                TxtMinMoney2.Text = deliverType.MinMoney2.ToString("0.00");
                TxtMaxCharge.Text = deliverType.MaxCharge.ToString("0.00");
                TxtMinMoney3.Text = deliverType.MinMoney3.ToString("0.00");
                TxtCharge_Min.Text = deliverType.ChargeMin.ToString("0.00");
                TxtCharge_Max.Text = deliverType.ChargeMax.ToString("0.00");
                TxtCharge_Percent.Text = deliverType.ChargePercent.ToString();
                TaxRateSet.TaxRate = deliverType.IncludeTax;
                TxtTaxRate.Text = deliverType.TaxRate.ToString();

                IList<DeliverChargeInfo> deliverChargeList = DeliverCharge.GetDeliverChargeListByTypeId(deliverType.TypeId);
                // Each charge row fills the textboxes whose IDs end in its area type; for example,
                // AreaType 3 fills TxtCharge_Min3 and the other fields ending in 3. The panel
                // declares these boxes only for types 1, 2, 3 and 5.
                for (int i = 0; i < deliverChargeList.Count; i++)
                {
                    int type;
                    type = deliverChargeList[i].AreaType;
                    // Region-4 rows are not edited here; they appear in GdvAreaType4 instead.
                    if (type != 4)
                    {
                        ((TextBox)PnlChargeType1.FindControl("TxtCharge_Min" + type)).Text = deliverChargeList[i].ChargeMin.ToString("0.00");
                        ((TextBox)PnlChargeType1.FindControl("TxtWeight_Min" + type)).Text = deliverChargeList[i].WeightMin.ToString();
                        ((TextBox)PnlChargeType1.FindControl("TxtCharge_Max" + type)).Text = deliverChargeList[i].ChargeMax.ToString("0.00");
                        ((TextBox)PnlChargeType1.FindControl("TxtChargePerUnit" + type)).Text = deliverChargeList[i].ChargePerUnit.ToString("0.00");
                        ((TextBox)PnlChargeType1.FindControl("TxtWeightPerUnit" + type)).Text = deliverChargeList[i].WeightPerUnit.ToString();
                        // Only region 2 carries an area list in the form, in both the textbox and
                        // the hidden field.
                        if (type == 2)
                        {
                            TxtarrArea.Text = deliverChargeList[i].ArrArea;
                            HdnArrArea.Value=deliverChargeList[i].ArrArea;
                        }
                    }

                }
                GdvAreaType4DataBind(deliverType.TypeId);
            }
        }

        /// <summary>
        /// Binds the region-4 charge rows for the type and then shows the provinces that none of
        /// them covers.
        /// </summary>
        private void GdvAreaType4DataBind(int typeId)
        {
            IList<DeliverChargeInfo> deliverChargeList=DeliverCharge.GetDeliverChargeListByAreaType(typeId, 4);
            GdvAreaType4.DataSource = deliverChargeList;
            GdvAreaType4.DataBind();
            // ArrayList.Remove drops only the first equal entry and does nothing when the name is
            // absent, so repeated or unknown names are harmless.
            ArrayList pList = DeliverCharge.GetProvinceList();
            for (int i = 0; i < deliverChargeList.Count; i++)
            {
                // ArrArea is a comma-separated list of province names; for example, "A,B" removes
                // A and B from the remaining list.
                string[] tmpArr = deliverChargeList[i].ArrArea.Split(',');
                for (int j = 0; j < tmpArr.Length; j++)
                {
                    pList.Remove(tmpArr[j]);
                }
            }
            // The shop's own province never appears in the uncovered list.
            pList.Remove(SiteConfig.ShopConfig.Province);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < pList.Count; i++)
            {
                sb.Append(pList[i].ToString() + ",");
            }
            // When every province is covered, both message labels are hidden.
            if (sb.Length == 0)
            {
                LblChargeMsg1.Visible = false;
                LblChargeMsg2.Visible = false;
                return;
            }
            LblChargeMsg1.Visible = true;
            LblChargeMsg2.Visible = true;
            // Each name was appended with a trailing comma, so the last character is cut; for
            // example, "X,Y," becomes "X,Y".
            LblChargeMsg2.Text = sb.ToString(0, sb.Length - 1);
        }

        protected void RadlChargeType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ShowControls takes, in order, the weight panel, the percentage panel, the
            // release-charge panel, the tax-rate row, the tax-setting row and the fixed-money row.
            // Free and unknown types show only the tax rate, 1 and 2 differ only in which charge
            // panel they show, and 3 shows only the fixed amount.
            switch (RadlChargeType.SelectedValue)
            {
                case "0":
                    ShowControls(false, false, false, true, false, false);
                    break;
                case "1":
                    ShowControls(true, false, true, true, true, false);
                    break;
                case "2":
                    ShowControls(false, true, true, true, true, false);
                    break;
                case "3":
                    ShowControls(false, false, false, false, false, true);
                    break;
                default:
                    ShowControls(false, false, false, true, false, false);
                    break;
            }
        }

        private void ShowControls(bool showPnlChargeType1, bool showPnlChargeType2, 
            bool showPnlReleaseCharge, bool showTaxRate,bool showTaxSetting, bool showFixMoney)
        {
            PnlChargeType1.Visible = showPnlChargeType1;
            PnlChargeType2.Visible = showPnlChargeType2;
            PnlReleaseCharge.Visible = showPnlReleaseCharge;
            TbodyTaxRateSetting.Visible = showTaxSetting;
            TbodyTaxRate.Visible = showTaxRate;
            TbodyFixMoney.Visible = showFixMoney;
        }

        /// <summary>
        /// Returns false at the first textbox whose text, after commas are removed, is neither
        /// empty nor a decimal or whole number; for example, "1,000.50" passes as 1000.50. Only the
        /// panel's direct child controls are checked, and the name, intro and area-list boxes are
        /// skipped.
        /// </summary>
        private bool ValidateControls(Panel panel)
        {
            bool result = true;
            string str;
            foreach (Control c in panel.Controls)
            {
                if (c is TextBox)
                {
                    if (!(c.Equals(TxtTypeName) || c.Equals(TxtIntro)||c.Equals(TxtarrArea)))
                    {
                        str = ((TextBox)panel.FindControl(c.ID)).Text.Replace(",","");
                        if (!(DataValidator.IsDecimal(str) || DataValidator.IsNumber(str)) && !string.IsNullOrEmpty(str))
                        {
                            result = false;
                            break;
                        }
                    }
                }  
            }
            return result;
        }

        protected void BtnSave_Click(object sender, EventArgs e)
        {
            int typeId = 0;
            // A new type takes the next id after the current maximum; in Modify mode the 0 passed
            // on is replaced by the ViewState id inside the save methods.
            if (ViewState["action"].ToString() == "Add")
            {
                typeId = DeliverType.GetMaxTypeId() + 1;
            }
            bool result;
            // Charge type 2 is saved through SaveWithChargeType0, which stores the type-level
            // minimum, maximum and percentage fields.
            switch (RadlChargeType.SelectedValue)
            {
                case "0":
                    result = SaveWithChargeType0(typeId);
                    break;
                case "1":
                    result = SaveWithChargeType1(typeId);
                    break;
                case "2":
                    result = SaveWithChargeType0(typeId);
                    break;
                case "3":
                    result = SaveWithFixMoneyType(typeId);
                    break;
                default:
                    result = false;
                    break;
            }
            if (result)
            {
                BasePage.ResponseRedirect("DeliverTypeManage.aspx");
            }
            else
            {
                WriteErrMsg("添加送货方式失败，请检查输入的数据格式是否有误！");
            }
        }

        /// <summary>
        /// Saves a fixed-value type, but only when the page validators pass; otherwise it returns
        /// false.
        /// </summary>
        private bool SaveWithFixMoneyType(int typeId)
        {
            if (Page.IsValid)
            {
                DeliverTypeInfo deliverType = new DeliverTypeInfo();
                deliverType.TypeId = typeId;
                deliverType.TypeName = TxtTypeName.Text.Trim();
                deliverType.Intro = TxtIntro.Text;
                deliverType.IsDefault = ChkIsDefault.Checked;
                // The tax mode is always set to including tax for this type, whatever TaxRateSet
                // holds.
                deliverType.IncludeTax = Enumerations.TaxRateType.IncludingTax;
                deliverType.ChargeType = DataConverter.CLng(RadlChargeType.SelectedValue);
                deliverType.MinMoney1 = DataConverter.CDecimal(TxtFixMoney.Text.Trim());
                // Modify keeps the stored id and list position; Add uses the id from BtnSave.
                if ((ViewState["action"]).ToString() == "Modify")
                {
                    deliverType.TypeId = DataConverter.CLng(ViewState["typeId"]);
                    deliverType.OrderId = DataConverter.CLng(ViewState["orderId"]);
                    
                    return DeliverType.Update(deliverType);
                }
                else
                {
                    return DeliverType.Add(deliverType);
                }
            }
            return false;
        }

        /// <summary>
        /// Builds the type from every form field, whichever panels are visible, and adds or updates
        /// it according to the ViewState action.
        /// </summary>
        private bool SaveWithChargeType0(int typeId)
        {
            bool result;
            DeliverTypeInfo deliverType = new DeliverTypeInfo();
            deliverType.TypeId = typeId;
            deliverType.TypeName = TxtTypeName.Text;
            deliverType.Intro = TxtIntro.Text;
            deliverType.ChargeType = DataConverter.CLng(RadlChargeType.SelectedValue);
            deliverType.IsDefault = ChkIsDefault.Checked;
            // Each save, including a modification, writes IsDisabled as false, and a new type
            // starts at order 0.
            deliverType.IsDisabled = false;
            deliverType.OrderId = 0;
            deliverType.ReleaseType = DataConverter.CLng(RadlReleaseType.SelectedValue);
            deliverType.MinMoney1 = DataConverter.CDecimal(TxtMinMoney1.Text);
            deliverType.ReleaseCharge = DataConverter.CDecimal(TxtReleaseCharge.Text);
            deliverType.MinMoney2 = DataConverter.CDecimal(TxtMinMoney2.Text);
            deliverType.MaxCharge = DataConverter.CDecimal(TxtMaxCharge.Text);
            deliverType.MinMoney3 = DataConverter.CDecimal(TxtMinMoney3.Text);
            deliverType.ChargeMin = DataConverter.CDecimal(TxtCharge_Min.Text);
            deliverType.ChargeMax = DataConverter.CDecimal(TxtCharge_Max.Text);
            deliverType.ChargePercent = DataConverter.CLng(TxtCharge_Percent.Text);
            deliverType.TaxRate = DataConverter.CDouble(TxtTaxRate.Text);
            deliverType.IncludeTax = TaxRateSet.TaxRate;
            switch (ViewState["action"].ToString())
            {
                case "Modify":
                    // The stored id and order replace the defaults set above, so the update
                    // targets the loaded row.
                    deliverType.TypeId = DataConverter.CLng(ViewState["typeId"]);
                    deliverType.OrderId = DataConverter.CLng(ViewState["orderId"]);
                    result = DeliverType.Update(deliverType);
                    break;
                case "Add":
                    result = DeliverType.Add(deliverType);
                    break;
                // An action other than Add or Modify saves nothing.
                default: 
                    result=false;
                    break;
            }
            
            return result;
        }
        //使用公式运费估算
        private bool SaveWithChargeType1(int typeId)
        {
            // For weight-based charging, all three panels are validated first, then the type is
            // saved through SaveWithChargeType0, and only after that are the region rows updated
            // or created.
            bool result=false;
            string action = string.Empty;
            
            //验证所有控件
            if (!ValidateControls(PnlReleaseCharge))
            {
                return false;
            }
            if (!ValidateControls(PnlChargeType2))
            {
                return false;
            }
            if (!ValidateControls(PnlChargeType1))
            {
                return false;
            }
            //保存送货方式
            if (SaveWithChargeType0(typeId))
            {
                IList<DeliverChargeInfo> deliverChargeList = new List<DeliverChargeInfo>();
                if (ViewState["action"] != null)
                {
                    action = ViewState["action"].ToString();
                    //修改运费
                    if (action == "Modify")
                    {
                        // In Modify mode BtnSave passed 0, so the real id is taken from ViewState
                        // before the rows are loaded.
                        typeId = DataConverter.CLng(ViewState["typeId"]);
                        deliverChargeList = DeliverCharge.GetDeliverChargeListByTypeId(typeId);
                        foreach (DeliverChargeInfo dr in deliverChargeList)
                        {
                            // Region 2 takes its area list from the hidden field, which the client
                            // updates.
                            if (dr.AreaType == 2)
                            {
                                dr.ArrArea = HdnArrArea.Value;
                            }
                            // Region-4 rows keep their stored values and are passed unchanged to
                            // Update.
                            if (dr.AreaType != 4)
                            {
                                dr.ChargeMin = DataConverter.CDecimal(((TextBox)PnlChargeType1.FindControl("TxtCharge_Min" + dr.AreaType)).Text);
                                dr.WeightMin = DataConverter.CDouble(((TextBox)PnlChargeType1.FindControl("TxtWeight_Min" + dr.AreaType)).Text);
                                dr.ChargeMax = DataConverter.CDecimal(((TextBox)PnlChargeType1.FindControl("TxtCharge_Max" + dr.AreaType)).Text);
                                dr.ChargePerUnit = DataConverter.CDecimal(((TextBox)PnlChargeType1.FindControl("TxtChargePerUnit" + dr.AreaType)).Text);
                                dr.WeightPerUnit = DataConverter.CDouble(((TextBox)PnlChargeType1.FindControl("TxtWeightPerUnit" + dr.AreaType)).Text);
                            }
                        }
                        // With no stored rows for regions 1, 2, 3 and 5, the list is emptied here and
                        // the Add branch below creates them instead.
                        if (deliverChargeList.Any(c => c.AreaType != 4))
                        {
                            result = DeliverCharge.Update(deliverChargeList);
                        }
                        else
                        {
                            deliverChargeList = new List<DeliverChargeInfo>();
                        }
                    }
                    
                    //添加运费
                    if (deliverChargeList.Count == 0)
                    {       
                        // The form only covers regions 1, 2, 3 and 5; region-4 rows are added
                        // through the popup.
                        string[] strAreaType = { "1", "2", "3", "5" };
                        for (int i = 0; i < strAreaType.Length; i++)
                        {
                           
                            DeliverChargeInfo deliverCharge = new DeliverChargeInfo();
                            // In Add mode this is the max-plus-one id the type was just saved
                            // with; in Modify mode it is the ViewState id.
                            deliverCharge.DeliverTypeId = typeId;
                            
                            deliverCharge.AreaType = DataConverter.CLng(strAreaType[i]);
                            deliverCharge.ArrArea =strAreaType[i]=="2"?HdnArrArea.Value:string.Empty;
                            deliverCharge.ChargeMin = DataConverter.CDecimal(((TextBox)PnlChargeType1.FindControl("TxtCharge_Min" + strAreaType[i])).Text);
                            deliverCharge.WeightMin = DataConverter.CDouble(((TextBox)PnlChargeType1.FindControl("TxtWeight_Min" + strAreaType[i])).Text);
                            deliverCharge.ChargeMax = DataConverter.CDecimal(((TextBox)PnlChargeType1.FindControl("TxtCharge_Max" + strAreaType[i])).Text);
                            deliverCharge.ChargePerUnit = DataConverter.CDecimal(((TextBox)PnlChargeType1.FindControl("TxtChargePerUnit" + strAreaType[i])).Text);
                            deliverCharge.WeightPerUnit = DataConverter.CDouble(((TextBox)PnlChargeType1.FindControl("TxtWeightPerUnit" + strAreaType[i])).Text);
                            deliverChargeList.Add(deliverCharge);
                        }
                        // All four rows are added in a single call, and its result becomes the
                        // method result.
                        result = DeliverCharge.Add(deliverChargeList); 
                    }
                }
                else
                {
                    // Without a stored action no charge rows are written and the save reports
                    // failure.
                    result = false;
                }
            }
            return result;
        }
        
        /// <summary>
        /// Handles the grid's Del command. CommandArgument is the charge row id, and a successful
        /// delete rebinds the grid, which also recomputes the uncovered provinces.
        /// </summary>
        protected void GdvAreaType4_RowCommand(object sender, CommandEventArgs e)
        {
            if (e.CommandName == "Del")
            {
                bool result;
                result = DeliverCharge.DeleteById(DataConverter.CLng(e.CommandArgument));
                if (result)
                {
                    GdvAreaType4DataBind(DataConverter.CLng(ViewState["typeId"]));
                }
                else
                {
                    WriteErrMsg("操作失败!");
                }
            }
        }

        //添加运费
        protected void BtnAddAreaType4_Click(object sender, EventArgs e)
        {
            
        }
    }
}
