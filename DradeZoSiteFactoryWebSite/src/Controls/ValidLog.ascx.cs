using System.Web.UI.WebControls;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls
{
    /// <summary>
    /// 有效期记录列表。SearchType 为 10 时按 Field 搜索 Keyword（1 会员名，2 记录日期），
    /// 这三个值保存在视图状态中，翻页时不变。
    /// </summary>
    public class ValidLog : BaseUserControl
    {
        protected ExtendedGridView EgvUserValid;
        protected ObjectDataSource OdsUserValid;

        /// <summary>
        /// 搜索方式
        /// </summary>
        public int SearchType
        {
            get { return ViewState["SearchType"] == null ? 0 : (int)ViewState["SearchType"]; }
            set { ViewState["SearchType"] = value; }
        }

        /// <summary>
        /// 搜索的字段
        /// </summary>
        public int Field
        {
            get { return ViewState["Field"] == null ? 0 : (int)ViewState["Field"]; }
            set { ViewState["Field"] = value; }
        }

        /// <summary>
        /// 搜索词
        /// </summary>
        public string Keyword
        {
            get { return ViewState["Keyword"] as string ?? string.Empty; }
            set { ViewState["Keyword"] = value; }
        }

        protected void OdsUserValid_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            e.InputParameters["searchType"] = SearchType;
            e.InputParameters["field"] = Field;
            e.InputParameters["keyword"] = Keyword;
        }
    }
}
