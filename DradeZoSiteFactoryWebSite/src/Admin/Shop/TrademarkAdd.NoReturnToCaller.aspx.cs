/*
 * Adds a new trademark (brand). The first request fills the producer drop-down and may preselect a
 * producer from the query string. On save, the name must be non-empty and not already stored. A
 * TrademarkInfo is then built from the form and passed to Trademark.Add. After a successful add,
 * an uploaded photo is recorded as a file relation, and the user is sent to the producer list or
 * the trademark list depending on the referring URL.
 */
using System;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.AccessManage;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.ModelControls;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Enumerations;
namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    [Control("Admin/Shop/ControlAdmin/ucShopAdminMenu.ascx", "TrademarkAdd")]
    /// <summary>
    /// 商城 - 品牌设置
    /// </summary>
    public partial class TrademarkAdd : AdminPage
    {
        #region 构件声明
        /// <summary>
        /// 隐藏域
        /// </summary>
        protected string m_UploadDir;


        /// <summary>
        /// Smp 导航
        /// </summary>
        protected ExtendedSiteMapPath SmpNavigator;
     
        /// <summary>
        /// 子品牌名称
        /// </summary>
        protected TextBox TxtTrademarkName;
        /// <summary>
        /// 子品牌名称 验证
        /// </summary>
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrTrademarkName;
       
        /// <summary>
        /// 品牌种类DropDown
        /// </summary>
        protected DropDownList DropProducerId;
        /// <summary>
        /// 是否推荐
        /// </summary>
        protected CheckBox ChkIsElite;

        /// <summary>
        /// 品牌种类RadioButtonList
        /// </summary>
        protected RadioButtonList RadlTrademarkType;
        /// <summary>
        /// 旗帜图片
        /// </summary>
        protected Image ImgTrademarkPhoto;
        /// <summary>
        /// FileUpload
        /// </summary>
        protected FileUploadControl ExtenFileUpload;
        /// <summary>
        /// 品牌简介
        /// </summary>
        protected Framework.Controls.Editor.PEeditor EditorTrademarkIntro;
        /// <summary>
        /// 保存
        /// </summary>
        protected ExtendedButton BtnSubmit;
        #endregion
        /// <summary>
        /// 页面装载
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks skip rebinding, so the drop-down keeps the producer the user picked.
            if (Page.IsPostBack)
            {
                return;
            }
            else
            {
                // The upload directory is set only on the first request, with a slash appended to
                // the configured directory.
                m_UploadDir = SiteConfig.SiteOption.UploadDir + "/";
                DropProducerId.DataSource = Producer.GetList();
                DropProducerId.DataBind();
                // Preselects the producer whose id came in the ProducerId query parameter.
                DropProducerId.SelectedValue = RequestString("ProducerId");
               }
        }
        /// <summary>
        /// 保存
        /// </summary>
        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            bool isExists;
            string trademarkName = TxtTrademarkName.Text;
            // An empty name stops here before any database call and shows an error instead.
            if (!string.IsNullOrEmpty(trademarkName))
            {
                TrademarkInfo modelTrademark = new TrademarkInfo();

                // The duplicate check runs before the model is filled. An existing name ends with
                // an error and no insert.
                isExists = Trademark.TrademarkNameExists(trademarkName);
                if (isExists == false)
                {

                    modelTrademark.TrademarkName = trademarkName;
                    // Selected values are posted as strings and converted with DataConverter.CLng
                    // into the numeric ProducerId and TrademarkType.
                    modelTrademark.ProducerId = DataConverter.CLng(DropProducerId.SelectedValue);
                    modelTrademark.IsElite = ChkIsElite.Checked;
                    modelTrademark.TrademarkType = DataConverter.CLng(RadlTrademarkType.SelectedValue);
                    // FilePath holds whatever the upload control has. It can be empty when no
                    // photo was uploaded.
                    modelTrademark.TrademarkPhoto = ExtenFileUpload.FilePath;
                    modelTrademark.TrademarkIntro = EditorTrademarkIntro.Value;

                    bool blnAdd = Trademark.Add(modelTrademark);
                    if (blnAdd == true)
                    {
                        // A file relation is added only when a photo path exists, linking that
                        // file to this trademark's id.
                        if (!string.IsNullOrEmpty(modelTrademark.TrademarkPhoto))
                        {
                            Files.AddInfoFilesRelation(modelTrademark.TrademarkId, InfoFileRelation.Trademark,
                                                       modelTrademark.TrademarkPhoto);
                        }
                        // The submit is a postback, so the referrer is normally this page's own
                        // URL. It therefore contains "ProducerId" when the page was opened from a
                        // producer link, and the user returns to ProducerManage.aspx.
                        if (Request.UrlReferrer != null && Request.UrlReferrer.ToString().Contains("ProducerId"))
                        {
                            this.WriteSuccessMsg("添加品牌成功！", "ProducerManage.aspx");
                        }
                        else
                        {
                            this.WriteSuccessMsg("添加品牌成功！", "TrademarkManage.aspx");
                        }
                    }
                    else
                    {
                        this.WriteErrMsg("添加品牌失败！", "");
                    }
                }
                else
                {
                    this.WriteErrMsg("数据库中已经存在此品牌！", "");
                }
            }
            else
            {
                this.WriteErrMsg("品牌名称不能为空！", "");
            }
        }
       

    }
}
