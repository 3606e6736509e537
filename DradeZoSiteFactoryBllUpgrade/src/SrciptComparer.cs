/*
 * Orders objects by the integer their text forms with dots removed, so "1.2.3" compares as 123.
 */
using System;
using System.Collections.Generic;

namespace DradeZo.SiteFactory.Bll.Upgrade
{
    public class SrciptComparer : System.Collections.IComparer
    {
        public int Compare(Object x, Object y)
        {
            // Text that is not an integer once dots are removed makes Convert.ToInt32 throw.
            int xx = Convert.ToInt32(x.ToString().Replace(".", ""));
            int yy = Convert.ToInt32(y.ToString().Replace(".", ""));
            return xx - yy;
        }
    }

}
