using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DradeZo.Framework.Controls
{
    /// <summary>
    /// 可输入的下拉框：一个输入框，后面的下拉列表（Items）里选中的项的值写进输入框，也可以直接输入。
    /// Value 和 Text 都是输入框里的内容。
    /// </summary>
    [ParseChildren(true, "Items"), PersistChildren(false)]
    [ToolboxData("<{0}:ComboBox ID=\"Cbo\" runat=\"server\"></{0}:ComboBox>")]
    public class ComboBox : TextBox
    {
        private readonly ListItemCollection m_Items = new ListItemCollection();

        [PersistenceMode(PersistenceMode.InnerDefaultProperty), Description("可选的项")]
        public ListItemCollection Items
        {
            get { return m_Items; }
        }

        [Description("输入框里的值")]
        public string Value
        {
            get { return Text; }
            set { Text = value; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
            if (m_Items.Count == 0)
            {
                return;
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Onchange,
                "if(this.selectedIndex>0){document.getElementById('" + ClientID + "').value=this.value;}this.selectedIndex=0;");
            if (!Enabled)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Select);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, string.Empty);
            writer.RenderBeginTag(HtmlTextWriterTag.Option);
            writer.Write("请选择");
            writer.RenderEndTag();
            foreach (ListItem item in m_Items)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Value, item.Value);
                writer.RenderBeginTag(HtmlTextWriterTag.Option);
                writer.WriteEncodedText(item.Text);
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }
    }
}
