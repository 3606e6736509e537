/*
 * Adds a shop producer from an admin form. On the first request the page stores the referring URL
 * in a hidden field, which later decides where to return. It also widens the intro editor and
 * hides the navigator when opened from the producer list, and fills the producer type choices. On
 * submit it rejects an empty name or one already stored. It then copies the form into a
 * ProducerInfo, saves it, and links files referenced in the intro to the new producer before
 * showing the result message.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.ExtendedControls;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProducerAdd : AdminPage
    {
        protected string m_UploadDir;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Set on every request, postbacks included, so the editor keeps upload enabled after a
            // submit.
            EditorProducerIntro.IsUpload = "true";
            if (!Page.IsPostBack)
            {
                // Kept in a hidden field because on the submit postback the referrer is this page
                // itself; the field carries the original caller through to BtnSubmit_Click.
                HdnUrl.Value = Request.UrlReferrer == null ? string.Empty : Request.UrlReferrer.ToString();
                // A substring test, so a list URL with a query string still matches.
                if (HdnUrl.Value.Contains("ProducerList.aspx"))
                {
                    EditorProducerIntro.Width = Unit.Percentage(100);
                    SmpNavigator.Visible = false;
                }
                m_UploadDir = SiteConfig.UploadFilesConfig.UploadDir + "/";
                Choiceset.DropDownListDataBind("PE_Producer", "ProducerType", RadlProducerType);
            }

        }

        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            string producerName = TxtProducerName.Text;
            bool exist;
            if (!string.IsNullOrEmpty(producerName))
            {
                ProducerInfo producerInfo = new ProducerInfo();
                // The name is checked for uniqueness before any field is read, so a duplicate
                // stops with an error and nothing is saved.
                exist = DradeZo.SiteFactory.Bll.Shop.Producer.ProducerNameExists(producerName);
                if (!exist)
                {
                    producerInfo.ProducerName = producerName;
                    producerInfo.ProducerShortName = TxtProducerShortName.Text;
                    producerInfo.BirthDay = DataConverter.CDate(DpkBirthDay.Text);
                    producerInfo.Address = TxtAddress.Text;
                    producerInfo.Phone = TxtPhone.Text;
                    producerInfo.Fax = TxtFax.Text;
                    producerInfo.Postcode = TxtPostcode.Text;
                    producerInfo.Homepage = TxtHomepage.Text;
                    producerInfo.Email = TxtEmail.Text;
                    producerInfo.ProducerIntro = EditorProducerIntro.Value;
                    producerInfo.ProducerPhoto = ExtenFileUpload.FilePath;
                    producerInfo.ProducerType = DataConverter.CLng(RadlProducerType.SelectedValue);

                    bool result = DradeZo.SiteFactory.Bll.Shop.Producer.Add(producerInfo);
                    if (result)
                    {
                        //增加文件与信息的关系记录
                        if (!string.IsNullOrEmpty(producerInfo.ProducerIntro))
                        {
                            // Runs only after a successful Add and only when the intro has
                            // content; the relation uses the ProducerId that producerInfo holds
                            // after Add.
                            Files.AddInfoFilesRelation(producerInfo.ProducerId, Enumerations.InfoFileRelation.ProducerIntro, producerInfo.ProducerIntro, string.Empty);
                        }

                        // Callers from the guide page go on to the manage page; any other caller
                        // goes back to the stored referrer, which is empty when the page was
                        // opened without one.
                        if (HdnUrl.Value.Contains("ProducerGuide.aspx"))
                            this.WriteSuccessMsg("添加厂商成功！", "ProducerManage.aspx");
                        else
                            this.WriteSuccessMsg("添加厂商成功！", HdnUrl.Value);
                    }
                    else
                    {
                        this.WriteErrMsg("操作失败！", "");
                    }
                }
                else
                {
                    this.WriteErrMsg("数据库中已经存在此厂商！", "");
                }
            }
            else
            {
                this.WriteErrMsg("厂商名称不能为空！", "");
            }
        }

    }
}
