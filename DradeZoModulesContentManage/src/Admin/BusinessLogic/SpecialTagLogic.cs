/*
 * Adds, removes and clears tag links on topics, the tag being read through this class's SpecialTag
 * repository. Topics are loaded through the repository's DbContext with Find or a Where query, so
 * changes to their Tags collections are written by the single Save at the end of each method.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Foundation;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Foundation.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class SpecialTagLogic : BaseLogic<SpecialTag, GenericRepository<SpecialTag, ContentManageDbContext>>
    {
        public SpecialTagLogic(GenericRepository<SpecialTag, ContentManageDbContext> repository) : base(repository)
        {
        }

        public void SetTag(int id, int tagId)
        {
            var currentSiteId = SiteContext.Current.SiteId;
            // The tag must belong to the current site; otherwise the method returns without
            // changing or saving anything.
            var tag = Repository.Get(t => t.TagId == tagId && t.SiteId == currentSiteId);
            if (tag == null)
            {
                return;
            }
            var content = GetContent(id);
            // A null Tags collection is replaced with an empty list so the check and Add below
            // work.
            content.Tags ??= new List<SpecialTagRelation>();

            // The link is added only when the topic does not carry this tag yet.
            if (content.Tags.All(r => r.TagId != tagId))
            {
                content.Tags.Add(new SpecialTagRelation { SpecialId = content.SpecialId, Special = content, TagId = tagId, SpecialTag = tag });
            }
            Save();
        }



        public void BatchSetTag(ICollection<int> ids, int tagId)
        {
            var currentSiteId = SiteContext.Current.SiteId;
            // One tag lookup serves the whole batch; an unknown or foreign-site tag skips every
            // topic.
            var tag = Repository.Get(t => t.TagId == tagId && t.SiteId == currentSiteId);
            if (tag == null)
            {
                return;
            }
            var contentList = GetContents(ids);
            foreach (var content in contentList)
            {
                content.Tags ??= new List<SpecialTagRelation>();

                // Topics that already carry the tag are left as they are, so repeating the call
                // adds no duplicates.
                if (content.Tags.All(r => r.TagId != tagId))
                {
                    content.Tags.Add(new SpecialTagRelation { SpecialId = content.SpecialId, Special = content, TagId = tagId, SpecialTag = tag });
                }
            }
            Save();
        }


        public void BatchCancelTag(ICollection<int> ids)
        {
            // Ids with no matching topic are ignored, since only found rows come back.
            var contentList = GetContents(ids);
            foreach (var content in contentList)
            {
                // Removes every tag link of each topic, not one chosen tag; topics with a null
                // collection are skipped.
                content.Tags?.Clear();
            }
            Save();
        }

        public void RemoveTag(int id, int tagId)
        {
            var content = GetContent(id);
            // Only the first link with this TagId is removed; Save runs even if none was found.
            var relation = content.Tags.FirstOrDefault(r => r.TagId == tagId);
            if (relation != null)
            {
                content.Tags.Remove(relation);
            }
            Save();
        }

        protected Special GetContent(int id)
        {
            // Find returns an instance the context tracks, which is why editing its Tags and
            // calling Save persists the change.
            return Repository.DbContext.Specials.Find(id);
        }

        protected IList<Special> GetContents(ICollection<int> ids)
        {
            return Repository.DbContext.Specials.Where(x => ids.Contains(x.SpecialId)).ToList();
        }
    }
}
