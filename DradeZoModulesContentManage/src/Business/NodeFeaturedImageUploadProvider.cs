/*
 * Returns the node featured image upload settings from the shared ContentManageConfig and resolves
 * node placeholders in the upload path rule.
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

    public class NodeFeaturedImageUploadProvider : GeneralFieldUploadProvider
    {
        readonly NodeLogic nodeLogic;

        public NodeFeaturedImageUploadProvider(NodeLogic nodeLogic)
        {
            this.nodeLogic = nodeLogic;
        }

        public override IUploadConfig GetUploadConfig()
        {
            return BaseConfig<ContentManageConfig>.Instance.NodeFeaturedImageUploadConfig;
        }

        protected override string ResolveUploadPathCore(string uploadPathRule, NameValueCollection uploadRuleKeys)
        {
            // If the rule keys are absent, the nodeid is empty or not a positive integer, or no
            // node is found, the rule is returned with its placeholders still in it.
            if (uploadRuleKeys.Count <= 0)
            {
                return uploadPathRule;
            }
            if (!String.IsNullOrEmpty(uploadRuleKeys["nodeid"]))
            {
                Int32.TryParse(uploadRuleKeys["nodeid"], out int nodeId);
                if (nodeId > 0)
                {
                    // The values come from the stored node, not from the raw key, so nodeid "007"
                    // still gives {NodeId} as "7".
                    var node = nodeLogic.GetEntity(nodeId);
                    if (node != null)
                    {
                        // Replace is case-sensitive, so only exact {NodeIdentifier} matches are
                        // filled.
                        uploadPathRule = uploadPathRule.Replace("{NodeIdentifier}", node.Identifier);
                        uploadPathRule = uploadPathRule.Replace("{NodeId}", node.NodeId.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    }
                }
            }

            return uploadPathRule;
        }
    }
}
