/*
 * Orders ChannelModelRelation objects by ascending ChannelId, by subtracting one ID from the
 * other.
 */
using System.Collections.Generic;

namespace UpgradeDatabase
{
	public class ChannelIDComparer:IComparer<ChannelModelRelation>
	{
		#region IComparer<ChannelModelRelation> Members

		public int Compare(ChannelModelRelation x, ChannelModelRelation y)
		{
			return x.ChannelId - y.ChannelId;
		}

		#endregion
	}
}
