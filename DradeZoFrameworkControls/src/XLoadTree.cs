using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

[assembly: WebResource("DradeZo.Framework.Controls.XLoadTree.js", "text/javascript")]
[assembly: WebResource("DradeZo.Framework.Controls.XLoadTree.gif", "image/gif")]

namespace DradeZo.Framework.Controls
{
    /// <summary>
    /// 按需加载的树：根节点显示 RootText，点击打开 RootAction；子节点在展开时从 XmlSrc 取
    /// （一页 XTreeCollection 输出的 XML）。右键点节点调用页面的 rightMenu(nodeId, arrModelId,
    /// arrModelName, event, extra, nodeType, arrPurview)，菜单用脚本里的 WebFXMenu 写进 id 为 menudata 的层。
    /// </summary>
    [ToolboxData("<{0}:XLoadTree ID=\"XLoadNodeTree\" runat=\"server\"></{0}:XLoadTree>")]
    public class XLoadTree : WebControl
    {
        public XLoadTree() : base(HtmlTextWriterTag.Div)
        {
        }

        [Description("根节点的文字")]
        public string RootText
        {
            get { return (string)ViewState["RootText"] ?? string.Empty; }
            set { ViewState["RootText"] = value; }
        }

        [Description("点击根节点时打开的地址")]
        public string RootAction
        {
            get { return (string)ViewState["RootAction"] ?? string.Empty; }
            set { ViewState["RootAction"] = value; }
        }

        [DefaultValue("main_right"), Description("打开地址的框架名")]
        public string RootTarget
        {
            get { return (string)ViewState["RootTarget"] ?? "main_right"; }
            set { ViewState["RootTarget"] = value; }
        }

        [Description("根节点下一层节点的 XML 地址")]
        public string XmlSrc
        {
            get { return (string)ViewState["XmlSrc"] ?? string.Empty; }
            set { ViewState["XmlSrc"] = value; }
        }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            Page.ClientScript.RegisterClientScriptInclude(typeof(XLoadTree), "XLoadTree",
                Page.ClientScript.GetWebResourceUrl(typeof(XLoadTree), "DradeZo.Framework.Controls.XLoadTree.js"));
            Page.ClientScript.RegisterStartupScript(typeof(XLoadTree), ClientID,
                "XLoadTreeRender('" + ClientID + "','" + Js(Page.ClientScript.GetWebResourceUrl(typeof(XLoadTree), "DradeZo.Framework.Controls.XLoadTree.gif"))
                + "',{text:'" + Js(RootText) + "',action:'" + Js(RootAction) + "',target:'" + Js(RootTarget) + "',src:'" + Js(XmlSrc)
                + "',nodeId:'root',icon:'Root',expand:'1',anchorType:'" + (RootAction.Length > 0 ? "2" : "0") + "'});", true);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
            writer.Write("<div id=\"menudata\"></div>");
        }

        private static string Js(string value)
        {
            return HttpUtility.JavaScriptStringEncode(value);
        }
    }
}
