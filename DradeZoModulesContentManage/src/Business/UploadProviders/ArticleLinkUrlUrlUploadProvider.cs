/*
 * Upload provider for article link URL fields. It reads its upload settings from
 * ContentManageConfig. It fills the node placeholders in the upload path rule from the node whose
 * id arrives in the rule keys.
 */
using System.Collections.Specialized;
using System.Globalization;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Upload;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Business.UploadProviders
{
    /// <summary>文章链接文章 上传提供类。</summary>
    public class ArticleLinkUrlUrlUploadProvider : GeneralFieldUploadProvider
    {
        private readonly NodeLogic nodeLogic;

        public ArticleLinkUrlUrlUploadProvider(NodeLogic nodeLogic)
        {
            this.nodeLogic = nodeLogic;
        }

        public override IUploadConfig GetUploadConfig()
        {
            return ContentManageConfig.Instance.ArticleLinkUrlUrlUploadConfig;
        }

        protected override string ResolveUploadPathCore(string uploadPathRule, NameValueCollection uploadRuleKeys)
        {
            // With no rule keys at all, the placeholders stay untouched.
            if (uploadRuleKeys.Count <= 0) return uploadPathRule;
            if (!string.IsNullOrEmpty(uploadRuleKeys["nodeid"]))
            {
                // A non-numeric nodeid makes TryParse leave nodeId at 0, so it is skipped like any
                // non-positive id. For example, nodeid "12" with a found node turns
                // "{NodeId}/files" into "12/files".
                int.TryParse(uploadRuleKeys["nodeid"], out var nodeId);
                if (nodeId > 0)
                {
                    var node = nodeLogic.GetEntity(nodeId);
                    // An unknown node id also returns the rule with its placeholders unreplaced.
                    if (node != null)
                    {
                        uploadPathRule = uploadPathRule.Replace("{NodeIdentifier}", node.Identifier);
                        uploadPathRule = uploadPathRule.Replace("{NodeId}", node.NodeId.ToString(CultureInfo.InvariantCulture));
                    }
                }
            }

            return uploadPathRule;
        }
    }
}
