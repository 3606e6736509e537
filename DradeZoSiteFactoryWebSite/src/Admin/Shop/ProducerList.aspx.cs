/*
 * Shows producers one page at a time, filtered by the ProducerType query value and by a keyword
 * posted in the form field "Producer". The producer list is rebound on every load and again when
 * the pager changes page. The type repeater is filled only on the first request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.Framework.Controls;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProducerList : AdminPage
    {
        protected string m_ProducerInput;
        protected string m_ReturnJs;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Bound before the postback check, so each request reflects the current type and
            // keyword; on a page change this bind uses the old index and Pager_PageChanged binds
            // again with the new one.
            ProducersBindData(RequestString("ProducerType"), Request.Form["Producer"]);

            if (!IsPostBack)
            {
                RptProducerType.DataSource = Choiceset.GetDictionaryFieldValueByName("PE_Producer", "ProducerType");
                RptProducerType.DataBind();
            }
        }

        #region 数据绑定
        /// <summary>
        /// 厂商数据绑定
        /// </summary>
        /// <param name="producerType">厂商类型Id</param>
        /// <param name="keyword">厂商关键词</param>
        private void ProducersBindData(string producerType, string keyword)
        {
            // With no keyword an empty field name is passed, so the list is not filtered by name;
            // otherwise the keyword is matched against ProducerName. The start row is (page − 1) ×
            // size, e.g. page 3 with 20 per page starts at row 40.
            if (string.IsNullOrEmpty(keyword))
            {
                RepProducers.DataSource = DradeZo.SiteFactory.Bll.Shop.Producer.GetList((Pager.CurrentPageIndex - 1) * Pager.PageSize, Pager.PageSize, "", keyword, producerType, true);
            }
            else
            {
                RepProducers.DataSource = DradeZo.SiteFactory.Bll.Shop.Producer.GetList((Pager.CurrentPageIndex - 1) * Pager.PageSize, Pager.PageSize, "ProducerName", keyword, producerType, true);
            }
            // The count uses the same keyword and type as the list, so the pager total agrees with
            // the rows shown.
            Pager.RecordCount = DradeZo.SiteFactory.Bll.Shop.Producer.GetTotalOfProducer("ProducerName", keyword, producerType, true);
            RepProducers.DataBind();

        }
        #endregion

        protected void Pager_PageChanged(object src, PageChangedEventArgs e)
        {
            // The index must be set before rebinding, because the start row is computed from
            // CurrentPageIndex.
            Pager.CurrentPageIndex = e.NewPageIndex;
            ProducersBindData(RequestString("ProducerType"), Request.Form["Producer"]);
        }
        #region 按钮代码
        protected void BtnAddNew_Click(object sender, EventArgs e)
        {
            ResponseRedirect("ProducerAdd.aspx");//添加
        }
        protected void BtnAddProducer_Click(object sender, EventArgs e)
        {
            ResponseRedirect("ProducerAdd.aspx");//添加

        }
        #endregion
    }
}
