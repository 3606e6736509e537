/*
 * Lets non-generic sorts order items by their dotted version text via VerHelper.Compare.
 */
using System.Collections;

namespace DradeZo.SiteFactory.Bll.Upgrade
{
    public class VersionComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            return VerHelper.Compare(x.ToString(), y.ToString());
        }
    }
}
