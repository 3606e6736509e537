/*
 * Tracks which node partials each template uses. It reads the template file, extracts the first
 * quoted argument of every helper call, and stores one TemplatePartialRelation row per distinct
 * identifier, keyed by the template's site and node. An update removes the old rows and then adds
 * freshly parsed ones, so the relations always reflect the file on disk.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.Common.Admin.BusinessLogic
{
    /// <summary>
    /// 模板与其引用的节点局部数据的关系：由模板文件中模板帮助调用的第一个字符串参数（节点标识符）得出
    /// </summary>
    public class TemplatePartialRelationLogic : CachedBaseLogic<TemplatePartialRelation, GenericCachedRepository<TemplatePartialRelation, CommonDbContext>>, IInjectedService
    {
        /// <summary>
        /// 模板中的帮助调用，如 @PowerHelper.ArticleList("news", …)
        /// </summary>
        private static readonly Regex PartialCall = new Regex(@"@\w+(?:\.\w+)+\(\s*""([^""]+)""");

        /// <summary>
        /// Requires the cached generic repository bound to CommonDbContext.
        /// </summary>
        public TemplatePartialRelationLogic(GenericCachedRepository<TemplatePartialRelation, CommonDbContext> repository) : base(repository)
        {
        }

        /// <summary>
        /// 重新分析模板，替换它的关系
        /// </summary>
        public void UpdateTemplatePartialRelations(TemplateViewModel template)
        {
            // A null template is ignored instead of causing an error.
            if (template == null)
            {
                return;
            }
            // Wrapping the template in a list reuses the batch path, including its single Save.
            UpdateTemplatePartialRelations(new List<TemplateViewModel> { template });
        }

        public void UpdateTemplatePartialRelations(List<TemplateViewModel> templates)
        {
            // Null entries in the list are skipped.
            foreach (var template in templates.Where(t => t != null))
            {
                // Existing rows for this site and node are removed first, so re-parsing replaces
                // them instead of adding duplicates.
                Repository.BatchDelete(r => r.TemplateSiteId == template.TemplateSiteId && r.TemplateNodeId == template.TemplateNodeId);
                var identifiers = ReadPartialIdentifiers(template.TemplatePath);
                // Every row is tagged PartialModule.ContentManage and copies the template's path
                // and route URL.
                Repository.BatchAdd(identifiers.Select(identifier => new TemplatePartialRelation
                {
                    TemplatePath = template.TemplatePath,
                    TemplateRouteUrl = template.TemplateRouteUrl,
                    TemplateSiteId = template.TemplateSiteId,
                    TemplateNodeId = template.TemplateNodeId,
                    PartialIdentifier = identifier,
                    PartialModule = PartialModule.ContentManage
                }));
            }
            // Save is called once, after every template has been processed.
            Save();
        }

        /// <summary>
        /// 删除模板的关系
        /// </summary>
        public void DeleteTemplatePartialRelations(TemplateViewModel template)
        {
            if (template != null)
            {
                // Unlike the update methods, this one does not call Save itself.
                Repository.BatchDelete(r => r.TemplateSiteId == template.TemplateSiteId && r.TemplateNodeId == template.TemplateNodeId);
            }
        }

        /// <summary>
        /// Returns the distinct identifiers found in the file. A null or empty path, or a file that
        /// does not exist, yields an empty sequence.
        /// </summary>
        private static IEnumerable<string> ReadPartialIdentifiers(string templatePath)
        {
            if (string.IsNullOrEmpty(templatePath))
            {
                return Enumerable.Empty<string>();
            }
            // Maps the template path onto the disk through ServerHelper before the file is read.
            var path = ServerHelper.HttpContextMapContentRootPath(templatePath);
            if (!File.Exists(path))
            {
                return Enumerable.Empty<string>();
            }
            // The pattern needs at least one dot in the helper name and a quoted first argument.
            // "@PowerHelper.ArticleList(\"news\", 5)" yields "news", "@Foo(\"x\")" yields nothing,
            // and repeated identifiers collapse through Distinct.
            return PartialCall.Matches(File.ReadAllText(path)).Select(m => m.Groups[1].Value).Distinct().ToList();
        }
    }
}
