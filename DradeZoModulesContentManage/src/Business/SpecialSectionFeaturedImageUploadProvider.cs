/*
 * Provides upload settings and path resolution for cover images of special sections.
 * GetUploadConfig returns the configured settings as they are. ResolveUploadPathCore reads the
 * "specialSectionId" rule key, loads that section through the injected SpecialSectionLogic and
 * puts its identifier and id into the {SpecialSectionIdentifier} and {SpecialSectionId}
 * placeholders. When the key is absent, unparsable, non-positive or names no section, the rule
 * comes back unchanged.
 */
using DradeZo.Foundation;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Upload;
using System;
using System.Collections.Specialized;
using System.Globalization;

using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;


namespace DradeZo.Modules.ContentManage.Business
{
    /// <summary>
    /// 专题栏目封面图片上传提供程序
    /// </summary>
    public class SpecialSectionFeaturedImageUploadProvider : GeneralFieldUploadProvider, Foundation.Abstractions.IInjectedService
    {
        /// <summary>
        /// Used here only to load the section named by the "specialSectionId" rule key.
        /// </summary>
        private readonly SpecialSectionLogic specialSectionLogic;

        /// <summary>
        /// Initializes a new instance of the <see cref="SpecialSectionFeaturedImageUploadProvider"/> class.
        /// </summary>
        public SpecialSectionFeaturedImageUploadProvider(SpecialSectionLogic specialSectionLogic)
        {
            this.specialSectionLogic = specialSectionLogic;
        }

        /// <summary>
        /// 得到上传配置
        /// </summary>
        /// <returns>上传配置</returns>
        public override IUploadConfig GetUploadConfig()
        {
            return ContentManageConfig.Instance.SpecialSectionFeaturedImageUploadConfig;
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
            // An empty key collection means no placeholder can be resolved, so the rule is
            // returned unchanged.
            if (uploadRuleKeys.Count == 0)
            {
                return uploadPathRule;
            }
            if (!String.IsNullOrEmpty(uploadRuleKeys["specialSectionId"]))
            {
                int specialSectionId;
                // If parsing fails, specialSectionId stays 0 and the positive-id check below skips
                // the lookup.
                Int32.TryParse(uploadRuleKeys["specialSectionId"], out specialSectionId);
                if (specialSectionId > 0)
                {
                    // A null result means no such section exists, and substitution is skipped.
                    var specialSection = specialSectionLogic.GetEntity(specialSectionId);
                    if (specialSection != null)
                    {
                        // Example: rule "section/{SpecialSectionId}/{SpecialSectionIdentifier}/",
                        // with key "7" for a section whose Identifier is "intro", becomes
                        // "section/7/intro/". Matching is case-sensitive.
                        uploadPathRule=uploadPathRule.Replace("{SpecialSectionIdentifier}", specialSection.Identifier);
                        // Uses the loaded entity's id, formatted with invariant culture, so the
                        // path segment does not change with server locale.
                        uploadPathRule= uploadPathRule.Replace("{SpecialSectionId}",specialSection.SpecialSectionId.ToString(CultureInfo.InvariantCulture));                        
                    }
                }
            }
            return uploadPathRule;
        }
    }
}
