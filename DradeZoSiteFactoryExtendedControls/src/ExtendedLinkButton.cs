using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.ExtendedControls
{
    /// <summary>
    /// 扩展的LinkButton
    /// </summary>
    [ToolboxData("<{0}:ExtendedLinkButton runat=\"server\"></{0}:ExtendedLinkButton>")]
    public class ExtendedLinkButton : LinkButton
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
    }
}
