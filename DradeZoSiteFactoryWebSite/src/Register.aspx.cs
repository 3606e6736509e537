/*
 * Runs the member registration page. It lays out the form from site settings, answers client
 * checks on whether a user name is free, and on submit checks the input, creates the account and
 * grants sign-up rewards. OnPreInit moves built-in rows out of the spare TableRegister and builds
 * rows for extension fields, so the same control tree exists before posted data is applied.
 * Page_Load then sets validators, defaults and client hooks. BtnRegStep2_Click runs the Check
 * methods, builds the user from the form and GetDataTableOfuseroption, calls any enabled external
 * user APIs, saves and may log in.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net.Mail;
using System.Web;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Api;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Components.Enumerations;
using DradeZo.Framework.Components.SmtpMail;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Promotion;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web;
using DradeZo.SiteFactory.Web.UI;
using InteractiveMessager = DradeZo.Framework.Controls.InteractiveMessager;
using FieldControlTypes = DradeZo.SiteFactory.WebSite.Controls.FieldControl;

namespace DradeZo.SiteFactory.WebSite
{
    /// <summary>
    /// Implements ICallbackEventHandler so the page can check a user name without a full postback.
    /// RaiseCallbackEvent stores an answer in result, and GetCallbackResult returns it.
    /// </summary>
    public class Register : UserPage, System.Web.UI.ICallbackEventHandler
    {
        /// <summary>
        /// Registration settings, taken from SiteConfig in OnPreInit. Every later method reads
        /// field lists, switches and texts through this reference, so it must be set before
        /// Page_Load or any handler runs.
        /// </summary>
        protected UserConfig userSiteConfig;

        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager SmgeRegion;
        /// <summary>
        /// On the first request this renders a hidden input named ControlTreeInfo. It holds the
        /// must-fill and optional field lists joined by five dollar signs, and OnPreInit compares
        /// it on postback.
        /// </summary>
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LitControlTreeInfo;
        protected global::System.Web.UI.WebControls.Panel PnlRegStep0;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::System.Web.UI.WebControls.Panel PnlRegStep2;
        /// <summary>
        /// Receives every must-fill row in configured order, then the question rows, the
        /// verification code row and the optional-fields switch row.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlTable TableRegisterMust;
        protected global::System.Web.UI.WebControls.Literal Literal5;
        protected global::System.Web.UI.WebControls.TextBox TxtRegUserName;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InterMessageUserName;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtUserName;
        /// <summary>
        /// Its pattern and error message are set in Page_Load from the configured user-name length
        /// bounds.
        /// </summary>
        protected global::System.Web.UI.WebControls.RegularExpressionValidator ValgTextMaxLength;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton CheckUserName2;
        protected global::System.Web.UI.WebControls.Literal Literal6;
        protected global::System.Web.UI.WebControls.TextBox TxtRegPassword;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerTxtPassword;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidatorPassword;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtPassword;
        protected global::System.Web.UI.WebControls.Literal Literal;
        protected global::System.Web.UI.WebControls.TextBox TxtPwdConfirm;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerTxtPwdConfirm;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtPwdConfirm;
        protected global::System.Web.UI.WebControls.CompareValidator ValCompPassword;
        protected global::System.Web.UI.WebControls.Literal Literal8;
        protected global::System.Web.UI.WebControls.TextBox TxtQuestion;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessager1;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtQuestion;
        protected global::System.Web.UI.WebControls.Literal Literal9;
        protected global::System.Web.UI.WebControls.TextBox TxtAnswer;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerTxtAnswer;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqAnswer;
        protected global::System.Web.UI.WebControls.Literal Literal20;
        protected global::System.Web.UI.WebControls.TextBox TxtEmail;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerTxtEmail;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtEmail;
        protected global::DradeZo.Framework.Controls.RegexValidator ValeTxtEmail;
        /// <summary>
        /// Receives the rows of fields listed as optional, in configured order.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlTable TableRegisterSelect;
        protected global::System.Web.UI.WebControls.Literal Literal21;
        protected global::System.Web.UI.WebControls.Literal Literal22;
        protected global::System.Web.UI.WebControls.Button BtnRegStep2;
        protected global::System.Web.UI.HtmlControls.HtmlInputReset Reset;
        protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected global::System.Web.UI.WebControls.Literal Literal3;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitProtocol;
        /// <summary>
        /// Holds every built-in field row by default. Rows named in neither list stay here.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlTable TableRegister;
        /// <summary>
        /// Moved to the end of the required table only when at least one optional field is
        /// configured.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRSwicthSelectFill;
        protected global::System.Web.UI.WebControls.Literal Literal23;
        protected global::System.Web.UI.WebControls.Literal Literal24;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRSpareEmail;
        protected global::System.Web.UI.WebControls.Literal Literal25;
        protected global::System.Web.UI.WebControls.TextBox TxtSpareEmail;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerTxtSpareEmail;
        protected global::DradeZo.Framework.Controls.RegexValidator EmailValidator1;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtSpareEmail;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRHomepage;
        protected global::System.Web.UI.WebControls.Literal Literal26;
        protected global::System.Web.UI.WebControls.TextBox TxtHomepage;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerTxtHomepage;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtHomepage;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRQQ;
        protected global::System.Web.UI.WebControls.Literal Literal27;
        protected global::System.Web.UI.WebControls.TextBox TxtQQ;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerTxtQQ;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtQQ;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRICQ;
        protected global::System.Web.UI.WebControls.Literal Literal28;
        protected global::System.Web.UI.WebControls.TextBox TxtICQ;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerTxtICQ;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtICQ;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRMSN;
        protected global::System.Web.UI.WebControls.Literal Literal29;
        protected global::System.Web.UI.WebControls.TextBox TxtMSN;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerTxtMSN;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtMSN;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRYahoo;
        protected global::System.Web.UI.WebControls.Literal Literal30;
        protected global::System.Web.UI.WebControls.TextBox TxtYahoo;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerTxtYahoo;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtYahoo;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRUC;
        protected global::System.Web.UI.WebControls.Literal Literal31;
        protected global::System.Web.UI.WebControls.TextBox TxtUC;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerTxtUC;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtUC;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRAim;
        protected global::System.Web.UI.WebControls.Literal Literal32;
        protected global::System.Web.UI.WebControls.TextBox TxtAim;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerTxtAim;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtAim;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TROfficePhone;
        protected global::System.Web.UI.WebControls.Literal Literal33;
        protected global::System.Web.UI.WebControls.TextBox TxtOfficePhone;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerTxtOfficePhone;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtOfficePhone;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRHomePhone;
        protected global::System.Web.UI.WebControls.Literal Literal34;
        protected global::System.Web.UI.WebControls.TextBox TxtHomePhone;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerTxtHomePhone;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtHomePhone;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRFax;
        protected global::System.Web.UI.WebControls.Literal Literal36;
        protected global::System.Web.UI.WebControls.TextBox TxtFax;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerTxtFax;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtFax;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRMobile;
        protected global::System.Web.UI.WebControls.Literal Literal37;
        protected global::System.Web.UI.WebControls.TextBox TxtMobile;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerTxtMobile;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtMobile;
        protected global::DradeZo.Framework.Controls.RegexValidator MValTxtMobile;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRPHS;
        protected global::System.Web.UI.WebControls.Literal Literal38;
        protected global::System.Web.UI.WebControls.TextBox TxtPHS;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerTxtPHS;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtPHS;
        protected global::DradeZo.Framework.Controls.RegexValidator TValTxtPHS;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRRegion;
        protected global::System.Web.UI.WebControls.Literal Literal39;
        protected global::DradeZo.SiteFactory.WebSite.Controls.RegionControl Region;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRAddress;
        protected global::System.Web.UI.WebControls.Literal Literal40;
        protected global::System.Web.UI.WebControls.TextBox TxtAddress;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerTxtAddress;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtAddress;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRZipCode;
        protected global::System.Web.UI.WebControls.Literal Literal41;
        protected global::System.Web.UI.WebControls.TextBox TxtZipCode;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtZipCode;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerTxtZipCode;
        protected global::DradeZo.Framework.Controls.RegexValidator ZCValorTxtZipCode;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRTrueName;
        protected global::System.Web.UI.WebControls.Literal Literal42;
        protected global::System.Web.UI.WebControls.TextBox TxtTrueName;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerTxtTrueName;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtTrueName;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRSex;
        protected global::System.Web.UI.WebControls.Literal Literal43;
        protected global::System.Web.UI.WebControls.DropDownList DropSex;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerDropSex;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqDropSex;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRBirthday;
        protected global::System.Web.UI.WebControls.Literal Literal44;
        protected global::DradeZo.Framework.Controls.DatePicker TxtBirthday;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerTxtBirthday;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtBirthday;
        protected global::DradeZo.Framework.Controls.RegexValidator DateValTxtBirthday;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRIDCard;
        protected global::System.Web.UI.WebControls.Literal Literal45;
        protected global::System.Web.UI.WebControls.TextBox TxtIDCard;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerTxtIDCard;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtIDCard;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRVocation;
        protected global::System.Web.UI.WebControls.Literal Literal46;
        protected global::System.Web.UI.WebControls.TextBox TxtVocation;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerTxtVocation;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtVocation;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRCompany;
        protected global::System.Web.UI.WebControls.Literal Literal47;
        protected global::System.Web.UI.WebControls.TextBox TxtCompany;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerTxtCompany;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtCompany;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRDepartment;
        protected global::System.Web.UI.WebControls.Literal Literal48;
        protected global::System.Web.UI.WebControls.TextBox TxtDepartment;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerTxtDepartment;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtDepartment;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRPosTitle;
        protected global::System.Web.UI.WebControls.Literal Literal49;
        protected global::System.Web.UI.WebControls.TextBox TxtPosTitle;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerTxtPosTitle;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtPosTitle;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRMarriage;
        protected global::System.Web.UI.WebControls.Literal Literal50;
        protected global::System.Web.UI.WebControls.DropDownList DropMarriage;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerDropMarriage;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqDropMarriage;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRIncome;
        protected global::System.Web.UI.WebControls.Literal Literal52;
        protected global::System.Web.UI.WebControls.DropDownList DropIncome;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerDropIncome;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqDropIncome;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRUserFace;
        protected global::System.Web.UI.WebControls.Literal Literal53;
        protected global::System.Web.UI.WebControls.TextBox TxtUserFace;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerTxtUserFace;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtUserFace;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRFaceWidth;
        protected global::System.Web.UI.WebControls.Literal Literal54;
        protected global::System.Web.UI.WebControls.TextBox TxtFaceWidth;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerTxtFaceWidth;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtFaceWidth;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRFaceHeight;
        protected global::System.Web.UI.WebControls.Literal Literal56;
        protected global::System.Web.UI.WebControls.TextBox TxtFaceHeight;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerTxtFaceHeight;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtFaceHeight;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRSign;
        protected global::System.Web.UI.WebControls.Literal Literal561;
        protected global::System.Web.UI.WebControls.TextBox TxtSign;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerTxtSign;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtSign;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRPrivacy;
        protected global::System.Web.UI.WebControls.Literal Literal57;
        protected global::System.Web.UI.WebControls.DropDownList DropPrivacy;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerDropPrivacy;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqDropPrivacy;
        /// <summary>
        /// Question rows start in TableRegister. They are moved and shown only when their question
        /// text is set.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TrRegQuestion1;
        protected global::System.Web.UI.WebControls.Literal Literal58;
        protected global::System.Web.UI.WebControls.Literal LitRegQuestion1;
        protected global::System.Web.UI.WebControls.TextBox TxtRegAnswer1;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TrRegQuestion2;
        protected global::System.Web.UI.WebControls.Literal Literal59;
        protected global::System.Web.UI.WebControls.Literal LitRegQuestion2;
        protected global::System.Web.UI.WebControls.TextBox TxtRegAnswer2;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TrRegQuestion3;
        protected global::System.Web.UI.WebControls.Literal Literal60;
        protected global::System.Web.UI.WebControls.Literal LitRegQuestion3;
        protected global::System.Web.UI.WebControls.TextBox TxtRegAnswer3;
        /// <summary>
        /// The verification code row is moved and shown only when code checking is on for
        /// registration.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TrVcodeRegister;
        protected global::System.Web.UI.WebControls.Literal Literal61;
        protected global::System.Web.UI.WebControls.TextBox TxtValidateCode;
        protected global::DradeZo.Framework.Controls.ValidateCode VcodeRegister;
        protected global::DradeZo.Framework.Controls.InteractiveMessager InteractiveMessagerTxtValidateCode;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrValidateCode;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TRUserOption;
        /// <summary>
        /// Its class and style attributes are copied to the label cells of generated extension
        /// field rows.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TDUserOption;
        protected global::System.Web.UI.WebControls.Panel PnlStep3;

        /// <summary>
        /// Lays out the form at PreInit so that the dynamic rows exist in their final place before
        /// view state and posted data are applied.
        /// </summary>
        protected override void OnPreInit(EventArgs e)
        {
            base.OnPreInit(e);

            userSiteConfig = SiteConfig.UserConfig;
            if (Page.IsPostBack)
            {
                // On postback, the hidden field written by Page_Load records which field lists the
                // form was rendered with.
                string field = Request.Form["ControlTreeInfo"];

                if (!string.IsNullOrEmpty(field))
                {
                    var regFill = field.Split(new[] { "$$$$$" }, StringSplitOptions.None);

                    // If the settings changed after the form was rendered, the rebuilt tree would
                    // differ from the one the browser posted. The request is therefore redirected
                    // to the same URL, which starts over with a fresh form.
                    if (regFill[0] != userSiteConfig.RegFieldsMustFill || regFill[1] != userSiteConfig.RegFieldsSelectFill)
                    {
                        DynamicPage.DynamicResponseRedirect(Request.RawUrl);
                    }
                }
            }

            // Entries are separated by commas and empty entries are dropped; a null or empty
            // setting gives an empty array. Example: "TrueName,,Hobby|IsOption" gives ["TrueName",
            // "Hobby|IsOption"], which is a built-in row plus an extension field.
            var fieldMust = string.IsNullOrEmpty(userSiteConfig.RegFieldsMustFill) ? new string[0] : userSiteConfig.RegFieldsMustFill.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            var fieldSelect = string.IsNullOrEmpty(userSiteConfig.RegFieldsSelectFill) ? new string[0] : userSiteConfig.RegFieldsSelectFill.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            // Extension fields come from the system model's field list. The model id is also put
            // in Context.Items under UserOptionModelID, where later code in the same request can
            // read it.
            var modelID = ModelManager.GetModelInfoByModelType(ModelType.SystemModel).ModelId;
            var infoList = Field.GetFieldList(modelID, false);
            Context.Items.Add("UserOptionModelID", modelID);
            // Default class and width for label cells. They are replaced by TDUserOption's
            // attributes when that cell is found.
            string tdclass = "tdbgleft";
            string tdstyle = "width: 15%";
            var tdUserOption = FindControl("TDUserOption") as HtmlTableCell;
            if (tdUserOption != null)
            {
                tdclass = tdUserOption.Attributes["class"].ToString();
                tdstyle = tdUserOption.Attributes["style"].ToString();
            }

            // Must-fill fields are placed first and optional ones second, each list in its
            // configured order. This order decides the order of rows on the page.
            FillTableRegister(fieldMust, infoList, tdclass, tdstyle, true);
            FillTableRegister(fieldSelect, infoList, tdclass, tdstyle, false);
            // Question rows and the code row are appended after all configured fields, so they sit
            // at the end of the required table. A question row moves only when its question text
            // is set.
            if (userSiteConfig.EnableQAofReg)
            {
                if (!string.IsNullOrEmpty(userSiteConfig.RegQuestion1))
                {
                    TableRegister.Rows.Remove(TrRegQuestion1);
                    TableRegisterMust.Rows.Add(TrRegQuestion1);
                }
                if (!string.IsNullOrEmpty(userSiteConfig.RegQuestion2))
                {
                    TableRegister.Rows.Remove(TrRegQuestion2);
                    TableRegisterMust.Rows.Add(TrRegQuestion2);
                }
                if (!string.IsNullOrEmpty(userSiteConfig.RegQuestion3))
                {
                    TableRegister.Rows.Remove(TrRegQuestion3);
                    TableRegisterMust.Rows.Add(TrRegQuestion3);
                }
            }

            if (userSiteConfig.EnableCheckCodeOfReg)
            {
                TableRegister.Rows.Remove(TrVcodeRegister);
                TableRegisterMust.Rows.Add(TrVcodeRegister);
            }

            // The switch row is moved only when there is at least one optional field.
            if (fieldSelect.Length > 0)
            {
                TableRegister.Rows.Remove(TRSwicthSelectFill);
                TableRegisterMust.Rows.Add(TRSwicthSelectFill);
            }
        }

        /// <summary>
        /// Places each entry of one list. An entry with the IsOption marker after a non-empty name
        /// gets a newly built row. Any other entry names an existing row whose ID is TR plus the
        /// entry; a plain name that matches no row is skipped. isMust chooses TableRegisterMust or
        /// TableRegisterSelect as the target.
        /// </summary>
        private void FillTableRegister(string[] regFillArr, IList<FieldInfo> infoList, string tdclass, string tdstyle, bool isMust)
        {
            foreach (string regFill in regFillArr)
            {
                var includeOption = regFill.IndexOf("|IsOption");
                // The test is greater than zero. An entry that begins with the marker has no name,
                // so it is treated as a plain row name and then finds no row.
                if (includeOption > 0)
                {
                    HtmlTableRow row = GetTableRow(infoList, tdclass, tdstyle, regFill, includeOption, isMust);
                    if (isMust)
                    {
                        TableRegisterMust.Rows.Add(row);
                    }
                    else
                    {
                        TableRegisterSelect.Rows.Add(row);
                    }
                }
                else
                {
                    // Example: the entry Mobile looks up TRMobile, takes it out of TableRegister
                    // and appends it to the target table.
                    var htmlTableRow= FindControl("TR" + regFill) as HtmlTableRow;
                    if (htmlTableRow != null)
                    {
                        TableRegister.Rows.Remove(htmlTableRow);
                        if (isMust)
                        {
                            TableRegisterMust.Rows.Add(htmlTableRow);
                        }
                        else
                        {
                            TableRegisterSelect.Rows.Add(htmlTableRow);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a two-cell row for the extension field named by the part of regFill before
        /// includeOption. The first cell holds a bold label styled with tdclass and tdstyle. The
        /// second holds a FieldControl set up from the FieldInfo of the same name. IDs are TR, Lbl,
        /// Field and InteractiveMessagerField plus the name, and Page_Load and AddDataTable find
        /// controls by them. When no FieldInfo matches, the label stays blank and no FieldControl
        /// is added; Page_Load then reports this as a settings error.
        /// </summary>
        private static HtmlTableRow GetTableRow(IList<FieldInfo> infoList, string tdclass, string tdstyle, string regFill, int includeOption, bool isMust)
        {
            var regfillName = regFill.Substring(0, includeOption);

            Label regLabel = new Label
            {
                ID = "Lbl" + regfillName,
                Font = { Bold = true }
            };

            HtmlTableRow tableRowLbl = new HtmlTableRow { ID = "TR" + regfillName };

            HtmlTableCell tableCellLbl = new HtmlTableCell();
            tableCellLbl.Attributes["class"] = tdclass;
            tableCellLbl.Attributes["style"] = tdstyle;

            HtmlTableCell tableCellTxtInput = new HtmlTableCell();

            FieldControl fieldControl = new FieldControl();

            foreach (var info in infoList)
            {
                if (info.FieldName == regfillName)
                {
                    regLabel.Text = info.FieldAlias + "：";

                    fieldControl.ID = "Field" + regfillName;
                    // EnableNull receives isMust as it is, so it is true for must-fill fields and
                    // false for optional ones.
                    fieldControl.EnableNull = isMust;
                    fieldControl.FieldAlias = info.FieldAlias;
                    fieldControl.Tips = info.Tips;
                    fieldControl.FieldName = info.FieldName;
                    fieldControl.ControlType = info.FieldType;
                    fieldControl.FieldLevel = info.FieldLevel;
                    fieldControl.Description = info.Description;
                    fieldControl.Settings = info.Settings;
                    fieldControl.IsAdminManage = false;
                    tableCellTxtInput.Controls.Add(fieldControl);
                    // Only these six text-input types get a hint messager. Page_Load's switch
                    // covers the same six types, so every input box it finds has a matching
                    // messager.
                    switch (info.FieldType)
                    {
                        case FieldType.SingleLine:
                        case FieldType.Number:
                        case FieldType.Money:
                        case FieldType.DateTime:
                        case FieldType.Link:
                        case FieldType.Color:
                            // The hint text is the field description, or the alias when the
                            // description is empty.
                            InteractiveMessager interactiveMessagerLbl = new InteractiveMessager
                            {
                                ID = "InteractiveMessagerField" + regfillName,
                                Text = String.IsNullOrEmpty(info.Description) ? info.FieldAlias : info.Description,
                                ValidatorOkMessage = String.IsNullOrEmpty(info.Description) ? info.FieldAlias : info.Description
                            };
                            tableCellTxtInput.Controls.Add(interactiveMessagerLbl);
                            break;
                    }

                    // Stops at the first FieldInfo with the name; later ones with the same name
                    // are ignored.
                    break;
                }
            }
            tableCellLbl.Controls.Add(regLabel);
            tableRowLbl.Cells.Add(tableCellLbl);
            tableRowLbl.Cells.Add(tableCellTxtInput);
            return tableRowLbl;
        }

        /// <summary>
        /// On every request this sets the return URL and the user-name rules. The first request
        /// also writes the hidden layout field, loads the agreement, and sets defaults and client
        /// hooks for extension fields. It then turns required validators on for must-fill fields.
        /// When registration is off, only the notice panel is shown.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            TxtBirthday.ImageStyle.Add("float", "left");
            TxtBirthday.Style.Add("float", "left");

            // The ReturnUrl query value is URL-decoded and then HTML-encoded before it is compared
            // and linked in BtnRegStep2_Click.
            ReturnUrl = HttpUtility.HtmlEncode(HttpUtility.UrlDecode(BasePage.RequestString("ReturnUrl")));
            if (!userSiteConfig.EnableUserReg)
            {
                PnlRegStep0.Visible = true;
                PnlRegStep2.Visible = false;

            }
            else
            {
                // Client script string for the user-name availability callback handled by
                // RaiseCallbackEvent. ReceiveServerData is the client function named to receive
                // the answer.
                callBackReference = Page.ClientScript.GetCallbackEventReference(this, "arg", "ReceiveServerData", "context");
                // Length bounds default to 1 to 20. A positive UserNameLimit raises the minimum,
                // and UserNameMax is used only when it is not below the minimum. Example: limit 4
                // and max 2 give 4 to 20; limit 0 and max 16 give 1 to 16.
                var usernameMin = 1;
                var usernameMax = 20;
                if (userSiteConfig.UserNameLimit > 0)
                {
                    usernameMin = userSiteConfig.UserNameLimit;
                }
                if (userSiteConfig.UserNameMax >= usernameMin)
                {
                    usernameMax = userSiteConfig.UserNameMax;
                }
                // The pattern allows ASCII letters, digits, underscore and CJK ideographs from
                // U+4E00 to U+9FA5, with a total length between the computed bounds.
                ValgTextMaxLength.ValidationExpression = @"^[a-zA-Z0-9_\u4e00-\u9fa5]{" + usernameMin + "," + usernameMax + "}$";
                InterMessageUserName.Text = Resources.DynamicPageResources.User_Register_InterMessageUserName.Replace("{$userNameLinit}", usernameMin.ToString()).Replace("{$userNameMax}", usernameMax.ToString());
                ValgTextMaxLength.ErrorMessage = Resources.DynamicPageResources.User_Register_ErrorMessage.Replace("{$userNameLinit}", usernameMin.ToString()).Replace("{$userNameMax}", usernameMax.ToString());

                if (!Page.IsPostBack)
                {
                    Page.Title = Resources.DynamicPageResources.User_Register_Page;

                    // Written only on the first request. On postback, OnPreInit reads the posted
                    // value back.
                    LitControlTreeInfo.BeginTag = "<input name='ControlTreeInfo' type='hidden' value='";
                    LitControlTreeInfo.Text = userSiteConfig.RegFieldsMustFill + "$$$$$" + userSiteConfig.RegFieldsSelectFill;
                    LitControlTreeInfo.EndTag = "'/>";

                    InitProtocol();

                    // The income list is bound only when Income appears in one of the two field
                    // lists.
                    if (GetDisplayStyle("Income") != "none")
                    {
                        Choiceset.DropDownListDataBind("PE_Contacter", "Income", DropIncome);
                    }

                    string[] mustFillFields = string.IsNullOrEmpty(userSiteConfig.RegFieldsMustFill) ? new string[0] : userSiteConfig.RegFieldsMustFill.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    string[] selectFillFields = string.IsNullOrEmpty(userSiteConfig.RegFieldsSelectFill) ? new string[0] : userSiteConfig.RegFieldsSelectFill.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    // Both lists are merged, must-fill first, so defaults and hooks reach every
                    // extension field in one pass.
                    string[] arrAll = new string[mustFillFields.Length + selectFillFields.Length];
                    mustFillFields.CopyTo(arrAll, 0);
                    selectFillFields.CopyTo(arrAll, mustFillFields.Length);
                    var modelID = ModelManager.GetModelInfoByModelType(ModelType.SystemModel).ModelId;
                    IList<FieldInfo> infoList = Field.GetFieldList(modelID, false);

                    foreach (string regFill in arrAll)
                    {
                        int includeOption = regFill.IndexOf("|IsOption");
                        if (includeOption > 0)
                        {
                            var fieldName = regFill.Substring(0, includeOption);
                            // A missing control means GetTableRow found no FieldInfo of this name.
                            // An error is shown and the loop stops, so later fields get no
                            // defaults or hooks.
                            var ctrl = (FieldControl)FindControl("Field" + fieldName);
                            if (ctrl == null)
                            {
                                WriteErrMsg("配置信息中，会员注册项目的会员扩展选项配置有严重错误！请立即联系站长！");
                                break;
                            }
                            foreach (FieldInfo info in infoList)
                            {
                                if (info.FieldName == fieldName)
                                {
                                    // The field's configured default becomes its initial value.
                                    ctrl.Value = info.DefaultValue;
                                    break;
                                }
                            }
                            TextBox tbInput = null;
                            // Each supported type keeps its text box inside a child control with
                            // one fixed ID, and the text box's own ID differs by type. Other types
                            // get no hooks.
                            switch (ctrl.ControlType)
                            {
                                case FieldType.Number:
                                    var numberField = (FieldControlTypes.NumberType)ctrl.FindControl("DradeZo2007");
                                    tbInput = numberField.FindControl("TxtNumber") as TextBox;
                                    break;
                                case FieldType.Money:
                                    var moneyField = (FieldControlTypes.MoneyType)ctrl.FindControl("DradeZo2007");
                                    tbInput = moneyField.FindControl("TxtMoney") as TextBox;
                                    break;
                                case FieldType.DateTime:
                                    var dateTimeField = (FieldControlTypes.DateTimeType)ctrl.FindControl("DradeZo2007");
                                    tbInput = dateTimeField.FindControl("PickDate") as TextBox;
                                    break;
                                case FieldType.Link:
                                    var linkField = (FieldControlTypes.LinkType)ctrl.FindControl("DradeZo2007");
                                    tbInput = linkField.FindControl("TxtLinkUrl") as TextBox;
                                    break;
                                case FieldType.Color:
                                    var colorField = (FieldControlTypes.ColorType)ctrl.FindControl("DradeZo2007");
                                    tbInput = colorField.FindControl("PickColor") as TextBox;
                                    break;
                                case FieldType.SingleLine:
                                    var textField = (FieldControlTypes.TextType)ctrl.FindControl("DradeZo2007");
                                    tbInput = textField.FindControl("TxtSingleLine") as TextBox;
                                    break;
                                default:
                                    break;
                            }
                            if (tbInput != null)
                            {
                                // The messager exists because GetTableRow adds one for exactly
                                // these types. Both client IDs are passed to onControlFocus and
                                // onControlBlur, and the box floats left beside the hint.
                                var messager = (InteractiveMessager)FindControl("InteractiveMessagerField" + fieldName);
                                messager.ControlToMessage = tbInput.ClientID;
                                tbInput.Attributes.Add("onfocus", "onControlFocus(" + tbInput.ClientID + "," + messager.ClientID + ");");
                                tbInput.Attributes.Add("onblur", "onControlBlur(" + tbInput.ClientID + "," + messager.ClientID + ");");
                                tbInput.Style.Add("float", "left");
                                tbInput.Style.Add("line-height", "100%");
                            }

                        }
                    }


                    // Required validators and empty checks are turned on only for fields in the
                    // must-fill list, so optional and hidden fields accept empty input. Region is
                    // not in this list; CheckRegion checks it on the server.
                    if (userSiteConfig.EnableUserReg)
                    {
                        PnlRegStep2.Visible = true;
                        ReqTxtAddress.Visible = GetEnableValid("Address");
                        InteractiveMessagerTxtAddress.IsValidEmpty = GetEnableValid("Address");
                        ReqTxtAim.Visible = GetEnableValid("Aim");
                        InteractiveMessagerTxtAim.IsValidEmpty = GetEnableValid("Aim");
                        ReqTxtBirthday.Visible = GetEnableValid("Birthday");
                        InteractiveMessagerTxtBirthday.IsValidEmpty = GetEnableValid("Birthday");
                        ReqTxtCompany.Visible = GetEnableValid("Company");
                        InteractiveMessagerTxtCompany.IsValidEmpty = GetEnableValid("Company");
                        ReqTxtDepartment.Visible = GetEnableValid("Department");
                        InteractiveMessagerTxtDepartment.IsValidEmpty = GetEnableValid("Department");
                        ReqTxtFaceHeight.Visible = GetEnableValid("FaceHeight");
                        InteractiveMessagerTxtFaceHeight.IsValidEmpty = GetEnableValid("FaceHeight");
                        ReqTxtFaceWidth.Visible = GetEnableValid("FaceWidth");
                        InteractiveMessagerTxtFaceWidth.IsValidEmpty = GetEnableValid("FaceWidth");
                        ReqTxtFax.Visible = GetEnableValid("Fax");
                        InteractiveMessagerTxtFax.IsValidEmpty = GetEnableValid("Fax");
                        ReqTxtHomepage.Visible = GetEnableValid("Homepage");
                        InteractiveMessagerTxtHomepage.IsValidEmpty = GetEnableValid("Homepage");
                        ReqTxtIDCard.Visible = GetEnableValid("IDCard");
                        InteractiveMessagerTxtIDCard.IsValidEmpty = GetEnableValid("IDCard");
                        ReqTxtHomePhone.Visible = GetEnableValid("HomePhone");
                        InteractiveMessagerTxtHomePhone.IsValidEmpty = GetEnableValid("HomePhone");
                        ReqTxtICQ.Visible = GetEnableValid("ICQ");
                        InteractiveMessagerTxtICQ.IsValidEmpty = GetEnableValid("ICQ");
                        ReqTxtMobile.Visible = GetEnableValid("Mobile");
                        InteractiveMessagerTxtMobile.IsValidEmpty = GetEnableValid("Mobile");
                        ReqTxtMSN.Visible = GetEnableValid("MSN");
                        InteractiveMessagerTxtMSN.IsValidEmpty = GetEnableValid("MSN");
                        ReqTxtPosTitle.Visible = GetEnableValid("PosTitle");
                        InteractiveMessagerTxtPosTitle.IsValidEmpty = GetEnableValid("PosTitle");
                        ReqTxtQQ.Visible = GetEnableValid("QQ");
                        InteractiveMessagerTxtQQ.IsValidEmpty = GetEnableValid("QQ");
                        ReqTxtSign.Visible = GetEnableValid("Sign");
                        InteractiveMessagerTxtSign.IsValidEmpty = GetEnableValid("Sign");
                        ReqTxtSpareEmail.Visible = GetEnableValid("SpareEmail");
                        InteractiveMessagerTxtSpareEmail.IsValidEmpty = GetEnableValid("SpareEmail");
                        ReqTxtTrueName.Visible = GetEnableValid("TrueName");
                        InteractiveMessagerTxtTrueName.IsValidEmpty = GetEnableValid("TrueName");
                        ReqTxtUC.Visible = GetEnableValid("UC");
                        InteractiveMessagerTxtUC.IsValidEmpty = GetEnableValid("UC");
                        ReqTxtUserFace.Visible = GetEnableValid("UserFace");
                        InteractiveMessagerTxtUserFace.IsValidEmpty = GetEnableValid("UserFace");
                        ReqTxtVocation.Visible = GetEnableValid("Vocation");
                        InteractiveMessagerTxtVocation.IsValidEmpty = GetEnableValid("Vocation");
                        ReqTxtYahoo.Visible = GetEnableValid("Yahoo");
                        InteractiveMessagerTxtYahoo.IsValidEmpty = GetEnableValid("Yahoo");
                        ReqTxtZipCode.Visible = GetEnableValid("ZipCode");
                        InteractiveMessagerTxtZipCode.IsValidEmpty = GetEnableValid("ZipCode");
                        ReqTxtOfficePhone.Visible = GetEnableValid("OfficePhone");
                        InteractiveMessagerTxtOfficePhone.IsValidEmpty = GetEnableValid("OfficePhone");
                        ReqTxtPHS.Visible = GetEnableValid("PHS");
                        InteractiveMessagerTxtPHS.IsValidEmpty = GetEnableValid("PHS");
                        ReqDropMarriage.Visible = GetEnableValid("Marriage");
                        InteractiveMessagerDropMarriage.IsValidEmpty = GetEnableValid("Marriage");
                        ReqDropIncome.Visible = GetEnableValid("Income");
                        InteractiveMessagerDropIncome.IsValidEmpty = GetEnableValid("Income");
                        ReqDropSex.Visible = GetEnableValid("Sex");
                        InteractiveMessagerDropSex.IsValidEmpty = GetEnableValid("Sex");
                        ReqDropPrivacy.Visible = GetEnableValid("Privacy");
                        InteractiveMessagerDropPrivacy.IsValidEmpty = GetEnableValid("Privacy");
                        // A question row is shown only when the feature is on and its text is set,
                        // which matches the rows OnPreInit moved.
                        if (userSiteConfig.EnableQAofReg)
                        {
                            if (!string.IsNullOrEmpty(userSiteConfig.RegQuestion1))
                            {
                                LitRegQuestion1.Text = userSiteConfig.RegQuestion1;
                                TrRegQuestion1.Visible = true;
                            }
                            if (!string.IsNullOrEmpty(userSiteConfig.RegQuestion2))
                            {
                                LitRegQuestion2.Text = userSiteConfig.RegQuestion2;
                                TrRegQuestion2.Visible = true;
                            }
                            if (!string.IsNullOrEmpty(userSiteConfig.RegQuestion3))
                            {
                                LitRegQuestion3.Text = userSiteConfig.RegQuestion3;
                                TrRegQuestion3.Visible = true;
                            }
                        }
                        if (userSiteConfig.EnableCheckCodeOfReg)
                        {
                            TrVcodeRegister.Visible = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the agreement text from ~/User/Protocol.txt into LitProtocol. A missing file or
        /// denied access shows an error that links to ../Default.aspx; other exceptions propagate.
        /// </summary>
        private void InitProtocol()
        {
            try
            {
                LitProtocol.Text = FileSystemObject.ReadFile(Request.MapPath("~/User/Protocol.txt"));
            }

            catch (FileNotFoundException)
            {
                WriteErrMsg(Resources.DynamicPageResources.User_Register_ErrMsg, "../Default.aspx");
            }
            catch (UnauthorizedAccessException)
            {
                WriteErrMsg(Resources.DynamicPageResources.User_Register_ErrMsgpurview, "../Default.aspx");
            }
        }

        /// <summary>
        /// Sends the visitor to ~/Index.aspx without registering.
        /// </summary>
        protected void BtnRegStep1NotApprove_Click(object sender, EventArgs e)
        {
            DynamicPage.DynamicResponseRedirect("~/Index.aspx");
        }

        /// <summary>
        /// Runs three user-name checks in order, each reporting through WriteErrMsg: the name is in
        /// the pipe-separated disabled list, the filter changes its length, or the filtered name
        /// already exists. Example: if the filter removes one character from a 6-character name,
        /// lengths 6 and 5 differ and the name is refused.
        /// </summary>
        private void CheckUserName()
        {
            if (StringHelper.FoundCharInArr(userSiteConfig.UserNameRegDisabled, TxtRegUserName.Text, "|"))//不能注册的用户名
            { WriteErrMsg(Resources.DynamicPageResources.User_Register_ErrForbidReg); }
            if (TxtRegUserName.Text.Length != Users.UserNamefilter(TxtRegUserName.Text).Length)//不能注册的用户名
            { WriteErrMsg(Resources.DynamicPageResources.User_Register_ErrUserNameFilter); }
            if (Users.Exists(Users.UserNamefilter(TxtRegUserName.Text)))
            { WriteErrMsg(Resources.DynamicPageResources.User_Register_ErrUserName); }
        }

        /// <summary>
        /// Runs only when one account per email is enforced. A non-null result from the email
        /// lookup means the address is already in use.
        /// </summary>
        private void CheckEmail()
        {
            if (!userSiteConfig.EnableMultiRegPerEmail && !Users.GetUsersByEmail(TxtEmail.Text).IsNull)
            { WriteErrMsg(Resources.DynamicPageResources.User_Register_ErrEmail); }
        }

        /// <summary>
        /// Compares the trimmed input with the generated code, ignoring case, so "aB3d " matches
        /// "AB3D". Skipped when code checking is off.
        /// </summary>
        private void CheckCode()
        {
            if (userSiteConfig.EnableCheckCodeOfReg && string.Compare(TxtValidateCode.Text.Trim(), VcodeRegister.ValidateCodeValue, StringComparison.OrdinalIgnoreCase) != 0)
            { WriteErrMsg(Resources.DynamicPageResources.User_Register_ErrValidate); }
        }

        /// <summary>
        /// Answers must match the configured answers exactly, with no trimming and with case
        /// counted, so "Blue" fails against "blue". Questions with empty text are not checked.
        /// </summary>
        private void CheckQAofReg()
        {
            if (userSiteConfig.EnableQAofReg)
            {
                if (!string.IsNullOrEmpty(userSiteConfig.RegQuestion1))
                { if (TxtRegAnswer1.Text != userSiteConfig.RegAnswer1) { WriteErrMsg(Resources.DynamicPageResources.User_Register_ErrAnswerOne); } }
                if (!string.IsNullOrEmpty(userSiteConfig.RegQuestion2))
                { if (TxtRegAnswer2.Text != userSiteConfig.RegAnswer2) { WriteErrMsg(Resources.DynamicPageResources.User_Register_ErrAnswerTwo); } }
                if (!string.IsNullOrEmpty(userSiteConfig.RegQuestion3))
                { if (TxtRegAnswer3.Text != userSiteConfig.RegAnswer3) { WriteErrMsg(Resources.DynamicPageResources.User_Register_ErrAnswerthree); } }
            }
        }

        /// <summary>
        /// Region is required only when it is in the must-fill list. An empty city counts as
        /// missing, and the error links back to Register.aspx.
        /// </summary>
        private void CheckRegion()
        {
            if (GetEnableValid("Region") && string.IsNullOrEmpty(Region.City))
            {
                WriteErrMsg(Resources.DynamicPageResources.User_Register_ErrRegionNull, "Register.aspx");
            }
        }

        /// <summary>
        /// Handles the submit. It returns early if registration is off or validators failed, then
        /// runs the server checks and builds UserInfo and ContacterInfo from the form. It registers
        /// with any enabled external user APIs and saves through Users.Add. It then grants rewards,
        /// sends the check email, logs in accounts with Normal status and shows the result with any
        /// API text.
        /// </summary>
        protected void BtnRegStep2_Click(object sender, EventArgs e)
        {
            if (!userSiteConfig.EnableUserReg) return;
            if (Page.IsValid)
            {
                // The checks run in this order: user name, email, code, questions, region.
                CheckUserName();
                CheckEmail();
                CheckCode();
                CheckQAofReg();
                CheckRegion();

                UserInfo userInfo = new UserInfo();

                userInfo.Question = TxtQuestion.Text;
                // The answer here and the password further down are put into UserInfo as MD5
                // hashes from StringHelper. The typed password is still passed to the external
                // APIs below.
                userInfo.Answer = StringHelper.MD5(TxtAnswer.Text);
                userInfo.Email = TxtEmail.Text;
                userInfo.UserFace = TxtUserFace.Text;
                userInfo.FaceWidth = DataConverter.CLng(TxtFaceWidth.Text);
                userInfo.FaceHeight = DataConverter.CLng(TxtFaceHeight.Text);
                userInfo.Sign = TxtSign.Text;
                userInfo.PrivacySetting = DataConverter.CLng(DropPrivacy.SelectedValue);

                // A random 10-character value. It is stored as LastPassword and also carried in
                // the login ticket's principal further down.
                string newLastPassword = DataSecurity.MakeRandomString(10);
                userInfo.LastPassword = newLastPassword;

                // Sex is parsed from the dropdown value with Enum.Parse. Marriage goes through
                // CLng and back to a string first, so its parse gets a number. Fields holds the
                // extension field rows from GetDataTableOfuseroption.
                ContacterInfo contacterInfo = new ContacterInfo
                    {
                        TrueName = TxtTrueName.Text,
                        Country = Region.Country,
                        Province = Region.Province,
                        City = Region.City,
                        Address = TxtAddress.Text,
                        ZipCode = TxtZipCode.Text,
                        OfficePhone = TxtOfficePhone.Text,
                        HomePhone = TxtHomePhone.Text,
                        Mobile = TxtMobile.Text,
                        Fax = TxtFax.Text,
                        Homepage = TxtHomepage.Text,
                        Email = TxtEmail.Text,
                        QQ = TxtQQ.Text,
                        Msn = TxtMSN.Text,
                        Icq = TxtICQ.Text,
                        Yahoo = TxtYahoo.Text,
                        UC = TxtUC.Text,
                        Aim = TxtAim.Text,
                        IdCard = TxtIDCard.Text,
                        Sex = (UserSexType)Enum.Parse(typeof(UserSexType), DropSex.SelectedValue),
                        Marriage = (UserMarriageType)Enum.Parse(typeof(UserMarriageType), DataConverter.CLng(DropMarriage.SelectedValue).ToString()),
                        Fields = GetDataTableOfuseroption()
                    };
                // Income is -1 when the income row is hidden, the same value Education always gets
                // on the next line.
                if (GetDisplayStyle("Income") != "none")
                {
                    contacterInfo.Income = DataConverter.CLng(DropIncome.SelectedValue);
                }
                else
                {
                    contacterInfo.Income = -1;
                }
                contacterInfo.Education = -1;
                contacterInfo.Company = TxtCompany.Text;
                contacterInfo.Department = TxtDepartment.Text;
                contacterInfo.ClientId = 0;
                contacterInfo.ParentId = 0;
                contacterInfo.CreateTime = DateTime.Now;
                contacterInfo.Owner = "";
                contacterInfo.UserType = ContacterType.Client;
                contacterInfo.UpdateTime = DateTime.Now;
                contacterInfo.UserName = Users.UserNamefilter(TxtRegUserName.Text);
                contacterInfo.Phs = TxtPHS.Text;

                // Birthday stays null when the picker text is empty, rather than taking the
                // picker's date.
                contacterInfo.Birthday = !String.IsNullOrEmpty(TxtBirthday.Text) ? (DateTime?) TxtBirthday.Date : null;
                contacterInfo.Position = TxtPosTitle.Text;

                // The filtered user name is the one stored in both UserInfo and ContacterInfo, not
                // the raw input.
                userInfo.UserName = Users.UserNamefilter(TxtRegUserName.Text);
                userInfo.UserPassword = StringHelper.MD5(TxtRegPassword.Text);
                userInfo.GroupId = userSiteConfig.GroupId;
                userInfo.JoinTime = DateTime.Now;
                userInfo.RegTime = DateTime.Now;
                userInfo.UserPoint = 0;
                userInfo.IsInheritGroupRole = true;
                // Status is set in steps: Normal by default, EmailCheckWait with email check,
                // AdminCheckWait with admin check, and EmailAdminCheckWait when both are on,
                // because the last test overrides the others. Only Normal leads to the automatic
                // login below.
                userInfo.Status = UserStatus.Normal;

                if (userSiteConfig.EmailCheckReg)
                {
                    userInfo.Status = UserStatus.EmailCheckWait;
                    // The 10-character check code is drawn from lowercase letters, digits and
                    // underscore. It is placed in the check email and its link.
                    userInfo.CheckNum = DataSecurity.MakeRandomString("abcdefghijklmnopqrstuvwxyz0123456789_", 10);
                }
                if (userSiteConfig.AdminCheckReg)
                {
                    userInfo.Status = UserStatus.AdminCheckWait;
                }
                if (userSiteConfig.EmailCheckReg && userSiteConfig.AdminCheckReg)
                {
                    userInfo.Status = UserStatus.EmailAdminCheckWait;
                }
                userInfo.EndTime = DateTime.Now;
                userInfo.Balance = 0;

                // Collects text returned by the external APIs; it is appended to the messages
                // shown at the end.
                string outString = "";
                //API 会员数据集成接口
                if (ApiData.IsAPiEnable())
                {
                    // When the first user API is on, RegUser must return the string true, and any
                    // other answer is shown as an error. outString is then replaced by RegLogOn's
                    // result.
                    outString = ApiFunction.RegUser(userInfo.UserName, TxtRegPassword.Text, userInfo.Question, userInfo.Answer, userInfo.Email, contacterInfo.TrueName, contacterInfo.Sex.ToString(), contacterInfo.Birthday.ToString(), contacterInfo.QQ, contacterInfo.Msn, contacterInfo.Mobile, contacterInfo.OfficePhone, contacterInfo.Province, contacterInfo.City, contacterInfo.Address, contacterInfo.ZipCode, contacterInfo.Homepage);
                    if (outString != "true")
                    {
                        WriteErrMsg(outString + Resources.DynamicPageResources.User_Register_RegAuthentication);
                    }
                    outString = ApiFunction.RegLogOn(userInfo.UserName, TxtRegPassword.Text, "1");
                }
                if (DradeZo.Api.API_UC.IsAPiEnable())
                {
                    // The second API returns a user id, and zero or less is a failure. Codes -1 to
                    // -3 report a user-name problem, -4 to -6 an email problem, and any other code
                    // a general failure. On success, its sync-login output is appended to
                    // outString.
                    int uid = DataConverter.CLng(API_UC_Client.uc_user_register(userInfo.UserName, TxtRegPassword.Text, userInfo.Email));
                    if (uid <= 0)
                    {
                        switch (uid)
                        {
                            case -3:
                            case -2:
                            case -1:
                                WriteErrMsg(Resources.DynamicPageResources.User_Register_CheckUserName);
                                break;
                            case -6:
                            case -5:
                            case -4:
                                WriteErrMsg("Email已存在或Email格式错误");
                                break;
                            default:
                                WriteErrMsg("注册失败,请联系管理员");
                                break;
                        }
                    }
                    else
                    {
                        outString = outString + DradeZo.Api.API_UC_Client.uc_user_synlogin(uid);
                    }
                }

                // When Users.Add returns false, the generic registration error is shown.
                // Everything in this branch runs only after a successful save.
                if (Users.Add(userInfo, contacterInfo))
                {
                    // Records a referral when the query string carries a referrer userId.
                    RegisterPromotion();

                    var model = ModelManager.GetModelInfoByModelType(ModelType.SystemModel);
                    var tableName = model.TableName;
                    // The extension field values in contacterInfo.Fields are written to the system
                    // model's table.
                    Users.AddUserOption(tableName, contacterInfo);

                    // Money, validity and points are each granted only when their setting is
                    // non-zero.
                    if (userSiteConfig.PresentMoney != 0)//赠送金钱
                    {
                        UserMoney user = new UserMoney();
                        user.IncreaseForUsers(userInfo.UserId.ToString(), (decimal)userSiteConfig.PresentMoney, "注册时赠送的金钱", true, "注册时赠送的金钱");
                    }
                    if (userSiteConfig.PresentValidNum != 0)//赠送有效期
                    {
                        int ValidNum = 0;
                        // A setting of -1 gives 9999. Otherwise unit 2 multiplies by 30, unit 3
                        // multiplies by 365, and unit 1 or any other unit keeps the number.
                        // Example: 2 with unit 3 gives 730.
                        if (userSiteConfig.PresentValidNum == -1)
                        {
                            ValidNum = 9999;
                        }
                        else
                        {
                            switch (userSiteConfig.PresentValidUnit)
                            {
                                case 1:
                                    ValidNum = userSiteConfig.PresentValidNum; break;
                                case 2:
                                    ValidNum = userSiteConfig.PresentValidNum * 30; break;
                                case 3:
                                    ValidNum = userSiteConfig.PresentValidNum * 365; break;
                                default:
                                    ValidNum = userSiteConfig.PresentValidNum; break;
                            }
                        }
                        UserDate user = new UserDate();
                        user.IncreaseForUsers(userInfo.UserId.ToString(), ValidNum, Resources.DynamicPageResources.User_Register_PresentValidity, true, Resources.DynamicPageResources.User_Register_PresentValidity);
                    }
                    if (userSiteConfig.PresentPoint != 0)//赠送点数
                    {
                        UserPoint user = new UserPoint();
                        user.IncreaseForUsers(userInfo.UserId.ToString(), userSiteConfig.PresentPoint, Resources.DynamicPageResources.User_Register_PresentDot, true, Resources.DynamicPageResources.User_Register_PresentDot);
                    }
                    //赠送经验
                    int presentExp = (int)SiteConfig.UserConfig.PresentExp;
                    // Experience is granted on every successful registration, even when PresentExp
                    // is zero. The value is read through SiteConfig.UserConfig here.
                    Users.UpdateUserExp(new UserExpLogInfo(presentExp, 1, userInfo.UserName, "新会员注册赠送积分", false));//更新用户经验值

                    // With email check on, the mail template gets {$CheckNum} and {$CheckUrl}
                    // replaced. The URL is the request authority, then BasePath, then
                    // User/RegisterCheck.aspx with the URL-encoded user name and the check code.
                    // Sent and failed mails both show a success message, each with its own text.
                    if (userSiteConfig.EmailCheckReg)
                    {
                        SmtpMailSender email = new SmtpMailSender();
                        email.IsBodyHtml = true;
                        email.FromName = SiteConfig.SiteInfo.SiteName;
                        email.MailToAddressList.Add(new MailAddress(userInfo.Email));
                        email.MailBody = userSiteConfig.EmailOfRegCheck.Replace("{$CheckNum}", userInfo.CheckNum)
                            .Replace("{$CheckUrl}", Request.Url.GetLeftPart(UriPartial.Authority) + BasePath + "User/RegisterCheck.aspx?UserName=" + HttpUtility.UrlEncode(userInfo.UserName) + "&CheckNum=" + userInfo.CheckNum);
                        email.Subject = SiteConfig.SiteInfo.SiteName + Resources.DynamicPageResources.User_Register_Validate;
                        if (email.Send() == MailState.Send_OK)
                        {
                            WriteSuccessMsg(Resources.DynamicPageResources.User_Register_SuccessMsg + outString, AppendUrl("../Default.aspx"));
                        }
                        else
                        {
                            WriteSuccessMsg(Resources.DynamicPageResources.User_Register_ErrValidate2 + outString, AppendUrl("../Default.aspx"));
                        }
                    }

                    string regCompanyMsg = string.Empty;
                    // The company-registration hint is added only when the setting is on and the
                    // site has the Vs product option.
                    if (userSiteConfig.EnableRegCompany && SiteConfig.CheckProduct(ProductOptions.Vs))
                    {
                        regCompanyMsg = Resources.DynamicPageResources.User_Register_regCompanyMsg;
                    }

                    //自动登录
                    if (userInfo.Status == UserStatus.Normal)
                    {
                        // Only accounts with Normal status are logged in. The forms ticket carries
                        // the serialized principal with user name, culture and LastPassword,
                        // expires at DateTime.MaxValue and is not persistent.
                        UserPrincipal upal = new UserPrincipal
                        {
                            UserName = userInfo.UserName,
                            UserCulture = userInfo.UserCultureName,
                            LastPassword = userInfo.LastPassword
                        };
                        var ticket = new FormsAuthenticationTicket(1, userInfo.UserName, DateTime.Now, DateTime.MaxValue, false, upal.SerializeToString());
                        ManageCookies.CreateUserCookie(ticket, false, DateTime.Now);
                    }

                    // When the shop requires a pay password and VersionHelper.IsPririFen is true,
                    // the user is redirected to set one, and no success message is shown.
                    if (SiteConfig.ShopConfig.IsPayPassword && VersionHelper.IsPririFen)//强制会员注册时设置支付密码
                    {
                        DynamicPage.DynamicResponseRedirect("Shop/RegisterPayPassword.aspx?Url=Register");
                        return;
                    }

                    // The success text gets {$regCompanyMsg} and {$outstring} filled in.
                    string returnMsg = Resources.DynamicPageResources.User_Register_RegSuccess.Replace("{$regCompanyMsg}", regCompanyMsg);
                    returnMsg = returnMsg.Replace("{$outstring}", outString);
                    // Only an absolute http or https ReturnUrl adds a second link back to that
                    // page. Relative or empty values lead only to the home page.
                    if (ReturnUrl.ToLower().StartsWith("http://") || ReturnUrl.ToLower().StartsWith("https://"))
                    {
                        var urlList = new[] { "返回首页", BasePage.AppendUrl("../Default.aspx"), "返回注册前页面", AppendUrl(ReturnUrl) };
                        WriteSuccessMsg(returnMsg, urlList);
                    }
                    else
                    {
                        WriteSuccessMsg(returnMsg, AppendUrl("~/Default.aspx"));
                    }
                }
                else
                {
                    WriteErrMsg(Resources.DynamicPageResources.User_Register_RegErr);
                }
            }

        }

        /// <summary>
        /// Collects extension field values into a DataTable with columns FieldName, FieldValue,
        /// FieldType and FieldLevel, must-fill fields first and optional ones second. Built-in
        /// fields are not included, because they are set on ContacterInfo directly.
        /// </summary>
        private DataTable GetDataTableOfuseroption()
        {
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("FieldName");
            dataTable.Columns.Add("FieldValue");
            dataTable.Columns.Add("FieldType");
            dataTable.Columns.Add("FieldLevel");

            var fieldMust = string.IsNullOrEmpty(userSiteConfig.RegFieldsMustFill) ? new string[0] : userSiteConfig.RegFieldsMustFill.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            var fieldSelect = string.IsNullOrEmpty(userSiteConfig.RegFieldsSelectFill) ? new string[0] : userSiteConfig.RegFieldsSelectFill.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            FillDataTable(dataTable, fieldMust);
            FillDataTable(dataTable, fieldSelect);

            return dataTable;
        }

        /// <summary>
        /// Adds rows only for entries that have a name before the IsOption marker, using the part
        /// before the marker; other entries are skipped.
        /// </summary>
        private void FillDataTable(DataTable dataTable, string[] regFillArr)
        {
            foreach (string regFill in regFillArr)
            {
                int includeOption = regFill.IndexOf("|IsOption");
                if (includeOption > 0)
                {
                    string fieldName = regFill.Substring(0, includeOption);
                    AddDataTable(dataTable, fieldName);
                }
            }
        }

        /// <summary>
        /// Reads one FieldControl by its Field-prefixed ID and adds rows according to its type.
        /// Content passes its value through RemoveXss. Picture, File and MultiplePhoto use the
        /// inner control's FieldValue. Select and all other types use the control's Value, and
        /// Property and Price add nothing.
        /// </summary>
        private void AddDataTable(DataTable dataTable, string userOption)
        {
            FieldControl ctrl = (FieldControl)FindControl("Field" + userOption);
            switch (ctrl.ControlType)
            {
                case FieldType.Content:
                    var ct = (FieldControlTypes.ContentType)ctrl.FindControl("DradeZo2007");
                    AddNewRows(dataTable, ctrl.FieldName, StringHelper.RemoveXss(ct.FieldValue), ctrl.ControlType, ctrl.FieldLevel);
                    break;
                case FieldType.Picture:
                    var pt = (FieldControlTypes.PictureType)ctrl.FindControl("DradeZo2007");
                    AddNewRows(dataTable, ctrl.FieldName, pt.FieldValue, ctrl.ControlType, ctrl.FieldLevel);
                    break;
                case FieldType.File:
                    var ft = (FieldControlTypes.FileType)ctrl.FindControl("DradeZo2007");
                    AddNewRows(dataTable, ctrl.FieldName, ft.FieldValue, ctrl.ControlType, ctrl.FieldLevel);
                    string[] arrrs = ft.FieldValue.Split(new[] { "$$$" }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var arrr in arrrs)
                    {
                        string[] arr = arrr.Split('|');
                        DataSecurity.UrlEncode(arr[1], true);

                    }
                    // When the file field's setting at index 3 converts to true, a second row is
                    // added. It is named by the setting at index 4 and holds the file size.
                    if (DataConverter.CBoolean(ctrl.Settings[3]))
                    {
                        AddNewRows(dataTable, ctrl.Settings[4], ft.FileSize, ctrl.ControlType, ctrl.FieldLevel);
                    }
                    break;
                case FieldType.MultiplePhoto:
                    var mt = (FieldControlTypes.MultiplePhotoType)ctrl.FindControl("DradeZo2007");
                    AddNewRows(dataTable, ctrl.FieldName, mt.FieldValue, ctrl.ControlType, ctrl.FieldLevel);
                    string[] arrm = mt.FieldValue.Split(new[] { "$$$" }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var arrr in arrm)
                    {
                        string[] arr = arrr.Split('|');
                        DataSecurity.UrlEncode(arr[1]);
                    }
                    break;
                case FieldType.Select:
                    AddNewRows(dataTable, ctrl.FieldName, ctrl.Value, ctrl.ControlType, ctrl.FieldLevel);
                    break;
                case FieldType.Property:
                case FieldType.Price:
                    break;
                default:
                    AddNewRows(dataTable, ctrl.FieldName, ctrl.Value, ctrl.ControlType, ctrl.FieldLevel);
                    break;
            }
        }

        //添加字段
        private void AddNewRows(DataTable dataTable, string fieldName, string fieldValue, FieldType fieldType, int fieldLevel)
        {
            // Appends one row; the column names match those created in GetDataTableOfuseroption.
            DataRow newRow = dataTable.NewRow();
            newRow["FieldName"] = fieldName;
            newRow["FieldValue"] = fieldValue;
            newRow["FieldType"] = fieldType;
            newRow["FieldLevel"] = fieldLevel;
            dataTable.Rows.Add(newRow);
        }

        /// <summary>
        /// Returns a CSS display value: empty when the field is in either list, none otherwise.
        /// Example: with must-fill TrueName,Income, GetDisplayStyle("Income") gives an empty string
        /// and the income list is bound.
        /// </summary>
        protected string GetDisplayStyle(string field)
        {
            if (StringHelper.FoundCharInArr(userSiteConfig.RegFieldsMustFill, field, ","))
                return "";
            if (StringHelper.FoundCharInArr(userSiteConfig.RegFieldsSelectFill, field, ","))
                return "";
            return "none";
        }

        /// <summary>
        /// True only for fields in the must-fill list, so optional fields return false.
        /// </summary>
        protected bool GetEnableValid(string field)
        {
            if (StringHelper.FoundCharInArr(userSiteConfig.RegFieldsMustFill, field, ","))
                return true;
            return false;
        }

        /// <summary>
        /// Client callback script, set in Page_Load when registration is on.
        /// </summary>
        protected string callBackReference;
        /// <summary>
        /// The decoded and HTML-encoded ReturnUrl query value, set in Page_Load on every request.
        /// </summary>
        protected string ReturnUrl;

        /// <summary>
        /// ASP.NET calls this after RaiseCallbackEvent in the same callback request, and the stored
        /// answer is sent back to the client.
        /// </summary>
        public string GetCallbackResult()
        {
            return result;
        }

        /// <summary>
        /// Answers the availability check. It returns empty when no name is given, disabled when
        /// the name is in the pipe-separated disabled list, and true when the filtered name already
        /// exists. It returns false when the name is free, so true means the name is taken.
        /// </summary>
        public void RaiseCallbackEvent(string eventArgument)
        {
            if (string.IsNullOrEmpty(eventArgument))
            {
                result = "empty";
                return;
            }

            if (StringHelper.FoundCharInArr(userSiteConfig.UserNameRegDisabled, eventArgument, "|"))
            {
                result = "disabled";
                return;
            }

            if (Users.Exists(Users.UserNamefilter(eventArgument)))
            {
                result = "true";
                return;
            }

            result = "false";
        }

        /// <summary>
        /// Carries the callback answer from RaiseCallbackEvent to GetCallbackResult.
        /// </summary>
        protected string result;

        /// <summary>
        /// A positive userId query value names the referring member, and zero or less skips the
        /// referral. When that member's name is not empty, the new filtered user name, the
        /// referrer's name and the client IP are recorded.
        /// </summary>
        private void RegisterPromotion()
        {
            int userId = BasePage.RequestInt32("userId");
            if (userId > 0)
            {
                string userName = Users.GetUserById(userId).UserName;
                if (!string.IsNullOrEmpty(userName))
                {
                    string ip = PEContext.Current.UserHostAddress;
                    RegisterPromotionManage.Add(Users.UserNamefilter(TxtRegUserName.Text), userName, ip);
                }
            }
        }
    }
}
