/*
 * Returns the article featured image upload settings from the shared ContentManageConfig and
 * resolves node placeholders in the upload path rule. Each guard returns the rule untouched: no
 * keys, an empty nodeid, a nodeid that does not parse to a positive number, or no node found by
 * NodeLogic. Only when every guard passes are {NodeIdentifier} and {NodeId} replaced.
 */
namespace DradeZo.Modules.ContentManage.Business
{
    using System;
    using System.Collections.Specialized;
    using System.Web;
    using DradeZo.Foundation.Compatible;
    using DradeZo.Foundation.Config;
    using DradeZo.Foundation.Upload;
    using DradeZo.Foundation.Utilities;
    using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
    using DradeZo.Modules.ContentManage.Models;

    public class ArticleFeaturedImageUploadProvider : GeneralFieldUploadProvider
    {
        readonly NodeLogic nodeLogic;

        public ArticleFeaturedImageUploadProvider(NodeLogic nodeLogic)
        {
            this.nodeLogic = nodeLogic;
        }

        public override IUploadConfig GetUploadConfig()
        {
            return BaseConfig<ContentManageConfig>.Instance.ArticleFeaturedImageUploadConfig;
        }

        protected override string ResolveUploadPathCore(string uploadPathRule, NameValueCollection uploadRuleKeys)
        {
            if (uploadRuleKeys.Count <= 0)
            {
                return uploadPathRule;
            }
            if (String.IsNullOrEmpty(uploadRuleKeys["nodeid"]))
            {
                return uploadPathRule;
            }
            // A failed parse leaves nodeId at 0, so nodeid "x12" falls through to the next guard
            // and the rule is returned.
            Int32.TryParse(uploadRuleKeys["nodeid"], out int nodeId);
            if (nodeId <= 0)
            {
                return uploadPathRule;
            }
            var node = nodeLogic.GetEntity(nodeId);
            if (node == null)
            {
                return uploadPathRule;
            }
            // String.Replace is case-sensitive, so a rule containing {nodeid} keeps it as written.
            uploadPathRule = uploadPathRule.Replace("{NodeIdentifier}", node.Identifier);
            uploadPathRule = uploadPathRule.Replace("{NodeId}", node.NodeId.ToString(System.Globalization.CultureInfo.InvariantCulture));

            return uploadPathRule;
        }
    }
}
