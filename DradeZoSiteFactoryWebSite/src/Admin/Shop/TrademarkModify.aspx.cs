/*
 * Edits an existing trademark chosen by the TrademarkId query parameter. The first request fills
 * the producer list (with a leading blank entry) and the type options, then loads the record into
 * the form. It stores the id and original name in hidden fields. On save, the name is checked for
 * duplicates only when it changed. A TrademarkInfo carrying the hidden id is passed to
 * Trademark.Update. A photo path, when present, is again recorded as a file relation.
 */
using System;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.AccessManage;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.ModelControls;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Enumerations;
using System.Web;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    [Control("Admin/Shop/ControlAdmin/ucShopAdminMenu.ascx", "TrademarkModify")]
    /// <summary>
    /// 商城 - 品牌设置
    /// </summary>
    public partial class TrademarkModify : AdminPage
    {
        #region 构件声明
        /// <summary>
        /// 隐藏域 上传目录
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
        /// FileUploadControl
        /// </summary>
        protected FileUploadControl ExtenFileUpload;
        /// <summary>
        /// 品牌简介
        /// </summary>
        protected DradeZo.Framework.Controls.Editor.PEeditor EditorTrademarkIntro;

        /// <summary>
        /// 隐藏域 HdnTrademarkId
        /// </summary>
        protected HiddenField HdnTrademarkId;

        /// <summary>
        /// 隐藏域 HdnTrademarkName
        /// </summary>
        protected HiddenField HdnTrademarkName;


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
            if (!Page.IsPostBack)
            {
                // The id is read from the query string only here. Later steps use HdnTrademarkId
                // instead.
                int trademarkId = RequestInt32("TrademarkId");
                DropProducerId.DataSource = Producer.GetList();
                DropProducerId.DataBind();
                ListItem item = new ListItem();
                // A blank entry with value "0" goes first, so a trademark whose ProducerId is 0
                // has an item to select.
                item.Value = "0";
                item.Text  = "";
                DropProducerId.Items.Insert(0, item);
                // The type options come from Choiceset for the PE_Trademark table's TrademarkType
                // field, so SelectedValue below can match a stored type.
                Choiceset.DropDownListDataBind("PE_Trademark", "TrademarkType", RadlTrademarkType);

                TrademarkInfo modelTrademark = Trademark.GetTrademarkById(trademarkId); //根据品牌ID获取品牌设置

                // When no record matches the id, an error is shown and the form stays empty.
                if (!modelTrademark.IsNull)
                {
                    m_UploadDir = SiteConfig.SiteOption.UploadDir + "/";
                    // The hidden fields carry the id and the original name across the postback to
                    // BtnSubmit_Click.
                    HdnTrademarkId.Value = trademarkId.ToString();
                    HdnTrademarkName.Value = modelTrademark.TrademarkName;
                    ChkIsElite.Checked = modelTrademark.IsElite;
                    TxtTrademarkName.Text = modelTrademark.TrademarkName;
                    // Example: a stored ProducerId of 0 selects the blank entry inserted above.
                    DropProducerId.SelectedValue = modelTrademark.ProducerId.ToString();
                    RadlTrademarkType.SelectedValue = modelTrademark.TrademarkType.ToString();
                    EditorTrademarkIntro.Value  = modelTrademark.TrademarkIntro;
                    if (!string.IsNullOrEmpty(modelTrademark.TrademarkPhoto))
                    {
                        // The image URL joins the site's virtual path, the upload directory with a
                        // trailing slash, and the stored relative photo path.
                        ImgTrademarkPhoto.ImageUrl =
                            Utility.ConvertAbsolutePath(
                                SiteConfig.SiteInfo.VirtualPath + VirtualPathUtility.AppendTrailingSlash(SiteConfig.SiteOption.UploadDir),
                                modelTrademark.TrademarkPhoto);
                    }
                    // The upload control starts with the stored photo path, so the path read back
                    // on save is the current photo unless a new one replaces it.
                    ExtenFileUpload.FilePath = modelTrademark.TrademarkPhoto;
                }
                else
                {
                    this.WriteErrMsg("<li>未找到对应的品牌信息</li>");
                }
            }
        }
        /// <summary>
        /// 保存
        /// </summary>
        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            bool isExists;
            string trademarkName = TxtTrademarkName.Text;
            if (!string.IsNullOrEmpty(trademarkName))
            {
                TrademarkInfo modelTrademark = new TrademarkInfo();

                // An unchanged name skips the duplicate check, because the record's own name would
                // otherwise count as existing. Example: original "A" kept as "A" passes. A change
                // to a name another trademark already has fails.
                if (HdnTrademarkName.Value == trademarkName)
                    isExists = false;
                else
                    isExists = Trademark.TrademarkNameExists(trademarkName);

                if (isExists == false)
                {
                    // The id comes from the hidden field set on first load, so Update targets the
                    // record that was loaded.
                    modelTrademark.TrademarkId = DataConverter.CLng(HdnTrademarkId.Value);
                    modelTrademark.TrademarkName = trademarkName;
                    modelTrademark.ProducerId = DataConverter.CLng(DropProducerId.SelectedValue);
                    modelTrademark.IsElite = ChkIsElite.Checked;
                    modelTrademark.TrademarkType = DataConverter.CLng(RadlTrademarkType.SelectedValue);
                    modelTrademark.TrademarkPhoto = ExtenFileUpload.FilePath;
                    modelTrademark.TrademarkIntro = EditorTrademarkIntro.Value;

                    bool blnUpdate = Trademark.Update(modelTrademark);
                    if (blnUpdate == true)
                    {
                        // As on add, a file relation is recorded only when a photo path is
                        // present.
                        if (!string.IsNullOrEmpty(modelTrademark.TrademarkPhoto))
                        {
                            Files.AddInfoFilesRelation(modelTrademark.TrademarkId, InfoFileRelation.Trademark,
                                                       modelTrademark.TrademarkPhoto);
                        }
                        this.WriteSuccessMsg("修改品牌成功！", "TrademarkManage.aspx");
                    }
                    else
                    {
                        this.WriteErrMsg("修改品牌数据失败！", "");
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
