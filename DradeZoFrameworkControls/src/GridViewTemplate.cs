using System.Web.UI;
using System.Web.UI.WebControls;

namespace DradeZo.Framework.Controls
{
    /// <summary>
    /// 表格列的单元格模板：在每个单元格中放一个 ID 为 controlId 的控件（controlType 为 TextBox、Label 或 CheckBox）
    /// </summary>
    public class GridViewTemplate : ITemplate
    {
        private readonly string m_ControlId;
        private readonly string m_ControlType;

        /// <summary>
        /// 以控件的ID与类型初始化
        /// </summary>
        public GridViewTemplate(string controlId, string controlType)
        {
            m_ControlId = controlId;
            m_ControlType = controlType;
        }

        /// <summary>
        /// 在单元格中放入控件
        /// </summary>
        public void InstantiateIn(Control container)
        {
            Control control;
            switch (m_ControlType)
            {
                case "CheckBox":
                    control = new CheckBox();
                    break;
                case "Label":
                    control = new Label();
                    break;
                default:
                    control = new TextBox { Width = Unit.Pixel(70) };
                    break;
            }
            control.ID = m_ControlId;
            container.Controls.Add(control);
        }
    }

    /// <summary>
    /// 由代码加入表格的模板列（模板为 GridViewTemplate）
    /// </summary>
    public class GridViewTemplateField : TemplateField
    {
    }
}
