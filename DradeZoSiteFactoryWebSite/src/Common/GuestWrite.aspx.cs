/*
 * Lets a visitor submit content for a content model into a node. On the first request the model's
 * front-end fields, plus a verification-code field when enabled, are bound to the ContentForm
 * repeater. On postback the repeater is read back into a table of FieldName, FieldValue, FieldType
 * and FieldLevel rows, which is checked, completed with defaults and passed to ContentManage.Add.
 * ContentForm_OnItemDataBound runs during DataBind and sets m_UserPic, which InitJs writes into
 * the avatar-preview script, so InitJs must run after DataBind. m_ModelId and m_NodeId come from
 * the query string on every request, and the submit handler may replace m_NodeId with a node
 * chosen on the form.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Contents;
using System.Text;
using DradeZo.Framework.Components;


namespace DradeZo.SiteFactory.WebSite.Common
{
    public partial class GuestWrite : DynamicPage
    {
        /// <summary>
        /// Read from the query string in Page_Load on every request, including postbacks, because
        /// the submit and cancel handlers use them.
        /// </summary>
        int m_ModelId;   
        int m_NodeId;
        /// <summary>
        /// Element id set in ContentForm_OnItemDataBound when a GuestImages field is bound, and
        /// read by InitJs.
        /// </summary>
        string m_UserPic;

        protected void Page_Load(object sender, EventArgs e)
        {
            m_ModelId = RequestInt32("modelId");
            m_NodeId = RequestInt32("id");

            // This check runs on postbacks as well, so a submit is checked against the same node
            // and model.
            if (ModelManager.CheckBindingModel(m_NodeId, m_ModelId))//检测节点是否已经绑定指定的内容模型
                this.WriteErrMsg(Resources.DynamicPageResources.Common_GuestWrite_CheckModel);

            if (!IsPostBack)
            {
                IList<FieldInfo> FieldInfoFrontShow = Field.GetFieldList(m_ModelId, false);

                // The verification-code field is appended last, so it is bound as the final
                // repeater item.
                if (ModelManager.GetISEnableVerificationCode(m_ModelId))//是否启用验证码
                {
                    FieldInfoFrontShow.Add(ModelManager.GetValidateCode());//最后添加验证码字段
                }

                ContentForm.DataSource = FieldInfoFrontShow;
                ContentForm.DataBind();

                // Must follow DataBind, because m_UserPic is only set while the repeater items are
                // bound.
                InitJs();

                // Cancel navigates in the browser to the application's Index.aspx, and the
                // trailing return ends the click handler.
                BtnCancel.Attributes.Add("onclick", "window.location='"+Request.ApplicationPath+"/Index.aspx';return");
            }
        }


        protected void EBtnSubmit_Click(object sender, EventArgs e)
        {
            // Holds the form rows plus the Inputer row appended by GetDataTableFromRepeater.
            DataTable dtContent = GetDataTableFromRepeater();


            DataRow[] DrRow = dtContent.Select("FieldName = 'nodeid'");
            // A node picked on the form takes priority over the id from the query string.
            if (DrRow.Length > 0) //从repertater中取得nodeid
            {
                m_NodeId = DataConverter.CLng(dtContent.Select("FieldName = 'nodeid'")[0]["FieldValue"]);
            }
            else
            {
                dtContent.Rows.Add("NodeId", m_NodeId, FieldType.NodeType, 0); //表单中没有栏目时，内容存入请求的栏目
            }
            // The node checks run in order: the id must be non-zero, the node must be found in the
            // cache (not IsNull), and then the node must permit adding content.
            if (m_NodeId == 0) this.WriteErrMsg(Resources.DynamicPageResources.Common_GuestWrite_NoNoteID);

            NodeInfo NInfo = Nodes.GetCacheNodeById(m_NodeId);//取得节点属性
            if (NInfo.IsNull)  this.WriteErrMsg(Resources.DynamicPageResources.Common_GuestWrite_NoCote);
            if (!Nodes.CheckNodePermission(m_NodeId)) this.WriteErrMsg(Resources.DynamicPageResources.Common_GuestWrite_NodeCanNotAddContent);

            if (ModelManager.GetISEnableVerificationCode(m_ModelId))//启用验证码
            {
                DataRow validateCodeRow = dtContent.Rows[dtContent.Rows.Count - 2];
                // The compare is case-sensitive, so a code typed in a different case fails, and a
                // session that holds no code fails too.
                if (HttpContext.Current.Session["ValidateCodeSession"] == null || String.Compare(validateCodeRow["FieldValue"].ToString(), HttpContext.Current.Session["ValidateCodeSession"].ToString()) != 0)//验证码无效
                {
                    this.WriteErrMsg(Resources.DynamicPageResources.Common_GuestWrite_ValidateCode_ErrMsg);
                }
                // The code row is removed so that it is not stored with the content.
                dtContent.Rows.Remove(validateCodeRow);//删除验证码对应的这行
            }

            DataRow NewRow = null;

            // Any status value posted by the form is discarded, and status is rebuilt below.
            foreach (DataRow statusRow in dtContent.Select("FieldName = 'status'"))
            {
                dtContent.Rows.Remove(statusRow);
            }

            // This check always passes after the loop above, so every submission starts with
            // status 0, and the workflow check below relies on this row being present.
            if (!ExistsField("status", dtContent))
            {
                NewRow = dtContent.NewRow();
                NewRow["FieldName"] = "status";
                NewRow["FieldValue"] = 0;
                NewRow["FieldType"] = FieldType.Number;
                NewRow["FieldLevel"] = 0;
                dtContent.Rows.Add(NewRow);
            }
           
            // EliteLevel, Priority and UpdateTime get default values only when the form did not
            // supply them.
            if (!ExistsField("elitelevel", dtContent))
            {
                NewRow = dtContent.NewRow();
                NewRow["FieldName"] = "EliteLevel";
                NewRow["FieldValue"] = 0;
                NewRow["FieldType"] = FieldType.Int;
                NewRow["FieldLevel"] = 0;
                dtContent.Rows.Add(NewRow);
            }

            if (!ExistsField("Priority", dtContent))
            {
                NewRow = dtContent.NewRow();
                NewRow["FieldName"] = "Priority";
                NewRow["FieldValue"] = 0;
                NewRow["FieldType"] = FieldType.Int;
                NewRow["FieldLevel"] = 0;
                dtContent.Rows.Add(NewRow);
            }
            if (!ExistsField("UpdateTime", dtContent))
            {
                NewRow = dtContent.NewRow();
                NewRow["FieldName"] = "UpdateTime";
                // Uses the server's local time on a 24-hour clock.
                NewRow["FieldValue"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                NewRow["FieldType"] = FieldType.DateTime;
                NewRow["FieldLevel"] = 0;
                dtContent.Rows.Add(NewRow);
            }

            string strSussessMsg = Resources.DynamicPageResources.Common_GuestWrite_SuccessAddCommentWitePass;


            DataRow[] DrStatus;
            // For a node with WorkFlowId -1, status becomes 99 and the SuccessSent message
            // replaces the default one.
            if (NInfo.WorkFlowId == -1)//当CHECK是-1时，对应的状态为已审批 
            {
                DrStatus = dtContent.Select("FieldName = 'status'");
                DrStatus[0]["FieldValue"] = "99";

                strSussessMsg = Resources.DynamicPageResources.Common_GuestWrite_SuccessSent;
            }


            // On success the visitor is sent to the node's page built by PagePath.GetNodePath.
            if (ContentManage.Add(m_ModelId, dtContent))
                this.WriteSuccessMsg(strSussessMsg, PagePath.GetNodePath(NInfo, false, NInfo.EnableSubDomain, string.Empty, false));
            else
                this.WriteErrMsg(Resources.DynamicPageResources.Common_GuestWrite_FailMesage);
        }

        private bool ExistsField(string fieldName, DataTable dt)
        {
            // Matches rows by FieldName through a DataTable filter expression and returns true
            // when at least one row matches.
            DataRow[] rows = dt.Select("FieldName='" + fieldName + "'");
            return rows.Length > 0;
        }


        /// <summary>
        /// 从Repeater中获取相应的DataTable
        /// </summary>
        /// <returns></returns>
        private DataTable GetDataTableFromRepeater()
        {
            // ModelUtility reads the posted field controls of ContentForm into the content table.
            ModelUtility mu = new ModelUtility();
            DataTable dtContent = mu.GetDataTableFromContentForm(ContentForm);

            string user = "Anonymous";
            // Inputer is the logged-in user's name, or "Anonymous" when that name is empty.
            if (HttpContext.Current != null && !string.IsNullOrEmpty(PEContext.Current.User.UserName))
            {
                user = PEContext.Current.User.UserName;
            }
            DataRow NewRow = dtContent.NewRow();
            NewRow["FieldName"] = "Inputer";
            NewRow["FieldValue"] = user;
            NewRow["FieldType"] = FieldType.SysField;
            NewRow["FieldLevel"] = 0;
            dtContent.Rows.Add(NewRow);

            return dtContent;
        }


        protected void ContentForm_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items carry no field, so they are skipped.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                ExtendedControls.FieldControl ContentField = (ExtendedControls.FieldControl)e.Item.FindControl("Field"); //取得repeater里的field控件

                int IsTopMessageId = -1;
                if (ContentField == null)
                {
                    // If "Field" is not a direct child of the item, the child controls are
                    // searched until the first one that holds it.
                    ControlCollection RepeaterCollection = e.Item.Controls;

                    if (IsTopMessageId < 0)
                    {
                        for (int i = 0; i < RepeaterCollection.Count; i++)
                        {
                            if (RepeaterCollection[i] != null)
                            {
                                ContentField = (ExtendedControls.FieldControl)RepeaterCollection[i].FindControl("Field");
                                IsTopMessageId = i;
                                if (ContentField != null) break;
                            }
                        }
                    }
                    else
                    {
                        ContentField = (ExtendedControls.FieldControl)RepeaterCollection[IsTopMessageId].FindControl("Field");
                    }
                }

                // Each data item is one FieldInfo from the list bound in Page_Load.
                FieldInfo FieldInfo = (FieldInfo)e.Item.DataItem;
                FieldType ft = ContentField.ControlType;

                if (ft == FieldType.ImagePlaceholder)//类型为图片占位的物理根目录
                {
                    // Image placeholder fields receive the node id as their value.
                    ContentField.Value = m_NodeId.ToString();
                }

                if (FieldInfo.FieldName == "GuestName" && HttpContext.Current != null && !string.IsNullOrEmpty(PEContext.Current.User.UserName))//发表评论默认为用户的名字
                {
                    ContentField.Value = PEContext.Current.User.UserName;
                }

                if (FieldInfo.FieldName == "GuestImages")//留言本为动态头像
                {
                    // Builds the id of the element inside this field control whose value picks the
                    // avatar; InitJs attaches to that id.
                    m_UserPic =ContentField.ClientID  + "_DradeZo2007_DrpList";
                }
            }
        }

        protected void EBtnSubmit_Cancel(object sender, EventArgs e)
        {
            // Example: node 12 redirects to VirtualPath + "Category_12/index.aspx".
            BasePage.ResponseRedirect(SiteConfig.SiteInfo.VirtualPath + "Category_" + m_NodeId.ToString() + "/index.aspx");//返回栏目首页
        }

        private void InitJs()
        {
            StringBuilder sbJavaScript = new StringBuilder();
            sbJavaScript.Append("<script language=\"javascript\" type=\"text/javascript\">");

            sbJavaScript.Append(" $(document).ready(function(){");
            // The script shows the current choice when the page is ready and again on each change.
            sbJavaScript.Append(" if($(\"#" + m_UserPic + "\")!=null){");
            sbJavaScript.Append("UserPicChange($(\"#" + m_UserPic + "\").val());");
            sbJavaScript.Append("$(\"#" + m_UserPic + "\").change(function(){ ");
            sbJavaScript.Append("UserPicChange($(\"#" + m_UserPic + "\").val());");
            sbJavaScript.Append("}); }});");
            sbJavaScript.Append(" function UserPicChange(value){");
            sbJavaScript.Append("if($(\"#userPic\")!=null){$(\"#userPic\").remove();}");
            // UserPicChange replaces any earlier #userPic image with
            // ../Images/Comment/{value}.gif, so a value of 3 shows 3.gif.
            sbJavaScript.Append(" $(\"#" + m_UserPic + "\").after(\"<img id='userPic' src=../Images/Comment/\"+value+\".gif />\");}");
            sbJavaScript.Append("</script>");

            // Registered only once per page, under the key SelectUserPic.
            if (!Page.ClientScript.IsClientScriptBlockRegistered("SelectUserPic"))
            {
                Page.ClientScript.RegisterClientScriptBlock(GetType(), "SelectUserPic", sbJavaScript.ToString());
            }

        }
    }
}
