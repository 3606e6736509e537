/*
 * Resolves an upload path rule for one field: ResolveUploadPath fills the shared placeholders,
 * then hands the result to ResolveUploadPathCore, which subclasses override to fill their own; the
 * key defaults to the class name minus UploadProvider.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using DradeZo.Foundation.Web;

namespace DradeZo.Foundation.Upload
{
    /// <summary>
    /// 一般字段的上传提供者：先替换通用占位符（{SiteIdentifier} {Year} {Month} {Day} {Guid} {Random}），再由子类替换自己的
    /// </summary>
    public abstract class GeneralFieldUploadProvider : IUploadProvider
    {
        /// <summary>
        /// One instance is shared by every provider and guarded with lock below, since Random is
        /// not thread-safe.
        /// </summary>
        private static readonly Random Random = new Random();

        public virtual string GetUploadProviderKey()
        {
            var name = GetType().Name;
            // Example: ArticleImageUploadProvider gives ArticleImage; a name without the suffix is
            // returned whole.
            return name.EndsWith("UploadProvider", StringComparison.Ordinal) ? name.Substring(0, name.Length - "UploadProvider".Length) : name;
        }

        public abstract IUploadConfig GetUploadConfig();

        public string ResolveUploadPath(string uploadPathRule, NameValueCollection uploadRuleKeys)
        {
            var now = DateTime.Now;
            // A null rule counts as empty and a missing site identifier as Default; date parts use
            // local time, zero-padded, so month 3 gives 03.
            var path = (uploadPathRule ?? string.Empty)
                .Replace("{SiteIdentifier}", SiteContext.Current.SiteIdentifier ?? "Default")
                .Replace("{Year}", now.Year.ToString(CultureInfo.InvariantCulture))
                .Replace("{Month}", now.Month.ToString("00", CultureInfo.InvariantCulture))
                .Replace("{Day}", now.Day.ToString("00", CultureInfo.InvariantCulture));
            if (path.Contains("{Guid}"))
            {
                path = path.Replace("{Guid}", Guid.NewGuid().ToString("N"));
            }
            if (path.Contains("{Random}"))
            {
                lock (Random)
                {
                    // {Random} becomes HHmmss followed by a number from 1000 to 9998, because the
                    // upper bound of Next is exclusive.
                    path = path.Replace("{Random}", now.ToString("HHmmss", CultureInfo.InvariantCulture) + Random.Next(1000, 9999).ToString(CultureInfo.InvariantCulture));
                }
            }
            return ResolveUploadPathCore(path, uploadRuleKeys ?? new NameValueCollection());
        }

        /// <summary>
        /// 替换本字段特有的占位符
        /// </summary>
        protected virtual string ResolveUploadPathCore(string uploadPathRule, NameValueCollection uploadRuleKeys)
        {
            return uploadPathRule;
        }
    }
}
