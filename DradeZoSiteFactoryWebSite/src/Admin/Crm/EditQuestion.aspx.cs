/*
 * Loads one customer question, picked by the ID query value, into an edit form and saves the
 * edited fields through the question business layer. On first load it keeps the question model in
 * ViewState. It fills the dropdowns from ~/Config/Question.Config and from the question type list
 * before setting their selections. On submit it reads the same model back from ViewState,
 * overwrites it from the controls and saves it, so fields the form does not show are kept as
 * loaded.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Model.Crm;
using System.Xml;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public class EditQuestion : AdminPage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected DropDownList DropProductVersion;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrProductVersion;
        protected DropDownList DropDBType;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrDb;
        protected DropDownList DropSystemType;
        protected DradeZo.Framework.Controls.RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox TxtAntiVirus;
        protected TextBox TxtFireWall;
        protected TextBox TxtErrorCode;
        protected DropDownList DropQuestionType;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrQuestionType;
        protected TextBox TxtErrorText;
        protected TextBox TxtUrl;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrUrl;
        protected RegularExpressionValidator ValeUrl;
        protected TextBox TxtQuestionTitle;
        protected DradeZo.Framework.Controls.RequiredFieldValidator RequiredFieldValidator1;
        protected DradeZo.Framework.Controls.Editor.PEeditor TxtQuestionContent;
        protected DradeZo.Framework.Controls.FckEditorValidator FckEditorValidator1;
        protected CheckBox ChkIsPublic;
        protected Button ButSubmit;
        protected Button BtnCancel;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                int questionId = RequestInt32("ID");
                // An ID of zero or less counts as no question selected, and the error message
                // points back to ServiceCenterManage.aspx.
                if (questionId <= 0)
                    WriteErrMsg("请选择要修改的问题！", "ServiceCenterManage.aspx");
                var model = Question.GetQuestionById(questionId);
                // The model goes into ViewState before the IsNull check, so ButSubmit_Click can
                // rebuild it on postback without reading the question again; anything kept in
                // ViewState must be serializable.
                ViewState["info"] = model;
                if (!model.IsNull)
                {
                    // The lists must be filled before the SetSelectedIndexByValue calls below,
                    // because those calls look for an item that carries the stored value.
                    DropDownListDataBind();
                    SetSelectedIndexByValue(DropDBType, model.ProductDBType);
                    SetSelectedIndexByValue(DropProductVersion, model.ProductVersion);
                    SetSelectedIndexByValue(DropSystemType, model.SystemType);
                    // TypeId is numeric, so it is turned into text to compare with the item values
                    // bound from the type list.
                    SetSelectedIndexByValue(DropQuestionType, model.TypeId.ToString());

                    TxtAntiVirus.Text = model.AntiVirus;
                    TxtErrorCode.Text = model.ErrorCode;
                    TxtErrorText.Text = model.ErrorText;
                    TxtFireWall.Text = model.FireWall;
                    // The checkbox holds the opposite of IsPublic and is checked when the question
                    // is not public. ButSubmit_Click negates it again, so both lines must change
                    // together.
                    ChkIsPublic.Checked = !model.IsPublic;
                    TxtQuestionContent.Value = model.QuestionContent;
                    TxtQuestionTitle.Text = model.QuestionTitle;
                    TxtUrl.Text = model.Url;
                }
            }
        }

        protected void ButSubmit_Click(object sender, EventArgs e)
        {
            // IsValid reflects the page validators, such as the required dropdowns and the URL
            // pattern check; if any of them fails, nothing is saved.
            if (IsValid)
            {
                var info = (QuestionInfo)ViewState["info"];
                info.AntiVirus = TxtAntiVirus.Text.Trim();
                info.ErrorCode = TxtErrorCode.Text.Trim();
                info.ErrorText = TxtErrorText.Text.Trim();
                info.FireWall = TxtFireWall.Text.Trim();
                info.IsPublic = !ChkIsPublic.Checked;
                info.ProductDBType = DropDBType.SelectedValue;
                info.ProductVersion = DropProductVersion.SelectedValue;
                info.QuestionContent = TxtQuestionContent.Value;
                info.QuestionTitle = TxtQuestionTitle.Text.Trim();
                info.SystemType = DropSystemType.SelectedValue;
                // The type dropdown's text value is converted with DataConverter.CLng; the
                // placeholder item carries the value 0.
                info.TypeId = DataConverter.CLng(DropQuestionType.SelectedValue);
                info.Url = TxtUrl.Text.Trim();
                // LastUpdateTime takes the server's local time at the moment of saving.
                info.LastUpdateTime = DateTime.Now;
                // On success the admin goes to the reply page of the same question; for example,
                // Id 42 gives ReplyQuestion.aspx?ID=42.
                if (DradeZo.SiteFactory.Bll.Crm.Question.Update(info))
                    WriteSuccessMsg("客户问题修改成功！", "ReplyQuestion.aspx?ID=" + info.Id.ToString());
                else
                    WriteErrMsg("客户问题修改失败！");
            }
        }

        /// <summary>
        /// Fills a dropdown from the XML nodes matched by xPath, after first adding a placeholder
        /// item with the value 0. Each node must carry a Text attribute, and also a Value attribute
        /// when twins is true.
        /// </summary>
        private void AddListItem(DropDownList lc, string xPath, XmlDocument doc, bool twins)
        {
            lc.Items.Add(new ListItem("选请择...", "0"));
            var xns = doc.SelectNodes(xPath);
            // With twins true, each item gets separate text and value. Otherwise only the trimmed
            // text is given, and a ListItem built from text alone uses it as its value too, so the
            // stored model strings must equal the config texts.
            if (twins)
            {
                foreach (XmlNode xn in xns)
                {
                    lc.Items.Add(new ListItem(xn.Attributes["Text"].Value, xn.Attributes["Value"].Value.Trim()));
                }
            }
            else
            {
                foreach (XmlNode xn in xns)
                {
                    lc.Items.Add(new ListItem(xn.Attributes["Text"].Value.Trim()));
                }
            }
        }

        private void DropDownListDataBind()
        {
            XmlDocument doc = new XmlDocument();
            // Setting XmlResolver to null stops the document from fetching external DTDs or
            // entities while it loads.
            doc.XmlResolver = null;
            doc.Load(Server.MapPath("~/Config/Question.Config"));
            // All three config lists pass twins as false, so their item values are the Text
            // attributes.
            AddListItem(DropProductVersion, "Config/ProductVersion/Item", doc, false);
            AddListItem(DropDBType, "Config/DBType/Item", doc, false);
            AddListItem(DropSystemType, "Config/SystemType/Item", doc, false);
            // The type list is filled by data binding rather than by AddListItem; its placeholder
            // comes from DropDownList_DataBound when that handler is attached to this control.
            DropQuestionType.DataSource = DradeZo.SiteFactory.Bll.Crm.QuestionType.GetTypeList();
            DropQuestionType.DataBind();
        }

        /// <summary>
        /// Inserts a placeholder with the value 0 at index 0 of the list that raised the event;
        /// because it runs after binding, the bound items do not replace it.
        /// </summary>
        protected void DropDownList_DataBound(object sender, EventArgs e)
        {
            DropDownList dpl = (DropDownList)sender;
            dpl.Items.Insert(0, new ListItem("请选择...", "0"));
        }
    }
}
