using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls
{
    /// <summary>
    /// 评分：1 到 5 分中选一
    /// </summary>
    public class ScoreControl : BaseUserControl
    {
        protected System.Web.UI.WebControls.RadioButtonList RadScore;

        /// <summary>
        /// 所选的分数；没有选时为 0
        /// </summary>
        public int Score
        {
            get { return DataConverter.CLng(RadScore.SelectedValue); }
            set
            {
                RadScore.ClearSelection();
                if (RadScore.Items.FindByValue(value.ToString()) != null)
                {
                    RadScore.SelectedValue = value.ToString();
                }
            }
        }
    }
}
