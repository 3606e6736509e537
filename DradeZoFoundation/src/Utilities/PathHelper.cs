/*
 * Converts between app-relative (~/x), site-root-relative (/x) and absolute URLs built on the
 * default site address from SiteConfig. It also rewrites upload-file references inside content and
 * deletes files without throwing on the common IO errors. A value with a scheme, or one starting
 * with //, counts as an outside URL and is returned before any department or query is added.
 * GetContentUrl runs these steps in order: strip ~, add an optional department directory, make the
 * result absolute when asked, then append the query. GetCatalogDomainContentUrl also makes the
 * path absolute when the catalog domain setting is on.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Config;
using Microsoft.AspNetCore.Mvc;

namespace DradeZo.Foundation.Utilities
{
    /// <summary>
    /// 站内路径与地址：上传文件在 <see cref="UploadVirtualPath"/> 下，内容中以站点根相对路径（/UploadFiles/…）保存
    /// </summary>
    public class PathHelper : IInjectedService
    {
        /// <summary>
        /// 上传文件的虚拟目录
        /// </summary>
        public static string UploadVirtualPath { get; set; } = "/UploadFiles";

        /// <summary>
        /// Matches ~/UploadFiles/ or /UploadFiles/, in any case, only right after a quote, an
        /// opening parenthesis or an equals sign plus optional whitespace. So
        /// src="/UploadFiles/a.jpg", url(/UploadFiles/a.jpg) and href='~/UploadFiles/a' match,
        /// while plain text naming /UploadFiles/ does not. The searched segment is literal; the
        /// replacement uses UploadVirtualPath.
        /// </summary>
        private static readonly Regex UploadReference = new Regex("(?<=[\"'(=]\\s*)~?/UploadFiles/", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// 默认站点的绝对地址（不以 / 结尾）
        /// </summary>
        public static string GetDefaultSiteAbsoluteUrl()
        {
            return SiteConfig.Instance.GetDefaultSiteUrl();
        }

        /// <summary>
        /// 站内路径（~/x 或 /x）转为默认站点的绝对地址；已是绝对地址或为空的不变
        /// </summary>
        public static string GetAbsoluteUrl(string url)
        {
            if (string.IsNullOrEmpty(url) || CheckIsOutsideUrl(url))
            {
                return url;
            }
            // Leading ~ and / are removed before joining, so "~/a/b" and "/a/b" both become the
            // site address + "/a/b".
            return GetDefaultSiteAbsoluteUrl() + "/" + url.TrimStart('~').TrimStart('/');
        }

        /// <summary>
        /// 应用内路径（~/x）转为站点根相对路径（/x）
        /// </summary>
        public static string GetContentUrlAsync(string url)
        {
            if (string.IsNullOrEmpty(url) || CheckIsOutsideUrl(url))
            {
                return url;
            }
            // Only a leading "~/" is cut to "/". Values like "~x" or "a/b" come back unchanged.
            return url.StartsWith("~/", StringComparison.Ordinal) ? url.Substring(1) : url;
        }

        /// <summary>
        /// 内容中的上传文件路径：统一为 /UploadFiles/…；absolute 为 true 时加默认站点的地址
        /// </summary>
        public static string ReplaceUploadPath(string content, bool absolute = false)
        {
            // With absolute false the prefix is empty and references become "/UploadFiles/…". With
            // absolute true the default site address is put in front.
            return ReplaceUploadPathWith(content, absolute ? GetDefaultSiteAbsoluteUrl() : string.Empty);
        }

        /// <summary>
        /// 内容中的上传文件路径前加 baseUrl
        /// </summary>
        public static string ReplaceUploadPath(string baseUrl, string content)
        {
            // Trailing slashes on baseUrl are trimmed, so a baseUrl ending in / gives the same
            // result as one without. A null baseUrl acts as no prefix.
            return ReplaceUploadPathWith(content, (baseUrl ?? string.Empty).TrimEnd('/'));
        }

        private static string ReplaceUploadPathWith(string content, string prefix)
        {
            // Each match is replaced by prefix + UploadVirtualPath + "/". With an empty prefix and
            // "/UploadFiles", "~/UploadFiles/a.png" becomes "/UploadFiles/a.png". Null or empty
            // content is returned as is.
            return string.IsNullOrEmpty(content) ? content : UploadReference.Replace(content, prefix + UploadVirtualPath + "/");
        }

        /// <summary>
        /// 是否站外地址（有协议或以 // 开头）
        /// </summary>
        public static bool CheckIsOutsideUrl(string url)
        {
            // The scheme test is a letter followed by letters, digits, +, . or -, then a colon, so
            // values such as "mailto:x" or "data:…" also count as outside.
            return !string.IsNullOrEmpty(url) && (url.StartsWith("//", StringComparison.Ordinal) || Regex.IsMatch(url, "^[a-zA-Z][a-zA-Z0-9+.-]*:"));
        }

        /// <summary>
        /// 删除文件；不存在或删除失败时返回 false
        /// </summary>
        public static bool TryDeleteFile(string path)
        {
            try
            {
                // File.Exists gives false for a missing file and for an invalid path, so neither
                // reaches Delete.
                if (string.IsNullOrEmpty(path) || !File.Exists(path))
                {
                    return false;
                }
                File.Delete(path);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// 启用了目录域名时为默认站点下的绝对地址，否则为站内地址
        /// </summary>
        public static string GetCatalogDomainContentUrl(IUrlHelper urlHelper, string url, string department = null, bool absolute = false)
        {
            var path = GetContentUrlAsync(url);
            if (!string.IsNullOrEmpty(department))
            {
                // Slashes around department are trimmed: department "/news/" and url "~/a.html"
                // give "/news/a.html".
                path = "/" + department.Trim('/') + "/" + (path ?? string.Empty).TrimStart('/');
            }
            // When absolute is set, or ManagePathEnableCatalogDomain is on, the path goes through
            // GetAbsoluteUrl. Otherwise it stays site-root-relative.
            return absolute || SiteConfig.Instance.ManagePathEnableCatalogDomain ? GetAbsoluteUrl(path) : path;
        }

        /// <summary>
        /// 启用了目录域名时为默认站点下的绝对地址，否则为站内地址（department 为部门目录）
        /// </summary>
        public string GetCatalogDomainContentUrl(string url, string department = null)
        {
            // Passes absolute as false, so only the catalog domain setting decides whether the
            // result is absolute.
            return GetCatalogDomainContentUrl(null, url, department);
        }

        /// <summary>
        /// 应用内路径转为站点根相对路径；absolute 为 true 时为默认站点下的绝对地址（department 为部门目录）；没有路径时为空字符串
        /// </summary>
        public string GetContentUrl(string url, string department = null, bool absolute = false, string query = null)
        {
            var path = GetContentUrlAsync(url);
            if (string.IsNullOrEmpty(path) || CheckIsOutsideUrl(path))
            {
                // A null url comes back as an empty string. An outside URL comes back without a
                // department or query added.
                return path ?? string.Empty;
            }
            if (!string.IsNullOrEmpty(department))
            {
                path = "/" + department.Trim('/') + "/" + path.TrimStart('/');
            }
            // query is appended exactly as given, so it carries its own "?": query "?page=2" gives
            // "/news/a.html?page=2".
            return (absolute ? GetAbsoluteUrl(path) : path) + (query ?? string.Empty);
        }

        /// <summary>
        /// 站内链接转为默认站点下的绝对地址（department 为部门目录）；站外链接不变
        /// </summary>
        public string ReplaceSiteUrl(string url, bool absolute = true, string department = null)
        {
            // The same as GetContentUrl, but absolute by default and with no query.
            return GetContentUrl(url, department, absolute);
        }
    }
}
