using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DradeZo.Framework.Controls
{
    /// <summary>
    /// 添加和修改共用一个页面时的提交按钮：请求的 Action 为 Modify 且设了 AlternateText 时显示它，否则显示 Text。
    /// </summary>
    [ToolboxData("<{0}:AlternateButton ID=\"Altb\" runat=\"server\"></{0}:AlternateButton>")]
    public class AlternateButton : Button
    {
        [Description("修改时按钮上的文字")]
        public string AlternateText
        {
            get { return (string)ViewState["AlternateText"] ?? string.Empty; }
            set { ViewState["AlternateText"] = value; }
        }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            if (AlternateLiteral.IsModify && AlternateText.Length > 0)
            {
                Text = AlternateText;
            }
        }
    }
}
