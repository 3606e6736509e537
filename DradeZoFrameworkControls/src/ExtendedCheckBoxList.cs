using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DradeZo.Framework.Controls
{
    /// <summary>
    /// 复选框列表，SelectList() 给出勾选项的值。
    /// </summary>
    [ToolboxData("<{0}:ExtendedCheckBoxList ID=\"EChkl\" runat=\"server\"></{0}:ExtendedCheckBoxList>")]
    public class ExtendedCheckBoxList : CheckBoxList
    {
        /// <summary>
        /// 勾选项的值，以逗号分隔；没有勾选时为空串。
        /// </summary>
        public string SelectList()
        {
            var list = new StringBuilder();
            foreach (ListItem item in Items)
            {
                if (item.Selected)
                {
                    if (list.Length > 0)
                    {
                        list.Append(",");
                    }
                    list.Append(item.Value);
                }
            }
            return list.ToString();
        }
    }
}
