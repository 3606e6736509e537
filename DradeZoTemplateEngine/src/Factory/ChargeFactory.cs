/*
 * Loads the DradeZo.SiteFactory.Bll.Templates assembly by name and creates its Charge type through
 * reflection as an ICharge. A missing type yields null, and a missing assembly throws.
 */
using System.Reflection;

namespace DradeZo.TemplateEngine.Factory
{
    public class ChargeFactory
    {
        private const string path = "DradeZo.SiteFactory.Bll.Templates";

        public static ICharge CreateCharge()
        {
            return (ICharge) Assembly.Load(path).CreateInstance("DradeZo.SiteFactory.Bll.Templates.Charge");
        }
    }
}
