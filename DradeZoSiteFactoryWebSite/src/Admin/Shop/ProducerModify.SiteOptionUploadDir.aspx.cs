/*
 * Edits an existing producer. On the first request it loads the record for the requested
 * ProducerId and fills the form with its values. The id and the original name are kept in hidden
 * fields, which the submit handler reads back. On submit, the duplicate-name lookup runs only when
 * the name has changed. The handler then rebuilds a ProducerInfo with the stored id, saves it with
 * Producer.Update and, if the intro is not empty, records the intro's file relation.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 修改厂商
    /// </summary>
    public partial class ProducerModify : AdminPage
    {
        /// <summary>
        /// As on the add page, this is set only on the first request, and only when the record is
        /// found.
        /// </summary>
        protected String m_UploadDir;

        protected void Page_Load(object sender, EventArgs e)
        {

            if (!this.Page.IsPostBack)
            {
                Int32 producerId = BasePage.RequestInt32("ProducerId");
                // An id of 0 counts as missing and produces an error linking back to
                // ProducerManage.aspx.
                if (producerId!=0)
                {
                    ProducerInfo info = Producer.GetProducerById(producerId);
                    // A missing record is reported through IsNull on the returned object, not
                    // through a null reference.
                    if (!info.IsNull)
                    {
                        this.m_UploadDir = SiteConfig.SiteOption.UploadDir + "/";
                        // These hidden fields carry the id and the original name across the
                        // postback; BtnSubmit_Click depends on both of them.
                        HdnProducerId.Value = Convert.ToString(producerId);
                        HdnProducerName.Value = info.ProducerName;
                        TxtProducerName.Text = info.ProducerName;
                        TxtProducerShortName.Text = info.ProducerShortName;
                        // BirthDay is nullable and is shown as four-digit year, month and day; a
                        // null value leaves the picker blank.
                        if (info.BirthDay != null) { DpkBirthDay.Text = info.BirthDay.Value.ToString("yyyy-MM-dd"); }
                        TxtAddress.Text = info.Address;
                        TxtPhone.Text = info.Phone;
                        TxtFax.Text = info.Fax;
                        TxtPostcode.Text = info.Postcode;
                        TxtHomepage.Text = info.Homepage;
                        TxtEmail.Text = info.Email;
                        EditorProducerIntro.Value = info.ProducerIntro;
                        // The preview is set only when a photo path exists, and it is resolved
                        // against the site's virtual path plus the upload directory with a
                        // trailing slash.
                        if (!String.IsNullOrEmpty(info.ProducerPhoto))
                        {
                            ImgProducerPhoto.ImageUrl = Utility.ConvertAbsolutePath(SiteConfig.SiteInfo.VirtualPath + VirtualPathUtility.AppendTrailingSlash(SiteConfig.SiteOption.UploadDir), info.ProducerPhoto);
                        }
                        // The current path is loaded into the upload control, so an untouched
                        // photo is saved back unchanged.
                        ExtenFileUpload.FilePath=info.ProducerPhoto;
                        // The stored type must match an item in the list, because a
                        // RadioButtonList throws an exception when it is given a value none of its
                        // items has.
                        RadlProducerType.SelectedValue = Convert.ToString(info.ProducerType);
                    }
                    else { WriteErrMsg("<li>没有找到对应的厂商信息！</li>"); }
                }
                else { WriteErrMsg("<li>ProducerId不能为空！</li>", "ProducerManage.aspx"); }
            }
        }

        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            String producerName;
            bool b;
            producerName = TxtProducerName.Text;
            ProducerInfo pi = new ProducerInfo();

            if (!String.IsNullOrEmpty(producerName))
            {
                // An unchanged name skips the lookup, so the record is not rejected for clashing
                // with itself. The comparison is exact: changing only letter case, such as Acme to
                // ACME, still triggers the lookup.
                if (HdnProducerName.Value == producerName) { b = false; }
                else { b = Producer.ProducerNameExists(producerName); }

                if (!b)
                {
                    // The id comes from the hidden field written on the first load, not from the
                    // request, so the update targets the record that was loaded.
                    pi.ProducerId = DataConverter.CLng(HdnProducerId.Value);
                    pi.ProducerName = producerName;
                    pi.ProducerShortName = TxtProducerShortName.Text;
                    pi.BirthDay = DataConverter.CDate(DpkBirthDay.Text, null);
                    pi.Address = TxtAddress.Text;
                    pi.Phone = TxtPhone.Text;
                    pi.Fax = TxtFax.Text;
                    pi.Postcode = TxtPostcode.Text;
                    pi.Homepage = TxtHomepage.Text;
                    pi.Email = TxtEmail.Text;
                    pi.ProducerIntro = EditorProducerIntro.Value;
                    pi.ProducerPhoto = ExtenFileUpload.FilePath;
                    pi.ProducerType = DataConverter.CLng(RadlProducerType.SelectedValue);
                    b = Producer.Update(pi);
                    if (b)
                    {
                        if (!String.IsNullOrEmpty(pi.ProducerIntro))
                        {
                            // This runs after every successful update with a non-empty intro; an
                            // empty intro writes no relation.
                            Files.AddInfoFilesRelation(pi.ProducerId, InfoFileRelation.ProducerIntro, pi.ProducerIntro);
                        }
                        WriteSuccessMsg("修改厂商成功", "ProducerManage.aspx");
                    }
                    else { WriteErrMsg("修改厂商数据失败！", ""); }
                }
                else { WriteErrMsg("数据库中已经存在此厂商！", ""); }
            }
            else { WriteErrMsg("厂商名称不能为空！", ""); }
        }
    }
}
