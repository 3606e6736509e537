/*
 * Popup form that adds or edits one delivery-charge rule for a delivery type. A rule holds the
 * minimum charge and weight, the charge per weight unit, the maximum charge and the provinces it
 * covers. Page_Load stores Action, along with the delivery type id or record id, in view state,
 * binds the province list and, when editing, fills the boxes. BtnSave_Click checks the numbers and
 * the province choice, then builds the record with CreateInfo and saves it. On success it tells
 * the opening window to post back and closes itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.ExtendedControls;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class DeliverChargeUI : AdminPage
    {
        protected HtmlForm form1;
        protected ListBox LstArrArea;
        protected TextBox TxtChargeMin;
        protected TextBox TxtWeightMin;
        protected TextBox TxtWeightPerUnit;
        protected TextBox TxtChargePerUnit;
        protected TextBox TxtChargeMax;
        protected ExtendedButton BtnSave;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                string act = RequestString("Action");
                // With no Action the form still shows, but saving is disabled.
                if (string.IsNullOrEmpty(act))
                {
                    BtnSave.Enabled = false;
                }
                else
                {
                    this.ViewState["action"] = act;

                    switch (act)
                    { 
                        case "Add":
                            //新增时，action的QueryString指定要新增到的DeliverType的Id
                            int deliverTypeId = RequestInt32("DeliverTypeID");
                            // A zero or negative DeliverTypeID disables saving and returns before
                            // the province list is bound.
                            if (deliverTypeId <= 0)
                            {
                                BtnSave.Enabled = false;
                                return;
                            }
                            else
                            {
                                ViewState["deliverTypeId"] = deliverTypeId;

                                //递送范围为指定省份，则需绑定省列表
                                LstArrArea.DataSource = DeliverCharge.GetProvinceList(deliverTypeId);
                                LstArrArea.DataBind();
                            }

                            break;
                        
                        case "Modify":

                            // In Modify mode the Id query value names the charge record; a
                            // non-positive id disables saving.
                            int id = RequestInt32("Id");
                            if (id <= 0)
                            {
                                BtnSave.Enabled = false;
                                return;
                            }
                            else
                            {
                                //递送范围为指定省份，则需绑定省列表
                                LstArrArea.DataSource = DeliverCharge.GetProvinceList();
                                // Here the list comes from GetProvinceList without a delivery type
                                // id, unlike the Add case.
                                LstArrArea.DataBind();

                                this.ViewState["id"] = id;
                                DeliverChargeInfo info = DeliverCharge.GetDeliverChargeById(id);

                                //如果是修改，需将deliverTypeId也存入ViewState中用于新增数据时传入
                                ViewState["deliverTypeId"] = info.DeliverTypeId;
                                // Amounts use "N2", two decimals with group separators, so under
                                // comma grouping 1234.5 shows as "1,234.50"; ValidateControls
                                // strips the commas before checking.
                                TxtChargeMin.Text = info.ChargeMin.ToString("N2");
                                TxtWeightMin.Text = info.WeightMin.ToString();
                                TxtChargePerUnit.Text = info.ChargePerUnit.ToString("N2");
                                TxtWeightPerUnit.Text = info.WeightPerUnit.ToString();
                                TxtChargeMax.Text = info.ChargeMax.ToString("N2");

                                // Must run after the list is bound, because it only selects items
                                // that already exist.
                                SetArrArea(info.ArrArea);
                            }
                            break;
                    }
                }
            }
        }

        //验证控件中的值是否符合系统要求
        private bool ValidateControls()
        { 
            bool result = true;

            // Only TextBox controls sitting directly in the form's control collection are visited.
            // The loop stops at the first value that is neither decimal nor number.
            foreach (Control ctl in this.Page.Form.Controls)
            {
                if (ctl.GetType() == typeof(TextBox))
                {
                    string val = ((TextBox)ctl).Text.Replace(",", "");
                    if (!DataValidator.IsDecimal(val) && !DataValidator.IsNumber(val))
                    {
                        result = false;
                        break;
                    }
                }
            }

            return result;
        }

        protected void BtnSave_Click(object sender, EventArgs e)
        {
            // Checks run in order: number format first, then at least one province. Each failure
            // writes an error and returns without saving.
            if (!this.ValidateControls())
            {
                this.WriteErrMsg("输入的值格式有误！");
                return;
            }
            else if (this.LstArrArea.GetSelectedIndices().Length == 0)
            {
                this.WriteErrMsg("请指定省份！");
                return;
            }
            else
            {
                bool result;
                DeliverChargeInfo info = this.CreateInfo();
                // The mode comes from view state set on the first load; an unknown value makes
                // result false and shows the failure message.
                switch (this.ViewState["action"].ToString())
                {
                    case "Add":
                        info.DeliverTypeId = Convert.ToInt32(ViewState["deliverTypeId"]);
                        result = DeliverCharge.Add(info);
                        break;
                    case "Modify":
                        info.Id = Convert.ToInt32(ViewState["id"]);
                        result = DeliverCharge.Update(info);
                        break;
                    default:
                        result = false;
                        break;
                }

                if (result)
                {
                    // Triggers a postback in the opener with 'DeliverCharge_PostBack' as the event
                    // target, then closes this popup; this needs the page to have been opened by
                    // another window.
                    string sendUpdateRequest = @"<script> window.opener.__doPostBack('DeliverCharge_PostBack',''); window.close(); </script>";
                    this.Response.Write(sendUpdateRequest);
                }
                else
                { 
                    this.WriteErrMsg("操作失败！");
                }
            }
        }

        //创建一个符合需求结构的DeliverChargeInfo实例(不含DeliverTypeId、Id属性)
        private DeliverChargeInfo CreateInfo()
        {
            // AreaType is fixed at 4 for every record built here. The boxes are parsed with
            // Convert.ToDecimal and float.Parse only after ValidateControls has passed.
            DeliverChargeInfo info = new DeliverChargeInfo()
            {
                ArrArea = this.GetArrArea(),
                AreaType = 4,
                ChargeMin = Convert.ToDecimal(TxtChargeMin.Text),
                WeightMin = float.Parse(TxtWeightMin.Text),
                ChargePerUnit = Convert.ToDecimal(TxtChargePerUnit.Text),
                WeightPerUnit = float.Parse(TxtWeightPerUnit.Text),
                ChargeMax = Convert.ToDecimal(TxtChargeMax.Text)
            };

            return info;
        }

        //获取ArrArea属性的值
        private string GetArrArea()
        {
            // Joins the values of the selected provinces with commas, so selections with values 11
            // and 12 give "11,12". The trailing comma is removed, and no selection gives an empty
            // string.
            StringBuilder bldr = new StringBuilder();
            int[] idxArr = LstArrArea.GetSelectedIndices();
            for (int i = 0; i < idxArr.Length; i++)
            {
                bldr.Append(LstArrArea.Items[idxArr[i]].Value + ",");
            }

            if (bldr.Length > 0)
            {
                bldr.Remove(bldr.Length - 1, 1);
            }

            return bldr.ToString();
        }

        //设置ArrArea属性的值
        private void SetArrArea(string arrArea)
        {
            // Splits the stored comma list and selects each list item whose text equals an entry;
            // entries with no matching item are skipped.
            string[] arr = arrArea.Split(new char[] { ',' });
            for (int i = 0; i < arr.Length; i++)
            {
                if (LstArrArea.Items.FindByText(arr[i]) != null)
                {
                    LstArrArea.Items.FindByText(arr[i]).Selected = true;
                }
            }
        }
    }
}
