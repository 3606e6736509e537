/*
 * Creates an ICharge at run time by loading an assembly and instantiating its Charge class through
 * reflection.
 */
using System.Reflection;

namespace DradeZo.TemplateEngine
{
    public class ChargeFactory
    {
        private static readonly string path = "DradeZo.SiteFactory.Bll.Templates";

        public static ICharge CreateCharge()
        {
            string className = path + ".Charge";
            // The same string names both the assembly and the namespace; CreateInstance gives null
            // if the type is missing.
            return (ICharge)Assembly.Load(path).CreateInstance(className);
        }
    }
}
