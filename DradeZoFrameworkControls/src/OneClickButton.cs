using System.Web.UI;
using System.Web.UI.WebControls;

namespace DradeZo.Framework.Controls
{
    /// <summary>
    /// 只能点一次的按钮：通过验证后按钮在浏览器里变为不可用再回发，防止重复提交。
    /// </summary>
    [ToolboxData("<{0}:OneClickButton ID=\"Btn\" runat=\"server\"></{0}:OneClickButton>")]
    public class OneClickButton : Button
    {
        public OneClickButton()
        {
            // A disabled submit button is not posted, so the postback goes through __doPostBack.
            UseSubmitBehavior = false;
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            string check = CausesValidation
                ? "if(typeof(Page_ClientValidate)=='function'&&!Page_ClientValidate('" + ValidationGroup.Replace("'", "\\'") + "')){return false;}"
                : string.Empty;
            OnClientClick = check + "this.disabled=true;" + OnClientClick;
            base.AddAttributesToRender(writer);
        }
    }
}
