/*
 * Lists the producer type choices in a repeater, rebinding them on every request, postbacks
 * included, so that they match the stored dictionary.
 */
using System;
using System.Web.UI;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Accessories;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProducerGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            RptProducerTypeList.DataSource = Choiceset.GetDictionaryFieldValueByName("PE_Producer", "ProducerType");
            RptProducerTypeList.DataBind();            
        }
    }
}
