/*
 * Admin page that edits one existing producer record. On the first request it reads ProducerId
 * from the query, loads that record and fills the form. It also stores the id and the original
 * name in hidden fields. On submit it builds a new ProducerInfo from the form and checks the name
 * for duplicates only when it has changed. It then saves the record and, if that succeeds, links
 * files referenced in the intro HTML to the producer. The hidden fields are the only state carried
 * from the load request to the submit request.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using DradeZo.Framework.Common;
using DradeZo.Framework.Controls;
using RequiredFieldValidator = DradeZo.Framework.Controls.RequiredFieldValidator;
using DradeZo.Framework.Controls.Editor;
using DradeZo.Framework.Components;

using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Enumerations;
namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProducerModify : AdminPage
    {
        /// <summary>
        /// Set only when a matching record is found on first load, so it stays unset on postbacks.
        /// </summary>
        protected string m_UploadDir;
        protected ExtendedSiteMapPath SmpNavigator;
        protected TextBox TxtProducerName;
        protected RequiredFieldValidator ValrProducerName;
        protected TextBox TxtProducerShortName;
        protected DatePicker DpkBirthDay;
        protected RegexValidator VdateBirthDay;
        protected TextBox TxtAddress;
        protected TextBox TxtPhone;
        protected TextBox TxtFax;
        protected TextBox TxtPostcode;
        protected RegexValidator VzipTxtPostcode;
        protected TextBox TxtHomepage;
        protected TextBox TxtEmail;
        protected RegexValidator VmailEmail;
        protected RadioButtonList RadlProducerType;
        protected Image ImgProducerPhoto;
        protected FileUploadControl ExtenFileUpload;
        protected PEeditor EditorProducerIntro;

        /// <summary>
        /// These hold the id and original name between requests; the submit handler reads the id
        /// from here, not from the query string.
        /// </summary>
        protected HiddenField HdnProducerId;
        protected HiddenField HdnProducerName;

        protected ExtendedButton BtnSubmit;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Filling the fields only on the first request keeps the user's edits on postback from
            // being overwritten by stored values.
            if (!Page.IsPostBack)
            {
                EditorProducerIntro.IsUpload = "true";
                // The choice list is bound before SelectedValue is set below, so the stored
                // producer type has an item to select.
                Choiceset.DropDownListDataBind("PE_Producer", "ProducerType", RadlProducerType);
                // A value of 0 means no producer was given and leads to the error branch.
                int ProducerId = RequestInt32("ProducerId");
                if (ProducerId != 0)
                {
                    ProducerInfo ProducerInfo = Producer.GetProducerById(ProducerId);
                    if (!ProducerInfo.IsNull)
                    {
                        m_UploadDir = SiteConfig.UploadFilesConfig.UploadDir + "/";
                        HdnProducerId.Value = Convert.ToString(ProducerId);
                        HdnProducerName.Value = ProducerInfo.ProducerName;
                        TxtProducerName.Text = ProducerInfo.ProducerName;
                        TxtProducerShortName.Text = ProducerInfo.ProducerShortName;
                        if (ProducerInfo.BirthDay != null)
                        {
                            // The date is written in year-month-day form, so 5 March 2001 shows as
                            // "2001-03-05"; a null date leaves the picker empty.
                            DpkBirthDay.Text = ProducerInfo.BirthDay.Value.ToString("yyyy-MM-dd");
                        }
                        TxtAddress.Text = ProducerInfo.Address;
                        TxtPhone.Text = ProducerInfo.Phone;
                        TxtFax.Text = ProducerInfo.Fax;
                        TxtPostcode.Text = ProducerInfo.Postcode;
                        TxtHomepage.Text = ProducerInfo.Homepage;
                        TxtEmail.Text = ProducerInfo.Email;
                        EditorProducerIntro.Value = ProducerInfo.ProducerIntro;
                        if (!string.IsNullOrEmpty(ProducerInfo.ProducerPhoto))
                        {
                            // The URL base is the site virtual path plus the upload folder with a
                            // trailing slash ensured, and the stored photo path is resolved
                            // against it; with no photo the image URL is left unset.
                            ImgProducerPhoto.ImageUrl = Utility.ConvertAbsolutePath(SiteConfig.SiteInfo.VirtualPath + VirtualPathUtility.AppendTrailingSlash(SiteConfig.UploadFilesConfig.UploadDir), ProducerInfo.ProducerPhoto);
                        }
                        // The current path is kept in the upload control, so a submit without a
                        // new upload writes the same photo path back.
                        ExtenFileUpload.FilePath = ProducerInfo.ProducerPhoto;
                        RadlProducerType.SelectedValue = Convert.ToString(ProducerInfo.ProducerType);

                    }
                    else
                    {
                        WriteErrMsg("<li>没有找到对应的厂商信息！</li>");
                    }
                }
                else
                {
                    WriteErrMsg("<li>ProducerId不能为空！</li>", "ProducerManage.aspx");
                }
            }
        }
        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            bool CheckRepeat;
            string ProducerName = TxtProducerName.Text;
            if (!string.IsNullOrEmpty(ProducerName))
            {

                ProducerInfo pi = new ProducerInfo();

                // An unchanged name skips the existence check, otherwise the record's own name
                // would count as a duplicate; the comparison is exact, so changing only letter
                // case still triggers the check.
                if (HdnProducerName.Value == ProducerName)
                {
                    CheckRepeat = false;
                }
                else
                {
                    CheckRepeat = Producer.ProducerNameExists(ProducerName);
                }
                if (CheckRepeat == false)
                {
                    // Every field of the new ProducerInfo comes from the form, and the id comes
                    // from the hidden field set at load.
                    pi.ProducerId = DataConverter.CLng(HdnProducerId.Value);
                    pi.ProducerName = ProducerName;
                    pi.ProducerShortName = TxtProducerShortName.Text;
                    pi.BirthDay = DataConverter.CDate(DpkBirthDay.Text);
                    pi.Address = TxtAddress.Text;
                    pi.Phone = TxtPhone.Text;
                    pi.Fax = TxtFax.Text;
                    pi.Postcode = TxtPostcode.Text;
                    pi.Homepage = TxtHomepage.Text;
                    pi.Email = TxtEmail.Text;
                    pi.ProducerIntro = EditorProducerIntro.Value;
                    pi.ProducerPhoto = ExtenFileUpload.FilePath;
                    pi.ProducerType = DataConverter.CLng(RadlProducerType.SelectedValue);
                    // The update depends on the id taken from the hidden field to find the record.
                    bool Success = Producer.Update(pi);
                    if (Success)
                    {
                        // File relations are recorded only after a successful update and only when
                        // the intro has content.
                        if (!string.IsNullOrEmpty(pi.ProducerIntro))
                        {
                            Files.AddInfoFilesRelation(pi.ProducerId, InfoFileRelation.Producer, pi.ProducerIntro);
                        }
                        WriteSuccessMsg("修改厂商成功", "ProducerManage.aspx");
                    }
                    else
                    {
                        WriteErrMsg("修改厂商数据失败！", "");
                    }
                }
                else
                {
                    WriteErrMsg("数据库中已经存在此厂商！", "");
                }
            }
            else
            {
                WriteErrMsg("厂商名称不能为空！", "");
            }
        }
    }
}
