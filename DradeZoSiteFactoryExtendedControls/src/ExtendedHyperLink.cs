using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.ExtendedControls
{
    /// <summary>
    /// 扩展的HyperLink，可在链接前后输出HTML
    /// </summary>
    [ToolboxData("<{0}:ExtendedHyperLink runat=\"server\"></{0}:ExtendedHyperLink>")]
    public class ExtendedHyperLink : HyperLink
    {
        /// <summary>
        /// 操作资源码
        /// </summary>
        [Category("自定义"), Description("操作资源码")]
        public OperateCode OperateCode { get; set; }

        /// <summary>
        /// 是否启用检查：没有权限时禁用
        /// </summary>
        [Category("自定义"), Description("是否启用检查"), DefaultValue(false)]
        public bool IsChecked { get; set; }

        /// <summary>
        /// 没有权限时是否隐藏
        /// </summary>
        [Category("自定义"), Description("没有权限时是否隐藏"), DefaultValue(false)]
        public bool IsVisible { get; set; }

        protected override void OnInit(EventArgs e)
        {
            RolePermissionCheck.Apply(this, OperateCode, IsChecked, IsVisible);
            base.OnInit(e);
        }

        /// <summary>
        /// 链接前输出的HTML，不编码
        /// </summary>
        [Description("链接前输出的HTML"), DefaultValue("")]
        public string BeginTag
        {
            get { return (string)ViewState["BeginTag"] ?? string.Empty; }
            set { ViewState["BeginTag"] = value; }
        }

        /// <summary>
        /// 链接后输出的HTML，不编码
        /// </summary>
        [Description("链接后输出的HTML"), DefaultValue("")]
        public string EndTag
        {
            get { return (string)ViewState["EndTag"] ?? string.Empty; }
            set { ViewState["EndTag"] = value; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write(BeginTag);
            base.Render(writer);
            writer.Write(EndTag);
        }
    }
}
