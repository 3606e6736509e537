using System.Web.UI.WebControls;
using DradeZo.SiteFactory.ExtendedControls;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    /// <summary>
    /// 商品属性字段：属性的各个值，以 | 分隔（如 "红|绿"）。Settings[0] 为可选的值
    /// </summary>
    public class Property : BaseFieldControl
    {
        protected TextBox TxtProperty;

        /// <summary>
        /// 属性的各个值，以 | 分隔
        /// </summary>
        public string Properties
        {
            get { return TxtProperty.Text.Trim().Trim('|'); }
        }

        public override string FieldValue
        {
            get { return Properties; }
            set { TxtProperty.Text = value; }
        }
    }
}
