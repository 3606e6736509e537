/*
 * Treats two related-content relations as equal when both RelateContentId and RelateMoldId match,
 * so hashed and distinct operations merge such duplicates; the hash comes from a string that joins
 * both ids.
 */
using System.Collections.Generic;
using DradeZo.Foundation.Abstractions;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Utilities
{
    public class RelatedContentRelationEqualityComparer 
        : IEqualityComparer<RelatedContentRelation>, IInjectedService
    {
        public bool Equals(RelatedContentRelation x, RelatedContentRelation y)
        {
            return x.RelateContentId == y.RelateContentId && x.RelateMoldId == y.RelateMoldId;
        }

        public int GetHashCode(RelatedContentRelation obj)
        {
            // A null relation hashes to 0.
            if (obj == null)
                return 0;

            var result = "RelateContentId" + obj.RelateContentId + "RelateMoldId" + obj.RelateMoldId;
            return result.GetHashCode();
        }
    }
}
