/*
 * Handles the admin form that creates a producer record. On the first request it stores the upload
 * directory, with a slash appended, in m_UploadDir. On submit it rejects an empty name or a name
 * already stored, then copies the form fields into a ProducerInfo and saves it with Producer.Add.
 * When saving succeeds and the intro is not empty, it records a file relation for the intro under
 * pi.ProducerId. Each outcome ends in a success message pointing to ProducerManage.aspx or in an
 * error message.
 */
using System;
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
    /// 添加厂商
    /// </summary>
    public partial class ProducerAdd : AdminPage
    {
        /// <summary>
        /// Set only on the first request; a plain field is not kept across postbacks, so it is null
        /// during BtnSubmit_Click.
        /// </summary>
        protected String m_UploadDir;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                this.m_UploadDir = SiteConfig.SiteOption.UploadDir + "/";
            }
        }


        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            String producerName;
            Boolean b;

            producerName = TxtProducerName.Text;

            if (!String.IsNullOrEmpty(producerName))
            {
                ProducerInfo pi = new ProducerInfo();

                // The duplicate check runs before any field is read, and b is then reused to hold
                // the result of Add.
                b = Producer.ProducerNameExists(producerName);
                if (!b)
                {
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
                    // The stored photo is the path held by the upload control, not anything read
                    // from ImgProducerPhoto.
                    pi.ProducerPhoto = ExtenFileUpload.FilePath;
                    pi.ProducerType = DataConverter.CLng(RadlProducerType.SelectedValue);
                    b = Producer.Add(pi);
                    if (b)
                    {
                        if (!String.IsNullOrEmpty(pi.ProducerIntro))
                        {
                            // This runs only after Add succeeds, so the relation is written only
                            // for a producer that was actually saved.
                            Files.AddInfoFilesRelation(pi.ProducerId, InfoFileRelation.ProducerIntro, pi.ProducerIntro, String.Empty);
                        }
                        // The return ends the handler right after the message; every branch below
                        // does the same.
                        WriteSuccessMsg("添加厂商成功！", "ProducerManage.aspx"); return;
                    }
                    else { WriteErrMsg("操作失败！", ""); return; }
                }
                else { WriteErrMsg("数据库中已经存在此厂商！", ""); return; }
            }
            else { WriteErrMsg("厂商名称不能为空！", ""); return; }
        }
    }
}
