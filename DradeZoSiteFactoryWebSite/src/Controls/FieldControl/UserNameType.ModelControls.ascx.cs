/*
 * Shows and supplies the signed-in user's name as the field value. The value cannot be edited
 * here, because both FieldValue accessors use the current user rather than any stored text.
 */
namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    using DradeZo.Framework.Components;
    using DradeZo.SiteFactory.ModelControls;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// 用户名类型
    /// </summary>
    public class UserNameType : BaseFieldControl
    {
        #region 控件声明

        /// <summary>
        /// 用户名显示
        /// </summary>
        protected Label LabUserName;

        #endregion

        /// <summary>
        /// 页面HTML文件实例化
        /// </summary>
        /// <param name="sender">事件触发者</param>
        /// <param name="e">触发事件的参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // A disabled field hides the label, clears its description, and returns before the
            // user name is filled in.
            if (Disabled)
            {
                LabUserName.Visible = false;
                Description = string.Empty;
                return;
            }

            LabUserName.Text = PEContext.Current.User.UserName;
        }

        /// <summary>
        /// 字段值
        /// </summary>
        public override string FieldValue
        {
            get
            {
                return PEContext.Current.User.UserName;
            }

            set
            {
                // The assigned value is ignored; the label is reset to the current user's name.
                LabUserName.Text = PEContext.Current.User.UserName;
            }
        }
    }
}
