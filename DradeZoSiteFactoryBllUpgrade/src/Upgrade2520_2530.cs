using System;
using System.Collections.Generic;

namespace DradeZo.SiteFactory.Bll.Upgrade
{
    public class Upgrade2520_2530 : UpgradeBase
    {
        public override string DestinationVersion
        {
            get
            {
                return "2.5.3.0";
            }
        }

        public override List<string> UpgradeableVersion
        {
            get
            {
                return new List<string>()
                {
                    "2.5.2.0"
                };
            }
        }

        protected override void OnUpgrading(EventArgs e)
        {
            base.OnUpgrading(e);
        }
    }
}
