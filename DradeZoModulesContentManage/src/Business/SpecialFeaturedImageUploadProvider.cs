/*
 * Provides upload settings and path resolution for special cover images. GetUploadConfig returns
 * the configured settings as they are. ResolveUploadPathCore fills the {SpecialId} and
 * {SpecialIdentifier} placeholders in a path rule by loading, through the injected SpecialLogic,
 * the special whose id comes in the rule keys. A missing, unparsable, non-positive or unknown id
 * leaves the rule unchanged.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;

using DradeZo.Foundation;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Upload;

using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;


namespace DradeZo.Modules.ContentManage.Business
{
    /// <summary>
    /// 专题封面图片上传提供程序
    /// </summary>
    /// <remarks>
    /// 专题列表与专题修改页面中的“上传封面”图片功能
    /// </remarks>
    public class SpecialFeaturedImageUploadProvider : GeneralFieldUploadProvider
    {
        /// <summary>
        /// Used here only to load the special named by the "specialId" rule key.
        /// </summary>
        private readonly SpecialLogic specialLogic;

        /// <summary>
        /// Initializes a new instance of the <see cref="SpecialFeaturedImageUploadProvider"/> class.
        /// </summary>
        public SpecialFeaturedImageUploadProvider(SpecialLogic specialLogic)
        {
            this.specialLogic = specialLogic;
        }

        /// <summary>
        /// 得到上传配置
        /// </summary>
        /// <returns>上传配置</returns>
        public override IUploadConfig GetUploadConfig()
        {
            return ContentManageConfig.Instance.SpecialFeaturedImageUploadConfig;
        }

        /// <summary>
        /// 解释上传路径
        /// </summary>
        /// <param name="uploadPathRule">上传路径规则</param>
        /// <param name="uploadRuleKeys">上传路径规则参数集合。</param>
        /// <returns>
        /// 解析后的上传路径
        /// </returns>
        protected override string ResolveUploadPathCore(string uploadPathRule, NameValueCollection uploadRuleKeys)
        {
            // With no keys there is nothing to substitute, so any placeholders stay in the
            // returned rule.
            if (uploadRuleKeys.Count == 0)
            {
                return uploadPathRule;
            }
            if (!String.IsNullOrEmpty(uploadRuleKeys["specialId"]))
            {
                int specialId;
                // A failed parse leaves specialId at 0, which the next check treats the same as an
                // absent key.
                Int32.TryParse(uploadRuleKeys["specialId"], out specialId);
                if (specialId > 0)
                {
                    // If no special is found, the rule is returned with its placeholders still in
                    // place.
                    var special = specialLogic.GetEntity(specialId);
                    if (special != null)
                    {
                         // Example: rule "special/{SpecialId}/{SpecialIdentifier}/", with key "12"
                         // for a special whose Identifier is "expo", becomes "special/12/expo/".
                         // Placeholder matching is case-sensitive.
                         uploadPathRule=uploadPathRule.Replace("{SpecialIdentifier}",special.Identifier);
                         // The id is written from the loaded entity, not from the raw key, and
                         // formatted with invariant culture so the digits do not depend on server
                         // locale.
                         uploadPathRule = uploadPathRule.Replace("{SpecialId}", special.SpecialId.ToString(CultureInfo.InvariantCulture));
                    }
                }
            }
            return uploadPathRule;
        }
    }
}
