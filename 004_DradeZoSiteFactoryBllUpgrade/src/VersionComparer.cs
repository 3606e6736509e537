using System;
using System.Collections;

namespace DradeZo.SiteFactory.Bll.Upgrade
{
    public class VersionComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            string[] partsx = x.ToString().Split('.');
            string[] partsy = y.ToString().Split('.');
            for (int i = 0; i < Math.Max(partsx.Length, partsy.Length); i++)
            {
                int intx = i < partsx.Length ? Convert.ToInt32(partsx[i]) : 0;
                int inty = i < partsy.Length ? Convert.ToInt32(partsy[i]) : 0;
                if (intx != inty)
                    return intx.CompareTo(inty);
            }
            return 0;
        }
    }
}
