/*
 * Static facade for product property templates: the type's static initializer runs the security
 * startup and then builds a data-access object, which every shown query method calls directly.
 */
using DradeZo.DalFactory;
using DradeZo.IDal.Shop;
using DradeZo.Model.Shop;
using System.Web;
using System.Web.Caching;
using DradeZo.CacheFactory;

namespace DradeZo.Shop
{
    public sealed partial class ProductPropertiesTemplate
    {
        private static readonly IProductPropertiesTemplate dal;

        /// <summary>
        /// Runs once, before any member is first used, so the security startup always precedes
        /// creation of the data-access object.
        /// </summary>
        static ProductPropertiesTemplate()
        {
            DradeZoSecurity.Startup();
            dal = DataAccess.CreateProductPropertiesTemplate();
        }

        /// <summary>
        /// The private constructor blocks instances, leaving only the static members.
        /// </summary>
        private ProductPropertiesTemplate()
        {
        }

        public static bool TemplateNameExists(string templateName)
        {
            return dal.TemplateNameExists(templateName);
        }

        public static ProductPropertiesTemplateInfo GetProductPropertiesTemplateById(int templateId)
        {
            return GetProductPropertiesTemplateById(templateId, true);
        }

        public static int GetTotalOfProductPropertiesTemplate()
        {
            return dal.GetTotalOfProductPropertiesTemplate();
        }
    }
}
