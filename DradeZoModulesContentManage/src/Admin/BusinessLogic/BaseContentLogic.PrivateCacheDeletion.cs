/*
 * Builds public-information identifiers from a configured template and clears the caches tied to a
 * content item. ReplaceIndentifierRuleForPublicInformation fills the template's placeholders from
 * the site, department, publish date, node and serial number. DeleteContentCacheById loads the
 * item and hands it to DeleteContentCacheByModel. That method removes the item's API cache entry,
 * then clears content caches for the item, its virtual copies and its data-center records.
 */
using AutoMapper;
using HtmlAgilityPack;
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.AspNetCore;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Data;
using DradeZo.Modules.DataCenter.Models;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentLogic<T>
        : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic where T : class, IContent, new()
    {
        private static readonly object Locker = new object();

        private string ReplaceIndentifierRuleForPublicInformation(Node node, GlobalDepartment department, string currentMaxSerialNumber, Site site, IContent model)
        {
            var now = DateTime.Now;
            _ = model.PublishTime;
            // The date placeholders use the model's publish time, not the current clock.
            now = model.PublishTime;
            // When no department is passed, one is looked up from the model and node; if that is
            // also null, both department placeholders become empty strings.
            department = department ?? GetDeparent(model, node);
            // A blank site code falls back to the site id, padded to at least three characters, so
            // id 7 gives "007" and longer codes stay as they are.
            var siteCode = !string.IsNullOrWhiteSpace(site.SiteCode) ? site.SiteCode : site.SiteId.ToString();
            siteCode = siteCode.PadLeft(3, '0');
            // The serial number must contain a '-', or reading the second part throws; with "X-12"
            // and a configured length of 4 the serial becomes "0012".
            var serialParts = currentMaxSerialNumber.Split('-');
            var serialPrefix = serialParts[0];
            var serialNumber = serialParts[1].PadLeft(BaseConfig<ContentManageConfig>.Instance.PublicInformationSerialNumberLength, '0');
            // Replacements run in order on the configured rule, so placeholders the rule lacks are
            // skipped, and a blank node code becomes "000".
            return BaseConfig<ContentManageConfig>.Instance.PublicInformationIdentifierRule
                .Replace("{SiteCode}", siteCode)
                .Replace("{OrganizationCode}", department?.OrganizationCode ?? string.Empty)
                .Replace("{DepartmentIdentifier}", department?.Identifier ?? string.Empty)
                .Replace("{Year}", now.ToString("yyyy"))
                .Replace("{Month}", now.ToString("MM"))
                .Replace("{Day}", now.ToString("dd"))
                .Replace("{SerialNumber}", serialNumber)
                .Replace("{NodeCode}",
                    !string.IsNullOrWhiteSpace(node.NodeCode) ? node.NodeCode : "000");
        }

        private void DeleteApiContentCache(int contentId, bool sendDeleteApiContentCacheMessage = true)
        {
            var typeName = typeof(T).Name.ToLower();
            // For T named Article and id 5 the key is "PowerCache::Api::article::5".
            var cacheKey = "PowerCache::Api::" + typeName + "::" + contentId.ToString();
            if (sendDeleteApiContentCacheMessage)
                powerCache.Remove(cacheKey);
            else
                powerCache.Remove(cacheKey);
        }

        private void DeleteContentCacheByModel(T model, bool sendDeleteApiContentCacheMessage = true, bool includeDataBaseOutputCache = true, bool sendUrlMessage = false)
        {
            // A null model clears nothing.
            if (model != null)
            {
                DeleteApiContentCache(model.ContentId, sendDeleteApiContentCacheMessage);
                // The virtual contents and data-center records found for the same id are cleared
                // with the same flags as the item itself.
                ClearContentCache(model, includeDataBaseOutputCache, sendUrlMessage);
                //多站点虚拟内容
                var virtualContents = GetVirtualContent(model.ContentId);
                foreach (var virtualContent in virtualContents)
                    ClearContentCache(virtualContent, includeDataBaseOutputCache, sendUrlMessage);
                //清理数据表相关信息
                var dataModels = GetDataCenterContent(model.ContentId);
                foreach (var virtualContent in dataModels)
                    ClearContentCache(virtualContent, includeDataBaseOutputCache, sendUrlMessage);
            }
        }

        private void DeleteContentCacheById(int contentId)
        {
            // The entity is read without change tracking, and the cache is cleared with the
            // default flags.
            var model = GetEntityAsNoTracking(contentId);
            DeleteContentCacheByModel(model);
        }
    }
}
