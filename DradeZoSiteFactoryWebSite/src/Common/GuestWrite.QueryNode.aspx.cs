/*
 * Renders a guest submission form for a content model bound to a node and saves what the guest
 * enters as content. On first load, the model's fields are bound to the ContentForm repeater, plus
 * a verification code field when that is enabled. The repeater's ItemDataBound handler pre-fills
 * certain fields and records the avatar dropdown's client ID, which InitJs then uses in the script
 * it registers. On submit, the repeater values become a DataTable of
 * FieldName/FieldValue/FieldType/FieldLevel rows. The code is checked and removed, default public
 * fields are added, status is set from the node's workflow, and ContentManage.Add stores the rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Survey;

namespace DradeZo.SiteFactory.WebSite.Common
{
    /// <summary>
    /// GuestWrite 的摘要说明
    /// </summary>
    public class GuestWrite : Web.UI.DynamicPage
    {
        int m_ModelId = 0;  //模型ID
        int m_NodeId = 0;  //节点ID
        /// <summary>
        /// Client ID of the GuestImages field's dropdown, set in ContentForm_OnItemDataBound and
        /// read by InitJs; it stays null when the model has no GuestImages field.
        /// </summary>
        private string m_UserPic;
        protected System.Web.UI.WebControls.Localize Localize2;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.ScriptManager SmContent;
        protected System.Web.UI.WebControls.Localize Localize1;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedRepeater ContentForm;
        protected System.Web.UI.WebControls.Button EBtnSubmit;
        protected System.Web.UI.WebControls.Button BtnCancel;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both IDs are read on every request, postbacks included, because the submit and
            // cancel handlers depend on them.
            m_ModelId = RequestInt32("modelId");
            m_NodeId = RequestInt32("id");
            // An error message is written when CheckBindingModel returns true for this node and
            // model pair.
            if (ModelManager.CheckBindingModel(m_NodeId, m_ModelId))
            {
                WriteErrMsg(Resources.DynamicPageResources.Common_GuestWrite_CheckModel);
            }
            if (!IsPostBack)   //如果不是回发
            {
                IList<FieldInfo> list = Field.GetFieldList(m_ModelId, false);
                if (ModelManager.GetISEnableVerificationCode(m_ModelId))
                {
                    // Appended last, so the code value follows all model fields in the repeater
                    // and in the table built on submit.
                    list.Add(ModelManager.GetValidateCode());
                }
                ContentForm.DataSource = list;
                ContentForm.DataBind();
                // Must run after DataBind, since m_UserPic is only filled while repeater items are
                // bound.
                this.InitJs();
            }
        }

        /// <summary>
        /// 提交事件
        /// </summary>
        protected void EBtnSubmit_Click(object sender, EventArgs e)
        {
            if (m_NodeId == 0) //如果id为0
            {
                WriteErrMsg(GetGlobalDynamicPage("Common_GuestWrite_NoNoteID"));
            }
            
            //获得栏目
            NodeInfo node = Nodes.GetCacheNodeById(m_NodeId);
            if (node.IsNull)
            {
                WriteErrMsg(GetGlobalDynamicPage("Common_GuestWrite_NoCote"));
            }

            //从repeater中提取所有的值
            DataTable postValueDt = GetDataTableFromRepeater();
            //验证码验证
            if (ModelManager.GetISEnableVerificationCode(m_ModelId))
            {
                // The code row is second-to-last: it was the last repeater item, and
                // GetDataTableFromRepeater then appends the Inputer row. Example: four model
                // fields plus the code give five rows, Inputer makes six, so index 4 holds the
                // code.
                DataRow dr = postValueDt.Rows[postValueDt.Rows.Count - 2];

                //检查验证码
                object validateCode = System.Web.HttpContext.Current.Session["ValidateCodeSession"];
                // Fails when the session holds no code or the entered text differs; string.Compare
                // with two arguments is culture-aware and case-sensitive.
                if (validateCode == null || string.Compare(dr["FieldValue"].ToString(), validateCode.ToString()) != 0)
                {
                    WriteErrMsg(GetGlobalDynamicPage("Common_GuestWrite_ValidateCode_ErrMsg"));
                }

                // Removed so the verification code is not stored as a content field.
                postValueDt.Rows.Remove(dr);//从datatable中移除验证码
            }

            //集体增加公共字段的记录,此处仅作最基本的保障，一般情况下添加字段的用户都要设置status，EliteLevel字段
            DataRow drWithPublicField = null;
            // Each missing public field gets a default row, so the table passed to
            // ContentManage.Add carries status, EliteLevel, Priority and UpdateTime values.
            if (!ExistsField("status", postValueDt))
            {
                drWithPublicField = postValueDt.NewRow();
                drWithPublicField["FieldName"] = "status";
                drWithPublicField["FieldValue"] = 0;
                drWithPublicField["FieldType"] = FieldType.HiddenField;
                drWithPublicField["FieldLevel"] = 0;
                postValueDt.Rows.Add(drWithPublicField);
            }
            // The lowercase name still matches an "EliteLevel" row when the table's CaseSensitive
            // setting is false, which is the DataTable default.
            if (!ExistsField("elitelevel", postValueDt))
            {
                drWithPublicField = postValueDt.NewRow();
                drWithPublicField["FieldName"] = "EliteLevel";
                drWithPublicField["FieldValue"] = 0;
                drWithPublicField["FieldType"] = FieldType.Number;
                drWithPublicField["FieldLevel"] = 0;
                postValueDt.Rows.Add(drWithPublicField);
            }
            if (!ExistsField("Priority", postValueDt))
            {
                drWithPublicField = postValueDt.NewRow();
                drWithPublicField["FieldName"] = "Priority";
                drWithPublicField["FieldValue"] = 0;
                drWithPublicField["FieldType"] = FieldType.Number;
                drWithPublicField["FieldLevel"] = 0;
                postValueDt.Rows.Add(drWithPublicField);
            }
            if (!ExistsField("UpdateTime", postValueDt))
            {
                drWithPublicField = postValueDt.NewRow();
                drWithPublicField["FieldName"] = "UpdateTime";
                // Local server time, formatted as year-month-day hours:minutes:seconds.
                drWithPublicField["FieldValue"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                drWithPublicField["FieldType"] = FieldType.DateTime;
                drWithPublicField["FieldLevel"] = 0;
                postValueDt.Rows.Add(drWithPublicField);
            }

            string successMsg = GetGlobalDynamicPage("Common_GuestWrite_SuccessAddCommentWitePass"); //默认消息提示
            //如果此栏目没有绑定工作流则将状态设置为审核通过
            DataRow[] drs = postValueDt.Select("FieldName = 'status'");
            // A WorkFlowId of -1 publishes the entry directly as status 99 with the sent message;
            // any other value leaves it at status 0 with the default message.
            if (node.WorkFlowId == -1)
            {
                drs[0]["FieldValue"] = "99"; //设置为审核通过状态
                successMsg = GetGlobalDynamicPage("Common_GuestWrite_SuccessSent");
            }
            else
            {
                drs[0]["FieldValue"] = "0"; //设置为待审核状态
            }
            if (ContentManage.Add(m_ModelId, postValueDt))
            {
                // The success message points back to the node's category index, the same page the
                // cancel button opens.
                WriteSuccessMsg(successMsg, SiteConfig.SiteInfo.VirtualPath + "Category_" + m_NodeId + "/index.aspx");
            }
            else
            {
                WriteErrMsg(GetGlobalDynamicPage("Common_GuestWrite_FailMesage"));
            }
        }

        /// <summary>
        /// 检查字段在DataTable中是否存在
        /// </summary>
        private bool ExistsField(string fieldName, DataTable dt)
        {
            // True when any row's FieldName equals the given name under the table's string
            // comparison rules.
            DataRow[] drs = dt.Select("FieldName='" + fieldName + "'");
            return drs.Length > 0;
        }

        private DataTable GetDataTableFromRepeater()
        {
            ModelUtility mu = new ModelUtility();
            // ModelUtility turns the repeater's field controls into one row per field.
            DataTable postValueDT = mu.GetDataTableFromContentForm(ContentForm);

            // Falls back to "Anonymous" when there is no HTTP context or the current user name is
            // empty.
            string userName = "Anonymous";

            if (System.Web.HttpContext.Current != null)
            {
                if (!String.IsNullOrEmpty(PEContext.Current.User.UserName))
                {
                    userName = PEContext.Current.User.UserName;
                }
            }

            DataRow dr = postValueDT.NewRow();
            dr["FieldName"] = "Inputer";
            dr["FieldValue"] = userName;
            dr["FieldType"] = FieldType.SingleLineText;
            dr["FieldLevel"] = 0;
            // Added last, which is what places the verification code row second-to-last in
            // EBtnSubmit_Click.
            postValueDT.Rows.Add(dr);

            return postValueDT;
        }

        protected void ContentForm_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items carry no FieldInfo, so only data items are
            // handled.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                //获取FieldControl
                DradeZo.SiteFactory.ModelControls.FieldControl fieldCon = (DradeZo.SiteFactory.ModelControls.FieldControl)e.Item.FindControl("Field");

                if (fieldCon == null)
                {
                    ControlCollection controls = e.Item.Controls;
                    var itemIndex = -1;
                    if (itemIndex < 0)
                    {
                        // When the field control is not found directly, each child control is
                        // searched in turn and the first match stops the loop.
                        for (int i = 0; i < controls.Count; i++)
                        {
                            var control = controls[i];
                            if (control == null) continue;

                            fieldCon = (DradeZo.SiteFactory.ModelControls.FieldControl)control.FindControl("Field");
                            itemIndex = i;
                            if (fieldCon != null) break;
                        }
                    }
                    else
                    {
                        fieldCon = (DradeZo.SiteFactory.ModelControls.FieldControl)controls[itemIndex].FindControl("Field");
                    }
                }
                

                //获取FieldInfo
                FieldInfo fieldInfo = (FieldInfo)e.Item.DataItem;

                FieldType type = fieldCon.ControlType;

                //如果是投票下拉列表
                if (type == FieldType.DropDownQuestionnaryList)
                {
                    // Questionnaire dropdowns receive the node ID as their value.
                    fieldCon.Value = m_NodeId.ToString();
                }

                
                //如果是用户名,并且系统获取到了当前已登入的用户
                if (fieldInfo.FieldName == "GuestName" && System.Web.HttpContext.Current != null && !string.IsNullOrEmpty(PEContext.Current.User.UserName))
                {
                    // Pre-fills the guest name with the logged-in user's name.
                    fieldCon.Value = PEContext.Current.User.UserName;
                }
                // The suffix targets the dropdown rendered inside the field control, whose
                // selection drives the avatar preview script.
                if (fieldInfo.FieldName == "GuestImages")
                    m_UserPic = fieldCon.ClientID + "_DradeZo2007_DrpList";
            }
        }

        protected void EBtnSubmit_Cancel(object sender, EventArgs e)
        {
            // Cancel discards the form and returns to the node's category index.
            ResponseRedirect(SiteConfig.SiteInfo.VirtualPath + "Category_" + m_NodeId + "/index.aspx");
        }

        /// <summary>
        /// 初始化JS
        /// </summary>
        private void InitJs()
        {
            StringBuilder js = new StringBuilder();
            // Once the DOM is ready, the script shows the chosen avatar image and refreshes it
            // whenever the dropdown selection changes.
            js.Append("<script language=\"javascript\" type=\"text/javascript\">");
            js.Append(" $(document).ready(function(){");
            js.Append(" if($(\"#" + m_UserPic + "\")!=null){");
            js.Append("UserPicChange($(\"#" + m_UserPic + "\").val());");
            js.Append("$(\"#" + m_UserPic + "\").change(function(){ ");
            js.Append("UserPicChange($(\"#" + m_UserPic + "\").val());");
            js.Append("}); }});");
            js.Append(" function UserPicChange(value){");
            // Any earlier preview image is removed before a new one is inserted after the
            // dropdown, with its source built as ../Images/Comment/ plus the selected value plus
            // .gif.
            js.Append("if($(\"#userPic\")!=null){$(\"#userPic\").remove();}");
            js.Append(" $(\"#" + m_UserPic
                      + "\").after(\"<img id='userPic' src=../Images/Comment/\"+value+\".gif />\");}");
            js.Append("</script>");
            // The SelectUserPic key keeps the block from being registered twice on the page.
            if (!this.Page.ClientScript.IsClientScriptBlockRegistered("SelectUserPic"))
            {
                this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "SelectUserPic", js.ToString());
            }
        }
    }
}
