using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DradeZo.SiteFactory.ExtendedControls
{
    /// <summary>
    /// 扩展的Repeater：设置了FieldTemplate(自定义内容模板的标记)时，以它代替ItemTemplate呈现每一项
    /// </summary>
    [ToolboxData("<{0}:ExtendedRepeater runat=\"server\"></{0}:ExtendedRepeater>")]
    public class ExtendedRepeater : Repeater
    {
        /// <summary>
        /// 自定义内容模板的标记，在DataBind之前设置
        /// </summary>
        [Browsable(false), DefaultValue("")]
        public string FieldTemplate
        {
            get { return (string)ViewState["FieldTemplate"] ?? string.Empty; }
            set
            {
                ViewState["FieldTemplate"] = value;
                if (!string.IsNullOrEmpty(value))
                {
                    ItemTemplate = new FieldTemplateItem(this, value);
                    AlternatingItemTemplate = null;
                }
            }
        }

        /// <summary>
        /// 把模板标记解析成控件，放在项中：字段控件在它下面，而不是项的直接子控件
        /// </summary>
        private class FieldTemplateItem : ITemplate
        {
            private readonly Control m_Owner;
            private readonly string m_Content;

            public FieldTemplateItem(Control owner, string content)
            {
                m_Owner = owner;
                m_Content = content;
            }

            public void InstantiateIn(Control container)
            {
                // 项在加入Repeater之前实例化模板，这时它还没有Page
                container.Controls.Add(m_Owner.Page.ParseControl(m_Content));
            }
        }
    }
}
