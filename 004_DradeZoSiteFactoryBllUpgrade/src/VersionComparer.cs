using System;
using System.Collections;

namespace DradeZo.SiteFactory.Bll.Upgrade
{
    public class VersionComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            int intx = Convert.ToInt32(x.ToString().Replace(".", ""));
            int inty = Convert.ToInt32(y.ToString().Replace(".", ""));
            return intx - inty;
        }
    }
}
