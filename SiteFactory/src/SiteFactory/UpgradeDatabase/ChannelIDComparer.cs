/*
 * Orders ChannelModelRelation objects by ascending ChannelId, for sorting and binary search.
 */
using System.Collections.Generic;

namespace SiteFactory.UpgradeDatabase
{
    public class ChannelIDComparer : IComparer<ChannelModelRelation>
    {
        public int Compare(ChannelModelRelation x, ChannelModelRelation y)
        {
            return x.ChannelId - y.ChannelId;
        }
    }
}
