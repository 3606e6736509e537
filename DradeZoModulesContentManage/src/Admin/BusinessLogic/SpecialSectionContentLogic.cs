/*
 * Links content items to topic sections, skipping items whose node has a different mold and any
 * pair that is already linked. The existing links are read once before the loops, and each new
 * pair is added through Add.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Foundation.Data;
using DradeZo.Foundation;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class SpecialSectionContentLogic :
        BaseLogic<SpecialSectionContent, GenericRepository<SpecialSectionContent, ContentManageDbContext>>
    {
        public SpecialSectionContentLogic(GenericRepository<SpecialSectionContent, ContentManageDbContext> repository,
            NodeLogic nodeLogic)
            : base(repository)
        {
            this.nodeLogic = nodeLogic;
        }

        private readonly NodeLogic nodeLogic;

        /// <summary>
        /// 保存专题栏目与内容关系
        /// </summary>
        /// <param name="moldId"></param>
        /// <param name="sectionIds"></param>
        /// <param name="contentList"></param>
        public void SaveSpecialSectionContentRelate(int moldId, ICollection<int> sectionIds, IEnumerable<IContent> contentList)
        {
            // Example: sections {1, 2}, contents {10, 11} and an existing link (1, 10) add (1,
            // 11), (2, 10) and (2, 11), assuming every node matches moldId.
            var contentIds = contentList.Select(c => c.ContentId).ToList();

            // One query loads every existing link touching any of these contents or sections, a
            // superset of the pairs that are checked below.
            var models = GetMany(c => contentIds.Contains(c.ContentId) || sectionIds.Contains(c.SpecialSectionId)).ToList();
            foreach (var sectionId in sectionIds)
            {
                foreach (var contentId in contentIds)
                {
                    var model = contentList.FirstOrDefault(c => c.ContentId == contentId);
                    // The node is looked up again for every section and content pair.
                    var node = nodeLogic.GetEntity(x => x.NodeId == model.NodeId.Value);
                    if (node.MoldId != moldId)
                    {
                        continue;
                    }

                    // Only matches against links loaded before the loops; pairs added in this call
                    // are not in models.
                    if (
                        models.Any(
                            c => c.ContentId == contentId && c.SpecialSectionId == sectionId))
                        continue;

                    Add(new SpecialSectionContent { ContentId = contentId, SpecialSectionId = sectionId });
                }
            }
        }
    }
}
