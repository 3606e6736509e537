/*
 * Lets an editor build a list of product styles, each with a name, colour code and picture path.
 * The list is kept in FieldValue as entries joined by '|', with each entry's three fields joined
 * by '$'. Style names come from buttons built out of Settings[0] or from typed text. Each
 * addition, deletion or read of Styles rebuilds a DataTable from the repeater's row controls,
 * rebinds or reserializes it, and mirrors the names into view state. In modify mode the styles
 * loaded from the stored value are bound first and their delete buttons are disabled.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    public class ProductStyle : BaseFieldControl
    {
        protected ScriptManagerProxy ScriptManagerProxy;
        protected TextBox TxtStyle;
        protected Panel DropPanel;
        protected UpdatePanel UpnlSelectStyle;
        protected Repeater RptSelectStyleItem;
        protected AjaxControlToolkit.DropDownExtender DDE;

        #region OnLoad 加载商品颜色的JavaScript文件
        /// <summary>
        /// Registers two browser functions, at most once per page under the picker's resource key.
        /// SelectColor opens the picker page with the current colour (its leading '#' swapped for
        /// '&amp;'): in a modal dialog where document.all exists, otherwise in a pop-up window
        /// given the box's client id. CheckColorCode clears and refocuses a non-empty box that
        /// fails the '#' plus six hex digits pattern.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Page != null)
            {
                string url = "DradeZo.Framework.Controls.ColorPicker.EditColor.html";
                Type type = typeof(DradeZo.Framework.Controls.ColorPicker);
                string webPath = Page.ClientScript.GetWebResourceUrl(type, url);
                if (!Page.ClientScript.IsClientScriptBlockRegistered(type, url))
                {
                    // The builder is shared with row binding, so it is cleared before each script
                    // is assembled.
                    m_JsBuilder.Remove(0, m_JsBuilder.Length);
                    m_JsBuilder.Append("<script language=\"JavaScript\">\n");
                    m_JsBuilder.Append("function SelectColor(t,clientId){\n");
                    m_JsBuilder.Append("var url=\"");
                    m_JsBuilder.Append(webPath);
                    m_JsBuilder.Append("\";\n");
                    m_JsBuilder.Append("var old_color = ( document.getElementById(clientId).value.indexOf('#') == 0 ) ? '&'+document.getElementById(clientId).value.substr(1) : '&' + document.getElementById(clientId).value;\n");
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
                    m_JsBuilder.Append("\t   var reg = new RegExp('#[0-9a-fA-F]{6}');\n");
                    m_JsBuilder.Append("\t   if(!reg.test(obj.value)){\n");
                    m_JsBuilder.Append("\t\t\talert('请输入正确的颜色代码！');\n");
                    m_JsBuilder.Append("\t\t\tobj.value='';\n");
                    m_JsBuilder.Append("            obj.focus();\n");
                    m_JsBuilder.Append("}}}\n");
                    m_JsBuilder.Append("</script>\n");
                    Page.ClientScript.RegisterClientScriptBlock(type, url, m_JsBuilder.ToString());
                }
            }
        }
        #endregion

        /// <summary>
        /// Scratch buffer reused by OnLoad and RptSelectStyleItem_ItemDataBound; each use empties
        /// it first.
        /// </summary>
        StringBuilder m_JsBuilder = new StringBuilder();
        private bool m_IsModify; //当前是否是修改模式

        protected void Page_Load(object sender, EventArgs e)
        {
            // Computed before any binding, because row binding reads it to decide which rows to
            // lock.
            m_IsModify = RequestStringToLower("Action") == "modify"; //当前是否是修改模式
            // The buttons are rebuilt on every request, postbacks included, with the same IDs so
            // that their Click events can be raised.
            InitializeDropPanel();

            // Runs only on the first load of an edit with stored data; later requests rebuild the
            // table from the repeater instead.
            if (!Page.IsPostBack && m_IsModify && !string.IsNullOrEmpty(FieldValue)) //编辑时数据初始化
            {
                string[] strs = FieldValue.Split('|');
                DataTable dt = GetStyleTable();
                foreach (string s in strs)
                {
                    // Each entry must split into at least three parts: name, colour code and
                    // picture path. For "Red$#FF0000$a.jpg|Blue$$" two rows result, the second
                    // with an empty colour and path.
                    string[] array = s.Split('$');
                    NewRow(dt, array[0], array[1], array[2]);
                }
                // The rows bound here become the locked rows counted by ItemDataBound.
                this.ViewState["ReadOnlyCount"] = dt.Rows.Count;
                RptSelectStyleItem.DataSource = dt;
                RptSelectStyleItem.DataBind();
                Styles = FieldValue;

                string tempStyleNameString = string.Empty;
                foreach (DataRow dr in dt.Rows)
                {
                    tempStyleNameString += dr["StyleName"] + "|";
                }
                // Built from the cleaned names in the table, e.g. "Red|Blue", with the trailing
                // '|' trimmed.
                StyleNameString = tempStyleNameString.TrimEnd('|');
            }
        }

        /// <summary>
        /// 初始化下拉款式数据
        /// </summary>
        private void InitializeDropPanel()
        {
            // Without settings no buttons exist, and styles can only be typed.
            if (Settings.Count > 0)
            {
                string[] strs = Settings[0].Split('|');
                int counter = 0;
                foreach (string s in strs)
                {
                    var item = new LinkButton();
                    item.Text = s;
                    // Index-based IDs keep each button's identity stable across requests as long
                    // as the setting's order is unchanged.
                    item.ID = "LbtnStyle" + counter;
                    item.CssClass = "ContextMenuItem";
                    item.CausesValidation = false;
                    item.Click += OnSelect;
                    DropPanel.Controls.Add(item);
                    counter++;
                }
            }
        }

        protected void OnSelect(object sender, EventArgs e)
        {
            LinkButton btn = (LinkButton)sender;
            AddStyle(btn.Text);
        }

        private void AddStyle(string item)
        {
            // Empty text adds nothing and leaves the repeater untouched.
            if (!string.IsNullOrEmpty(item))
            {
                DataTable dt = GetStyleItemList(item);
                RptSelectStyleItem.DataSource = dt;
                RptSelectStyleItem.DataBind();
                // Serializing right after binding keeps FieldValue and StyleNameString in step
                // with what is shown.
                SetStyles(dt);
            }
        }

        private void SetStyles(DataTable dt)
        {
            string strStyle = string.Empty;
            string strStyleName = string.Empty;
            foreach (DataRow dr in dt.Rows)
            {
                // Worked example: rows (Red, #FF0000, a.jpg) and (Blue, "", "") give
                // "Red$#FF0000$a.jpg|Blue$$" and names "Red|Blue". The trailing '|' is trimmed,
                // and an empty table gives empty strings.
                strStyle += GetRowSerial(dr) + "|";
                strStyleName += dr["StyleName"].ToString() + "|";
            }
            Styles = strStyle.TrimEnd('|');
            StyleNameString = strStyleName.TrimEnd('|');
        }

        /// <summary>
        /// 获取选用的所有款式
        /// </summary>
        public string Styles
        {
            get
            {
                // Reading the property resyncs from the repeater's current controls, so it
                // reflects colours and uploads edited since the last bind. It also rewrites
                // StyleNameString.
                SetStyles(GetCurrentStyleTable());
                return FieldValue;
            }
            private set
            {
                FieldValue = value;
            }
        }

        /// <summary>
        /// 获取款式名称集合
        /// </summary>
        public string StyleNameString
        {
            get
            {
                // Held in view state so the names survive postbacks; empty until first set.
                if (this.ViewState["StyleNameString"] != null)
                    return this.ViewState["StyleNameString"].ToString();
                else
                    return string.Empty;
            }
            private set
            {
                this.ViewState["StyleNameString"] = value;
            }
        }

        private DataTable GetStyleItemList(string addItem)
        {
            DataTable dt = GetCurrentStyleTable();
            // Names already present are not added again. Single quotes are doubled for the Select
            // filter, so Men's becomes StyleName='Men''s'. A new style starts with no colour or
            // picture.
            if (dt.Select("StyleName='" + addItem.Replace("'", "''") + "'").Length == 0)
            {
                NewRow(dt, addItem, "", "");
            }
            return dt;
        }

        private DataTable GetCurrentStyleTable()
        {
            DataTable dt = GetStyleTable();
            // Reads each row's label, colour picker and upload control in repeater order, so the
            // table matches what the user sees, including unsaved edits.
            foreach (RepeaterItem ri in RptSelectStyleItem.Items)
            {
                Label lab = (Label)ri.FindControl("LblStyleName");
                DradeZo.Framework.Controls.ColorPicker col = (DradeZo.Framework.Controls.ColorPicker)ri.FindControl("ClrPicker");
                FileUploadControl file = (FileUploadControl)ri.FindControl("FileUploadStylePic");
                NewRow(dt, lab.Text, col.Text, file.FilePath);
            }
            return dt;
        }

        /// <summary>
        /// 当绑定数据时，如果当前操作是编辑，已编辑主则时先绑定的数据不可删除
        /// </summary>
        protected void RptSelectStyleItem_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                LinkButton btn = (LinkButton)e.Item.FindControl("DelItem");
                int readOnlyCount = DataConverter.CLng(this.ViewState["ReadOnlyCount"]);
                // Locking applies only in modify mode, to the first ReadOnlyCount items. These are
                // the rows bound from the stored value, since new styles are appended after them.
                if (m_IsModify && e.Item.ItemIndex < readOnlyCount)
                {
                    if (readOnlyCount != 0)
                    {
                        btn.Enabled = false;
                        btn.ForeColor = System.Drawing.Color.Gray;
                    }
                }
                else
                {
                    // Deletable rows ask for confirmation in the browser before posting back.
                    btn.OnClientClick = "javascript:return confirm('确定不选择该款式？')";
                }
                FileUploadControl file = (FileUploadControl)e.Item.FindControl("FileUploadStylePic");
                m_JsBuilder.Remove(0, m_JsBuilder.Length);
                // Function names come from the upload control's UniqueID with '$' and '_' removed;
                // e.g. Rpt$ctl00$File gives Rptctl00FileUpdatePath. Each row therefore gets its
                // own pair of callbacks.
                m_JsBuilder.Append("   function " + file.UniqueID.Replace("$", "").Replace("_", "") + "UpdatePath(path,size,id)\n");
                m_JsBuilder.Append("   {\n");
                m_JsBuilder.Append("     document.getElementById(\"" + file.ClientID + "\").value = path;\n");
                m_JsBuilder.Append("     document.getElementById(\"" + file.ClientID + "__FileId\").value = id;\n");
                m_JsBuilder.Append("   }\n");
                m_JsBuilder.Append("   function " + file.UniqueID.Replace("$", "").Replace("_", "") + "UpdatePathErrMessage(errMessage)\n");
                m_JsBuilder.Append("   {\n");
                m_JsBuilder.Append("     alert(errMessage);\n");
                m_JsBuilder.Append("   }\n");
                // Registered through ScriptManager and keyed by the control's UniqueID, so the
                // script is also emitted during partial updates, once per row.
                System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), file.UniqueID, m_JsBuilder.ToString(), true);
            }
        }

        protected void TxtStyle_TextChanged(object sender, EventArgs e)
        {
            AddStyle(TxtStyle.Text);
            // The box returns to its placeholder text after the typed style is added.
            TxtStyle.Text = "点击选择"; //文本初始化
        }

        protected void DelItem_Command(object sender, CommandEventArgs e)
        {
            if (e.CommandName == "DelStyleItem")
            {
                DataTable dt = GetCurrentStyleTable();
                // Every row with that name is removed, with quotes escaped as in GetStyleItemList.
                // The result is serialized, then rebound.
                DataRow[] drs = dt.Select("StyleName='" + e.CommandArgument.ToString().Replace("'", "''") + "'");
                foreach (DataRow dr in drs)
                {
                    dt.Rows.Remove(dr);
                }
                SetStyles(dt);
                RptSelectStyleItem.DataSource = dt;
                RptSelectStyleItem.DataBind();
            }
        }

        /// <summary>
        /// A fresh, empty three-column schema; callers fill it, so nothing is carried between
        /// requests.
        /// </summary>
        private DataTable GetStyleTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("StyleName", typeof(string)));
            dt.Columns.Add(new DataColumn("ColorCode", typeof(string)));
            dt.Columns.Add(new DataColumn("PhotoUrl", typeof(string)));
            return dt;
        }

        private void NewRow(DataTable dt, string styleName, string colorCode, string phoroUrl)
        {
            // '$', '|' and '*' are stripped from the name and the picture path, and '$' and '|'
            // from the colour code, so they cannot break the serialized format. A name that ends
            // up empty is skipped.
            styleName = styleName.Trim().Replace("$", "").Replace("|", "").Replace("*", "");
            colorCode = colorCode.Replace("$", "").Replace("|", "");
            phoroUrl = phoroUrl.Trim().Replace("$", "").Replace("|", "").Replace("*", "");
            if (!string.IsNullOrEmpty(styleName))
            {
                DataRow dr = dt.NewRow();
                dr["StyleName"] = styleName;
                dr["ColorCode"] = colorCode;
                dr["PhotoUrl"] = phoroUrl;
                dt.Rows.Add(dr);
            }
        }

        private string GetRowSerial(DataRow dr)
        {
            // Field order here must match the split order used in Page_Load.
            return dr["StyleName"] + "$" + dr["ColorCode"] + "$" + dr["PhotoUrl"];
        }
    }
}
