using System;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DradeZo.Framework.Controls
{
    /// <summary>
    /// 后台列表用的 GridView：可自动加一列复选框（ID 为 CheckBoxButton，表头一个全选框），
    /// SelectList 给出勾选行的数据键；RowDblclickUrl 让双击行时转到该地址。
    /// </summary>
    [ToolboxData("<{0}:ExtendedGridView ID=\"Egv\" runat=\"server\"></{0}:ExtendedGridView>")]
    public class ExtendedGridView : GridView
    {
        /// <summary>
        /// 每行复选框的 ID，页面用 FindControl("CheckBoxButton") 读取
        /// </summary>
        public const string CheckBoxId = "CheckBoxButton";

        [DefaultValue(false), Description("是否自动生成复选框列")]
        public bool AutoGenerateCheckBoxColumn
        {
            get { return (bool)(ViewState["AutoGenerateCheckBoxColumn"] ?? false); }
            set
            {
                if (value != AutoGenerateCheckBoxColumn)
                {
                    ViewState["AutoGenerateCheckBoxColumn"] = value;
                    if (Initialized)
                    {
                        RequiresDataBinding = true;
                    }
                }
            }
        }

        [DefaultValue(0), Description("复选框列的位置")]
        public int CheckBoxColumnIndex
        {
            get { return (int)(ViewState["CheckBoxColumnIndex"] ?? 0); }
            set { ViewState["CheckBoxColumnIndex"] = value; }
        }

        /// <summary>
        /// 双击行时转到的地址。绑定时在 RowDataBound 里按行设置；地址里的 {$Field} 换成该行的数据键。
        /// </summary>
        [DefaultValue(""), Description("双击行时转到的地址")]
        public string RowDblclickUrl
        {
            get { return (string)ViewState["RowDblclickUrl"] ?? string.Empty; }
            set { ViewState["RowDblclickUrl"] = value; }
        }

        /// <summary>
        /// 勾选的行的数据键（DataKeys 的第一个值），以逗号分隔；没有勾选时为空。
        /// </summary>
        [Browsable(false)]
        public StringBuilder SelectList
        {
            get
            {
                var list = new StringBuilder();
                foreach (GridViewRow row in Rows)
                {
                    var checkBox = row.FindControl(CheckBoxId) as CheckBox;
                    if (row.RowType == DataControlRowType.DataRow && checkBox != null && checkBox.Checked)
                    {
                        if (list.Length > 0)
                        {
                            list.Append(",");
                        }
                        list.Append(DataKeys[row.RowIndex].Value);
                    }
                }
                return list;
            }
        }

        protected override ICollection CreateColumns(PagedDataSource dataSource, bool useDataSource)
        {
            ICollection columns = base.CreateColumns(dataSource, useDataSource);
            if (!AutoGenerateCheckBoxColumn)
            {
                return columns;
            }
            var list = new ArrayList(columns);
            var field = new TemplateField
            {
                HeaderTemplate = new CheckBoxTemplate(true),
                ItemTemplate = new CheckBoxTemplate(false)
            };
            list.Insert(Math.Max(0, Math.Min(CheckBoxColumnIndex, list.Count)), field);
            return list;
        }

        protected override void OnRowDataBound(GridViewRowEventArgs e)
        {
            base.OnRowDataBound(e);
            // The page sets RowDblclickUrl for the row in its own RowDataBound handler, so the
            // value is read after that handler has run.
            string url = RowDblclickUrl;
            if (e.Row.RowType == DataControlRowType.DataRow && url.Length > 0)
            {
                if (url.Contains("{$Field}") && DataKeyNames.Length > 0)
                {
                    url = url.Replace("{$Field}", Convert.ToString(DataBinder.Eval(e.Row.DataItem, DataKeyNames[0])));
                }
                e.Row.Attributes["ondblclick"] = "window.location.href='" + ResolveClientUrl(url).Replace("\\", "\\\\").Replace("'", "\\'") + "';";
                e.Row.Attributes["title"] = "双击查看";
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (!Page.ClientScript.IsClientScriptBlockRegistered(typeof(ExtendedGridView), "SelectAll"))
            {
                Page.ClientScript.RegisterClientScriptBlock(typeof(ExtendedGridView), "SelectAll",
                    "function ExtendedGridViewSelectAll(box){var grid=box;while(grid&&grid.tagName!='TABLE'){grid=grid.parentNode;}" +
                    "var inputs=grid.getElementsByTagName('input');for(var i=0;i<inputs.length;i++){" +
                    "if(inputs[i].type=='checkbox'&&inputs[i]!=box&&!inputs[i].disabled&&/\\$" + CheckBoxId + "$/.test(inputs[i].name)){inputs[i].checked=box.checked;}}}", true);
            }
        }

        /// <summary>
        /// 复选框列的模板：表头是全选框，数据行是 CheckBoxButton。
        /// </summary>
        private sealed class CheckBoxTemplate : ITemplate
        {
            private readonly bool m_IsHeader;

            public CheckBoxTemplate(bool isHeader)
            {
                m_IsHeader = isHeader;
            }

            public void InstantiateIn(Control container)
            {
                if (m_IsHeader)
                {
                    var all = new System.Web.UI.HtmlControls.HtmlInputCheckBox();
                    all.Attributes["onclick"] = "ExtendedGridViewSelectAll(this)";
                    all.Attributes["title"] = "全选";
                    container.Controls.Add(all);
                }
                else
                {
                    container.Controls.Add(new CheckBox { ID = CheckBoxId });
                }
            }
        }
    }
}
