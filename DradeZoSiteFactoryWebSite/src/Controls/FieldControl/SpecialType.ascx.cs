using System;
using System.Text;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.ExtendedControls;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    /// <summary>
    /// 专题字段：内容所属的专题（多选）。Settings[0] 为列表的宽度（像素）
    /// </summary>
    public class SpecialType : BaseFieldControl
    {
        protected ListBox LstSpecial;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (LstSpecial.Items.Count == 0)
            {
                LstSpecial.DataSource = Special.GetSpecialList();
                LstSpecial.DataBind();
            }
            if (Settings.Count > 0 && DataConverter.CLng(Settings[0]) > 0)
            {
                LstSpecial.Width = Unit.Pixel(DataConverter.CLng(Settings[0]));
            }
        }

        /// <summary>
        /// 选中的专题ID，以逗号分隔
        /// </summary>
        public override string FieldValue
        {
            get
            {
                StringBuilder specialIds = new StringBuilder();
                foreach (ListItem item in LstSpecial.Items)
                {
                    if (item.Selected)
                    {
                        StringHelper.AppendString(specialIds, item.Value, ",");
                    }
                }
                return specialIds.ToString();
            }
            set
            {
                if (LstSpecial.Items.Count == 0)
                {
                    LstSpecial.DataSource = Special.GetSpecialList();
                    LstSpecial.DataBind();
                }
                foreach (string specialId in (value ?? string.Empty).Split(','))
                {
                    ListItem item = LstSpecial.Items.FindByValue(specialId.Trim());
                    if (item != null)
                    {
                        item.Selected = true;
                    }
                }
            }
        }
    }
}
