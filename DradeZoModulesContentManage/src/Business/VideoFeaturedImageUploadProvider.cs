/*
 * Provides upload settings and path resolution for video cover images. GetUploadConfig returns the
 * configured settings as they are. ResolveUploadPathCore reads the "nodeid" rule key, loads that
 * node through the injected NodeLogic and writes its identifier and id into the {NodeIdentifier}
 * and {NodeId} placeholders. An absent, unparsable, non-positive or unknown node id leaves the
 * rule unchanged.
 */
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Upload;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Data;
using System;
using System.Collections.Specialized;
using System.Globalization;


namespace DradeZo.Modules.ContentManage.Business
{
    /// <summary>
    /// 视频封面图片上传
    /// </summary>
    public class VideoFeaturedImageUploadProvider : GeneralFieldUploadProvider
    {
        /// <summary>
        /// Used here only to load the node named by the "nodeid" rule key.
        /// </summary>
        private readonly NodeLogic nodeLogic;

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoFeaturedImageUploadProvider"/> class.
        /// </summary>
        public VideoFeaturedImageUploadProvider(NodeLogic nodeLogic)
        {
            this.nodeLogic = nodeLogic;
        }

        /// <summary>
        /// 得到上传配置
        /// </summary>
        /// <returns>上传配置</returns>
        public override IUploadConfig GetUploadConfig()
        {
            return ContentManageConfig.Instance.VideoFeaturedImageUploadConfig;
        }

        /// <summary>
        /// 指定频道id
        /// </summary>
        /// <param name="uploadPathRule">上传路径规则</param>
        /// <param name="uploadRuleKeys">The upload rule keys.</param>
        /// <returns>解析后的上传路径</returns>
        protected override string ResolveUploadPathCore(string uploadPathRule, NameValueCollection uploadRuleKeys)
        {
            // Without keys no node can be identified, so the rule is returned with its
            // placeholders.
            if (uploadRuleKeys.Count == 0)
            {
                return uploadPathRule;
            }
            if (!String.IsNullOrEmpty(uploadRuleKeys["nodeid"]))
            {
                int nodeid;
                // A failed parse leaves nodeid at 0, which the positive check treats as no node.
                int.TryParse(uploadRuleKeys["nodeid"], out nodeid);
                if (nodeid > 0)
                {
                    // If the node does not exist, the placeholders are left unreplaced.
                    var node = nodeLogic.GetEntity(nodeid);
                    if (node != null)
                    {
                        // Example: rule "video/{NodeId}/{NodeIdentifier}/", with key "5" for a
                        // node whose Identifier is "sports", becomes "video/5/sports/". Matching
                        // is case-sensitive.
                        uploadPathRule=uploadPathRule.Replace("{NodeIdentifier}", node.Identifier) ;
                        // The id comes from the loaded entity and is formatted with invariant
                        // culture.
                        uploadPathRule=uploadPathRule.Replace("{NodeId}", node.NodeId.ToString(CultureInfo.InvariantCulture)) ;
                    }
                }
            }
            return uploadPathRule;
        }
    }
}
