/*
 * Adds a brand, either as a standalone admin page or embedded under a producer form. The query
 * string selects the mode: ProducerId preselects and locks the producer, and ReturnJs names a
 * parent-window function. After a successful add, that function receives the new brand's name.
 * Saving builds a TrademarkInfo from the form, checks the name and passes the record to
 * Trademark.Add.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class TrademarkAdd : AdminPage
    {
        /// <summary>
        /// Set only on the first request, so during postbacks it keeps its default null.
        /// </summary>
        protected string m_UploadDir;

        /// <summary>
        /// 装载编辑器参数.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Set on every request, before the postback check, so the upload setting applies on
            // postbacks as well.
            EditorTrademarkIntro.IsUpload = "true";
            if (!Page.IsPostBack)
            {
                m_UploadDir = DradeZo.Framework.Components.SiteConfig.UploadFilesConfig.UploadDir + "/";
                DropProducerId.DataSource = Producer.GetList();
                DropProducerId.DataBind();
                var producerId = RequestInt32("ProducerId");
                if (producerId > 0)
                {
                    DropProducerId.SelectedValue = producerId.ToString();
                    DropProducerId.Enabled = false;
                }
                //如果是在添加界面添加品牌
                var returnJs = RequestString("ReturnJs");
                // In embedded mode the editor is widened to full width, and the navigation trail
                // and cancel button are hidden.
                if (!string.IsNullOrEmpty(returnJs))
                {
                    EditorTrademarkIntro.Width = Unit.Percentage(100);
                    SmpNavigator.Visible = false;
                    BtnCancel.Visible = false;
                }
                // Fills the type radio list from the TrademarkType choices stored for
                // PE_Trademark.
                Bll.Accessories.Choiceset.DropDownListDataBind("PE_Trademark", "TrademarkType", RadlTrademarkType);
            }
        }

        /// <summary>
        /// 保存品牌信息.
        /// </summary>
        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            var trademarkName = TxtTrademarkName.Text;
            if (string.IsNullOrEmpty(trademarkName))
            {
                WriteErrMsg("品牌名称不能为空！", "");
            }

            var info = new TrademarkInfo();
            bool isExists = Trademark.TrademarkNameExists(trademarkName);
            if (isExists)
            {
                WriteErrMsg("数据库中已经存在此品牌！", "");
            }

            info.TrademarkName = trademarkName;
            info.ProducerId = DataConverter.CLng(DropProducerId.SelectedValue);
            info.IsElite = ChkIsElite.Checked;
            info.TrademarkType = DataConverter.CLng(RadlTrademarkType.SelectedValue);

            info.TrademarkPhoto = ExtenFileUpload.FilePath;
            info.TrademarkIntro = EditorTrademarkIntro.Value;
            var isSuccess = Trademark.Add(info);
            if (isSuccess)
            {
                //如果是在添加界面来添加品牌
                if (RequestInt32("ProducerId") > 0)
                {
                    if (!string.IsNullOrEmpty(info.TrademarkPhoto))
                    {
                        Bll.Accessories.Files.AddInfoFilesRelation(info.TrademarkId, Enumerations.InfoFileRelation.OfTrademark, info.TrademarkPhoto);
                    }
                    var returnJs = RequestString("ReturnJs");

                    // The script is written only when ReturnJs passes IsScriptMemberName. The
                    // brand name is JavaScript-string-encoded, so the script holds only a dotted
                    // function name and a quoted literal.
                    if (!string.IsNullOrEmpty(returnJs) && IsScriptMemberName(returnJs))
                    {
                        Response.Write("<script> parent." + returnJs + "('" + HttpUtility.JavaScriptStringEncode(info.TrademarkName) + "');</script>");
                        WriteSuccessMsg("添加品牌成功！");
                        return;
                    }
                    WriteSuccessMsg("添加品牌成功！", "ProducerManage.aspx");
                }
                else
                {
                    WriteSuccessMsg("添加品牌成功！","TrademarkManage.aspx");
                }
            }
            else
            {
                WriteErrMsg("添加品牌失败！", "");
            }
        }

        /// <summary>
        /// Accepts a dot-separated path whose parts are non-empty, do not start with a digit and
        /// contain only letters, digits, '_' or '$'. For example, "top.setBrand" passes, while
        /// "a..b", "1f" and "f()" fail.
        /// </summary>
        private static bool IsScriptMemberName(string name)
        {
            foreach (var part in name.Split('.'))
            {
                if (part.Length == 0 || char.IsDigit(part[0]))
                {
                    return false;
                }
                foreach (var c in part)
                {
                    if (!char.IsLetterOrDigit(c) && c != '_' && c != '$')
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
