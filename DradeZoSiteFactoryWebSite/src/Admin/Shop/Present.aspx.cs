/*
 * Edits a single present or credit-product record in the admin shop. Page_Load reads the Type
 * query value on every request and copies the type and its display name into hidden fields, so
 * postbacks keep them. On the first load it sets up labels and which rows are visible. When Action
 * is Modify with a positive ID, it also loads the record, caches it in ViewState and fills the
 * controls. BtnSave_Click checks that the product number is unique, then either builds a new
 * PresentInfo or reuses the cached one and fills it through FillInfo. It then saves through
 * Bll.Shop.Present, links the image files and redirects to PresentManager.aspx with the same Type.
 * The two checkbox lists are stored as flag values built by bitwise OR.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class Present : AdminPage
    {
        /// <summary>
        /// Raw colspan value as set by markup or code; the ColspanControl getter wraps it as an
        /// HTML attribute.
        /// </summary>
        private string m_ColspanControl;
        protected string m_TypeName;

        /// <summary>
        /// 控件开始和结束的Colspan属性值的HTML代码
        /// </summary>
        public string ColspanControl
        {
            // With a value of "3" this returns colspan="3"; with null or empty it returns an empty
            // string, so markup can output it unconditionally.
            get
            {
                if (!String.IsNullOrEmpty(m_ColspanControl))
                    return "colspan=\"" + m_ColspanControl + "\"";

                return String.Empty;
            }
            set { m_ColspanControl = value; }
        }

        /// <summary>
        /// 路径导航
        /// </summary>
        protected ExtendedSiteMapPath SmpNavigator;

        protected ScriptManager ScriptManager1;
        protected TextBox TxtProductName;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrUnit;
        protected CheckBoxList ChklCharacter;
        protected HtmlTableRow TdCreditProductProperty;
        protected CheckBoxList ChklCreditProductProperty;
        protected DradeZo.SiteFactory.WebSite.Controls.Shop.ProductNumBuilder ProductNumPick;
        protected TextBox TxtPrice_Market;
        protected DradeZo.Framework.Controls.RegexValidator VpnumPrice_Market;
        protected HtmlTableRow TdPrice;
        protected TextBox TxtPrice;
        protected DradeZo.Framework.Controls.RegexValidator VpnumPrice;
        protected HtmlTableRow TdNeedCredits;
        protected TextBox TxtNeedCredits;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrNeedCredits;
        protected DradeZo.Framework.Controls.RegexValidator VpnumCredits;
        protected DradeZo.SiteFactory.WebSite.Controls.Shop.ProductUnitPicker ProductUnit1;
        protected TextBox TxtStocks;
        protected System.Web.UI.WebControls.CompareValidator ValcStocks;
        protected RadioButtonList RadlStocksProject;
        protected TextBox TxtAlarmNum;
        protected System.Web.UI.WebControls.CompareValidator ValcAlarmNum;
        protected TextBox TxtWeight;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
        protected TextBox TxtServiceTerm;
        protected DropDownList DropServiceTermUnit;
        protected System.Web.UI.WebControls.CompareValidator ValcServiceTerm;
        protected HtmlGenericControl tbDownload;
        protected TextBox TxtDownloadUrl;
        protected TextBox TxtRemark;
        protected TextBox TxtPresentIntro;
        protected System.Web.UI.WebControls.CustomValidator ValxPresenttIntro;
        protected DradeZo.Framework.Controls.Editor.PEeditor PresentExplain;
        protected DradeZo.SiteFactory.WebSite.Controls.Shop.PresentPic PresentPic1;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnSave;
        protected HiddenField HdnAction;
        protected HiddenField HdnPresentNum;
        protected HiddenField HdnPresentType;
        protected HiddenField HdnTypeName;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Parsed from the query string on every request, including postbacks, and mirrored
            // into HdnPresentType, which FillInfo later reads back.
            var type = (PresentType) RequestInt32("Type");
            // The "D" format writes the enum's underlying integer as plain digits, which
            // DataConverter.CLng parses back in FillInfo.
            HdnPresentType.Value = ((int) type).ToString("D");
            m_TypeName = Bll.Shop.Present.GetPresentTypeName(type);
            HdnTypeName.Value = m_TypeName;

            // One-time setup; on postbacks the controls keep their posted values and ViewState
            // holds the loaded record.
            if (!IsPostBack)
            {
                ValrUnit.ErrorMessage = m_TypeName + "名称不能为空！";
                Page.Title = m_TypeName + "添加/修改";
                // The price row is shown only for the Present type, and the credit property and
                // credits rows only for CreditProduct.
                TdPrice.Visible = (type == PresentType.Present);
                TdCreditProductProperty.Visible = TdNeedCredits.Visible = (type == PresentType.CreditProduct);

                // Only credit products change the breadcrumb; a missing Action counts as Add.
                if (type == PresentType.CreditProduct)
                    SmpNavigator.CurrentNode = (RequestString("Action", "Add") == "Add" ? "添加" : "修改") + "积分商品";

                // Wires the third character checkbox (index 2) to the client SetDownload handler,
                // so the list must have at least three items.
                ChklCharacter.Items[2].Attributes.Add("onclick", "SetDownload()");

                HdnAction.Value = RequestString("Action", "Add");
                int presentId = RequestInt32("ID");

                // Only Modify with a positive ID loads data; any other combination leaves empty
                // fields for adding.
                if (HdnAction.Value == "Modify" && presentId > 0)
                {
                    // Stock cannot be edited on this form; the tooltip sends the user to stock
                    // management instead.
                    TxtStocks.Enabled = false;
                    TxtStocks.ToolTip = "修改库存请到“库存管理”进行操作！";

                    PresentInfo info = Bll.Shop.Present.GetPresentById(presentId);

                    // IsNull false means a record was found; otherwise nothing is filled in or
                    // cached.
                    if (info.IsNull == false)
                    {
                        // BtnSave_Click updates this cached object when modifying, so columns the
                        // form never touches keep their stored values; PresentInfo must therefore
                        // be serializable for ViewState.
                        ViewState["info"] = info;

                        TxtProductName.Text = info.PresentName;
                        ProductNumPick.ProductNum = info.PresentNum;
                        // Keeps the number as loaded, so the save step runs the duplicate check
                        // only when the number was changed.
                        HdnPresentNum.Value = info.PresentNum;
                        TxtPrice.Text = info.Price.ToString("0.00");
                        TxtNeedCredits.Text = info.NeedCredits.ToString();
                        TxtPrice_Market.Text = info.PriceMarket.ToString("0.00");
                        ProductUnit1.ProductUnit = info.Unit;
                        TxtStocks.Text = info.Stocks.ToString();
                        TxtAlarmNum.Text = info.AlarmNum.ToString();
                        TxtWeight.Text = info.Weight.ToString();
                        TxtServiceTerm.Text = info.ServiceTerm.ToString();
                        DropServiceTermUnit.SelectedValue = ((int) info.ServiceTermUnit).ToString("D");

                        TxtPresentIntro.Text = info.PresentIntro;
                        PresentExplain.Value = info.PresentExplain;
                        RadlStocksProject.SelectedValue = ((int) info.StocksProject).ToString();

                        // Each checkbox value is read as a ProductCharacter flag and checked when
                        // CharacterIsExists finds it in the stored combination.
                        foreach (ListItem item in ChklCharacter.Items)
                        {
                            item.Selected = Bll.Shop.Product.CharacterIsExists(info.ProductCharacter,
                                                                               (ProductCharacter)
                                                                               DataConverter.CLng(item.Value));
                            // The checkbox with value "4" marks downloadable items; when set, the
                            // download URL and remark are loaded and tbDownload is shown by
                            // clearing its display style.
                            if (item.Value == "4" && item.Selected)
                            {
                                TxtDownloadUrl.Text = info.DownloadUrl;
                                TxtRemark.Text = info.Remark;

                                tbDownload.Style.Add("display", "");
                            }
                        }

                        foreach (ListItem item in ChklCreditProductProperty.Items)
                        {
                            // Bitwise AND test: a box with value 2 is checked for a stored value
                            // of 3 (3 & 2 = 2) and left unchecked for 1 (1 & 2 = 0).
                            item.Selected = ((int) info.CreditProductProperty & DataConverter.CLng(item.Value)) > 0;
                        }

                        PresentPic1.SetPresentPic(info);
                    }
                }
            }
        }

        protected void BtnSave_Click(object sender, EventArgs e)
        {
            // Nothing is saved while any validator on the page has failed.
            if (IsValid == false)
                return;

            PresentInfo info;
            // HdnAction was set from the Action query string on the first load and is posted back,
            // so it chooses between insert and update.
            if (HdnAction.Value == "Add")
            {
                // Compares the trimmed number against existing records.
                if (Bll.Shop.Present.CheckSamePresentNum(ProductNumPick.ProductNum.Trim()))
                {
                    WriteErrMsg("已存在相同" + HdnTypeName.Value + "编号，请重新填写！");
                }

                info = new PresentInfo();

                FillInfo(info);

                // After a successful insert, the image files are linked to info.PresentId, and the
                // user is sent back to the list for the same Type.
                if (Bll.Shop.Present.AddPresent(info))
                {
                    AddInfoFilesRelation(info);
                    WriteSuccessMsg(HdnTypeName.Value + "添加成功！", "PresentManager.aspx?Type=" + HdnPresentType.Value);
                }
                else
                    WriteErrMsg(HdnTypeName.Value + "添加失败！");
            }
            else
            {
                // 当编号修改了
                if (String.Compare(HdnPresentNum.Value, ProductNumPick.ProductNum.Trim()) != 0 &&
                    Bll.Shop.Present.CheckSamePresentNum(ProductNumPick.ProductNum.Trim()))
                {
                    WriteErrMsg("已存在相同" + HdnTypeName.Value + "编号，请重新填写！");
                }

                // Reuses the object cached during the first load rather than a new one, so the
                // update keeps the fields that are not on the form.
                info = ViewState["info"] as PresentInfo;
                FillInfo(info);

                if (Bll.Shop.Present.UpdatePressent(info))
                {
                    AddInfoFilesRelation(info);

                    WriteSuccessMsg(HdnTypeName.Value + "更新成功！",
                                    "PresentManager.aspx?Type=" + HdnPresentType.Value);
                }
                else
                    WriteErrMsg(HdnTypeName.Value + "更新失败！");
            }
        }

        /// <summary>
        /// Records the picture and thumbnail paths as files related to this record under
        /// InfoFileRelation.ProductPresent; an empty path is skipped, and when both are set, both
        /// are added.
        /// </summary>
        private static void AddInfoFilesRelation(PresentInfo info)
        {
            if (!String.IsNullOrEmpty(info.PresentPic))
                Bll.Accessories.Files.AddInfoFilesRelation(info.PresentId, InfoFileRelation.ProductPresent,
                                                                 info.PresentPic);
            if (!String.IsNullOrEmpty(info.PresentThumb))
                Bll.Accessories.Files.AddInfoFilesRelation(info.PresentId, InfoFileRelation.ProductPresent,
                                                                 info.PresentThumb);
        }

        /// <summary>
        /// Copies every form value onto info; a null info is left untouched and nothing happens.
        /// </summary>
        private void FillInfo(PresentInfo info)
        {
            if (info != null)
            {
                info.PresentName = TxtProductName.Text.Trim();
                info.PresentNum = ProductNumPick.ProductNum.Trim();

                info.ServiceTerm = DataConverter.CLng(TxtServiceTerm.Text);
                info.ServiceTermUnit = (ServiceTermUnit) DataConverter.CLng(DropServiceTermUnit.SelectedValue);

                // Starts from no flags and ORs in each checked box; checking boxes with values 1
                // and 4 gives 5.
                var character = (ProductCharacter) 0;
                foreach (ListItem item in ChklCharacter.Items)
                {
                    if (item.Selected)
                        character |= (ProductCharacter) DataConverter.CLng(item.Value);
                }
                // The same OR accumulation as for the characters, applied to the credit-product
                // properties.
                var creditProductProperty = (CreditProductProperty) 0;
                foreach (ListItem item in ChklCreditProductProperty.Items)
                {
                    if (item.Selected)
                        creditProductProperty |= (CreditProductProperty) DataConverter.CLng(item.Value);
                }

                info.ProductCharacter = character;
                info.CreditProductProperty = creditProductProperty;
                info.Stocks = DataConverter.CLng(TxtStocks.Text);
                info.AlarmNum = DataConverter.CLng(TxtAlarmNum.Text);
                info.Unit = ProductUnit1.ProductUnit;
                info.Weight = DataConverter.CDouble(TxtWeight.Text);
                info.Price = DataConverter.CDecimal(TxtPrice.Text);
                info.NeedCredits = DataConverter.CLng(TxtNeedCredits.Text);
                // The type comes from the hidden field written in Page_Load, not directly from the
                // request.
                info.PresentType = (PresentType) DataConverter.CLng(HdnPresentType.Value);
                info.PriceMarket = DataConverter.CDecimal(TxtPrice_Market.Text);

                string dir = SiteConfig.UploadFilesConfig.UploadDir;
                // InputTime is reset to the current time on every save, including modifications.
                info.InputTime = DateTime.Now;

                // The picture control writes its own image fields onto info, which
                // AddInfoFilesRelation reads after saving.
                PresentPic1.GetPresentPic(info);

                info.DownloadUrl = TxtDownloadUrl.Text;
                info.Remark = TxtRemark.Text;
                info.PresentIntro = TxtPresentIntro.Text;
                info.PresentExplain = PresentExplain.Value;
                info.StocksProject = (StocksProject) DataConverter.CLng(RadlStocksProject.SelectedValue);
            }
        }
    }
}
