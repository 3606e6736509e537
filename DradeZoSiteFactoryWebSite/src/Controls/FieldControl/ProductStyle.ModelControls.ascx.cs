/*
 * Lets the user build a list of product styles, each with a name, a colour code and a picture
 * path. Names come from a drop-down of buttons built from Settings[0] or are typed into a box. The
 * repeater rows hold the working state: each change rebuilds a DataTable from the rows' controls,
 * rebinds the repeater, and serializes the table into FieldValue as "Name$Color$Photo|…" and into
 * a ViewState list of names. In modify mode the saved value is loaded once, and those rows cannot
 * be deleted. Client scripts for colour picking, colour checking and per-row upload callbacks are
 * registered.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using DradeZo.SiteFactory.ModelControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Controls;


namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    public partial class ProductStyle : BaseFieldControl
    {
        #region Fields.

        /// <summary>
        /// Set in Page_Load when the lowered "Action" request value equals "modify". Read during
        /// item binding to lock the rows that were loaded from the saved value.
        /// </summary>
        private bool m_IsModify;

        /// <summary>
        /// A shared buffer for both the colour script and the per-row upload scripts. Each use
        /// clears it first so earlier script text is not carried over.
        /// </summary>
        private StringBuilder m_JsBuilder = new StringBuilder();


        #endregion

        #region Properties.

        /// <summary>
        /// 获得或设置当前选择的属性值列表.
        /// </summary>
        public string Styles
        {
            get
            {
                // Rebuilding from the repeater on every read means edits made in the colour
                // pickers or uploads since the last change are included. The read also refreshes
                // StyleNameString as a side effect.
                SetStyles(GetCurrentStyleTable());
                return FieldValue;
            }
            private set
            {
                FieldValue = value;
            }
        }

        /// <summary>
        /// 获得或设置当前选择的属性名列表.
        /// </summary>
        public string StyleNameString
        {
            get
            {
                // A missing ViewState entry reads as an empty string.
                if (ViewState["StyleNameString"] != null)
                {
                    return ViewState["StyleNameString"].ToString();
                }
                return string.Empty;
            }
            private set
            {
                ViewState["StyleNameString"] = value;
            }
        }

        /// <summary>
        /// 重写OnLoad事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Page != null)
            {
                const string resourceName = "DradeZo.Framework.Controls.ColorPicker.EditColor.html";
                Type rType = typeof(ColorPicker);
                string resourceUrl = Page.ClientScript.GetWebResourceUrl(rType, resourceName);
                // The check uses the same type and key as the registration, so the script block is
                // emitted at most once per page even if several of these controls are present.
                if (!Page.ClientScript.IsClientScriptBlockRegistered(rType, resourceName))
                {
                    m_JsBuilder.Remove(0, m_JsBuilder.Length);
                    m_JsBuilder.Append("<script language=\"JavaScript\">\n");
                    m_JsBuilder.Append("function SelectColor(t,clientId){\n");
                    m_JsBuilder.Append("var url=\"");
                    m_JsBuilder.Append(resourceUrl);
                    m_JsBuilder.Append("\";\n");
                    // The current colour is passed after '&' with any leading '#' removed, so
                    // "#FF0000" becomes "&FF0000".
                    m_JsBuilder.Append("var old_color = ( document.getElementById(clientId).value.indexOf('#') == 0 ) ? '&'+document.getElementById(clientId).value.substr(1) : '&' + document.getElementById(clientId).value;\n");
                    // Where document.all exists, the modal dialog's return value is written to the
                    // field, and a cancelled dialog only refocuses it. Otherwise a popup window is
                    // opened with the field's client ID after '&'.
                    m_JsBuilder.Append("if(document.all){\n");
                    m_JsBuilder.Append("  var color = showModalDialog(url+old_color, \"\", \"dialogWidth:18.5em; dialogHeight:16.0em; status:0\");\n");
                    m_JsBuilder.Append("  if(color!=null){\n");
                    m_JsBuilder.Append("      document.getElementById(clientId).value=color;\n");
                    m_JsBuilder.Append("    }else{\n");
                    m_JsBuilder.Append("      document.getElementById(clientId).focus();\n");
                    m_JsBuilder.Append("    }\n");
                    m_JsBuilder.Append("  }else{\n");
                    m_JsBuilder.Append("    var color = window.open(url+ '&'+clientId,  \"hbcmsPop\", \"top=200,left=200,scrollbars=yes,dialog=yes,modal=no,width=300,height=260,resizable=yes\");\n");
                    m_JsBuilder.Append("  }\n");
                    m_JsBuilder.Append("}\n");
                    m_JsBuilder.Append("function CheckColorCode(obj)\n");
                    m_JsBuilder.Append("{\n");
                    m_JsBuilder.Append("\tif(obj.value!=''){\n");
                    // The pattern has no anchors, so any value containing '#' followed by six hex
                    // digits passes. Any other non-empty value is cleared and the field is
                    // refocused.
                    m_JsBuilder.Append("\t   var reg = new RegExp('#[0-9a-fA-F]{6}');\n");
                    m_JsBuilder.Append("\t   if(!reg.test(obj.value)){\n");
                    m_JsBuilder.Append("\t\t\talert('请输入正确的颜色代码！');\n");
                    m_JsBuilder.Append("\t\t\tobj.value='';\n");
                    m_JsBuilder.Append("            obj.focus();\n");
                    m_JsBuilder.Append("}}}\n");
                    m_JsBuilder.Append("</script>\n");
                    Page.ClientScript.RegisterClientScriptBlock(rType, resourceName, m_JsBuilder.ToString());
                }
            }

        }

        #endregion

        #region Methods.

        #region Add Item.

        /// <summary>
        /// Empty input is ignored. Otherwise the repeater is rebound with the current rows plus the
        /// new one, and then the value is serialized.
        /// </summary>
        private void AddStyle(string item)
        {
            if (!string.IsNullOrEmpty(item))
            {
                DataTable dt = GetStyleItemList(item);
                RptSelectStyleItem.DataSource = dt;
                RptSelectStyleItem.DataBind();
                SetStyles(dt);
            }
        }

        #endregion

        protected void OnSelect(object sender, EventArgs e)
        {
            // The sender is one of the buttons made in InitializeDropPanel, and its text is the
            // style name.
            LinkButton lb = (LinkButton)sender;
            AddStyle(lb.Text);
        }

        /// <summary>
        /// With rows ("Red","#FF0000","a.jpg") and ("Blue","",""), Styles becomes
        /// "Red$#FF0000$a.jpg|Blue$$" and StyleNameString becomes "Red|Blue". An empty table gives
        /// two empty strings.
        /// </summary>
        private void SetStyles(DataTable dt)
        {
            string colors = string.Empty;//组合一个|分割的字符串，StyleName$ColorCode$PhotoUrl|StyleName$ColorCode$PhotoUrl...
            string colorNames = string.Empty;//组合一个|分割的字符串，StyleName|StyleName...

            foreach (DataRow row in dt.Rows)//循环每行
            {
                colors += GetRowSerial(row) + "|";
                colorNames += row["StyleName"].ToString() + "|";
            }
            Styles = colors.TrimEnd(new char[] { '|' });
            StyleNameString = colorNames.TrimEnd(new char[] { '|' });
        }

        private DataTable GetStyleItemList(string addItem)
        {
            DataTable dtResult = GetCurrentStyleTable();

            // A name already present adds no row. Single quotes are doubled for the filter
            // expression, so it's becomes 'it''s'.
            if (dtResult.Select("StyleName='" + addItem.Replace("'", "''") + "'").Length == 0)
            {
                NewRow(dtResult, addItem, "", "");
            }

            return dtResult;
        }

        private DataTable GetCurrentStyleTable()
        {
            DataTable dtResult = GetStyleTable();

            // The repeater's controls carry the rows across postbacks. Each row contributes its
            // label text, picker colour and uploaded file path.
            foreach (RepeaterItem item in RptSelectStyleItem.Items)
            {
                Label lblStyleName = (Label)item.FindControl("LblStyleName");
                ColorPicker clrPicker = (ColorPicker)item.FindControl("ClrPicker");
                FileUploadControl fileUploadStylePic = (FileUploadControl)item.FindControl("FileUploadStylePic");

                NewRow(dtResult, lblStyleName.Text, clrPicker.Text, fileUploadStylePic.FilePath);
            }

            return dtResult;
        }


        protected void RptSelectStyleItem_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items are skipped because only data items have these
            // controls.
            if (e.Item.ItemType == ListItemType.AlternatingItem||e.Item.ItemType==ListItemType.Item)
            {
                LinkButton delBtn = (LinkButton)e.Item.FindControl("DelItem");
                int iReadOnlyCount = DataConverter.CLng(this.ViewState["ReadOnlyCount"]);
                // With 3 saved rows, indexes 0–2 get a disabled, grey delete button, while a 4th
                // row added later gets the confirm prompt.
                if (m_IsModify && e.Item.ItemIndex < iReadOnlyCount)
                {
                    if (iReadOnlyCount != 0)
                    {
                        delBtn.Enabled = false;
                        delBtn.ForeColor = System.Drawing.Color.Gray;
                    }

                }
                else
                {
                    delBtn.OnClientClick= "javascript:return confirm('确定不选择该款式？')";
                }


                FileUploadControl fileUploadControl = (FileUploadControl)e.Item.FindControl("FileUploadStylePic");

                m_JsBuilder.Remove(0, m_JsBuilder.Length);
                // Function names are the row's UniqueID with '$' and '_' removed, followed by
                // "UpdatePath" or "UpdatePathErrMessage". The first sets the upload field and its
                // "__FileId" companion; the second shows the message.
                m_JsBuilder.Append("   function " + fileUploadControl.UniqueID.Replace("$", "").Replace("_", "") + "UpdatePath(path,size,id)\n");
                m_JsBuilder.Append("   {\n");
                m_JsBuilder.Append("     document.getElementById(\"" + fileUploadControl.ClientID + "\").value = path;\n");
                m_JsBuilder.Append("     document.getElementById(\"" + fileUploadControl.ClientID + "__FileId\").value = id;\n");
                m_JsBuilder.Append("   }\n");
                m_JsBuilder.Append("   function " + fileUploadControl.UniqueID.Replace("$", "").Replace("_", "") + "UpdatePathErrMessage(errMessage)\n");
                m_JsBuilder.Append("   {\n");
                m_JsBuilder.Append("     alert(errMessage);\n");
                m_JsBuilder.Append("   }\n");

                // Keyed by UniqueID, so each row registers once. ScriptManager registration also
                // works during UpdatePanel partial postbacks.
                ScriptManager.RegisterStartupScript(this, this.GetType(), fileUploadControl.UniqueID, m_JsBuilder.ToString(), true);


            }
        }

        protected void TxtStyle_TextChanged(object sender, EventArgs e)
        {
            this.AddStyle(this.TxtStyle.Text);
            // After the text is added, the box is reset to its fixed prompt text.
            this.TxtStyle.Text = "点击选择";
        }

        protected void DelItem_Command(object sender, CommandEventArgs e)
        {
            if (e.CommandName == "DelStyleItem")
            {
                // The rows are read before rebinding because DataBind replaces the repeater items
                // the table is built from. Every row with the given name is removed.
                DataTable dtResult = GetCurrentStyleTable();
                DataRow[] drs = dtResult.Select("StyleName='" + e.CommandArgument.ToString().Replace("'", "''") + "'");
                foreach (DataRow dr in drs)
                {
                    dtResult.Rows.Remove(dr);
                }
                SetStyles(dtResult);
                RptSelectStyleItem.DataSource = dtResult;
                RptSelectStyleItem.DataBind();
            }
        }

        #region Common methods.

        /// <summary>
        /// All three columns are strings, matching the three '$'-separated parts of each serialized
        /// item.
        /// </summary>
        private DataTable GetStyleTable()
        {
            DataTable dt = new DataTable();
            DataColumn dc = new DataColumn("StyleName", Type.GetType("System.String"));
            DataColumn dc1 = new DataColumn("ColorCode", Type.GetType("System.String"));
            DataColumn dc2 = new DataColumn("PhotoUrl", Type.GetType("System.String"));
            dt.Columns.Add(dc);
            dt.Columns.Add(dc1);
            dt.Columns.Add(dc2);
            return dt;
        }

        private void NewRow(DataTable dt, string styleName, string colorCode, string phoroUrl)
        {
            // '$' and '|' separate fields and rows in the stored value, so they are removed from
            // names, colour codes and picture paths, along with '*' for names and paths. A name
            // empty after trimming adds no row.
            styleName = styleName.Trim().Replace("$", "").Replace("|", "").Replace("*", "");
            colorCode = colorCode.Replace("$", "").Replace("|", "");
            phoroUrl = phoroUrl.Trim().Replace("$", "").Replace("|", "").Replace("*", "");
            if (!string.IsNullOrEmpty(styleName))
            {
                DataRow row = dt.NewRow();
                row["StyleName"] = styleName;
                row["ColorCode"] = colorCode;
                row["PhotoUrl"] = phoroUrl;
                dt.Rows.Add(row);
            }
        }

        private string GetRowSerial(DataRow dr)
        {
            return dr["StyleName"] + "$" + dr["ColorCode"] + "$" + dr["PhotoUrl"];
        }




        #endregion

        /// <summary>
        /// 动态控制列表
        /// </summary>
        private void InitializeDropPanel()
        {
            // The buttons are recreated on every request, including postbacks, so a click on a
            // button rendered earlier can still raise OnSelect. IDs follow position, LbtnStyle0,
            // LbtnStyle1 and so on. An empty segment yields a button whose click adds nothing.
            if (Settings.Count > 0)
            {
                string[] styleList = Settings[0].Split('|');
                int i = 0;
                foreach (string item in styleList)
                {
                    LinkButton lb = new LinkButton();
                    lb.Text = item;
                    lb.ID = "LbtnStyle" + i;
                    lb.CssClass = "ContextMenuItem";
                    // Without validation, picking a style posts back even while other validators
                    // on the page fail.
                    lb.CausesValidation = false;
                    lb.Click += new EventHandler(this.OnSelect);
                    this.DropPanel.Controls.Add(lb);
                    ++i;
                }
            }
        }
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // This is set before any binding because RptSelectStyleItem_ItemDataBound reads it.
            m_IsModify= BaseUserControl.RequestStringToLower("Action")=="modify";
            InitializeDropPanel();
            if (!Page.IsPostBack)
            {
               
                if (m_IsModify)
                {
                    if (!string.IsNullOrEmpty(FieldValue))
                    {
                        // Each '|' item is expected to have three '$'-separated parts, for name,
                        // colour and photo.
                        string[] itemArray = FieldValue.Split('|');
                        DataTable dt = this.GetStyleTable();
                        foreach (string item in itemArray)
                        {
                            string[] values = item.Split('$');
                            NewRow(dt, values[0], values[1], values[2]);
                        }
                        // This is the count after NewRow has dropped blank names. It is stored
                        // before DataBind because item binding reads it, and it is kept in
                        // ViewState so the rows stay locked on later postbacks.
                        this.ViewState["ReadOnlyCount"] = dt.Rows.Count;
                        RptSelectStyleItem.DataSource = dt;
                        RptSelectStyleItem.DataBind();
                        // The saved string is stored as it was loaded, not reserialized from the
                        // table.
                        Styles = FieldValue;
                        string strStyleNames = string.Empty;
                        foreach (DataRow row in dt.Rows)
                        {
                            strStyleNames += row["StyleName"] + "|";
                        }
                        StyleNameString = strStyleNames.TrimEnd(new char[] { '|' });

                    }
                 
                }

            }
        }
    }
}
