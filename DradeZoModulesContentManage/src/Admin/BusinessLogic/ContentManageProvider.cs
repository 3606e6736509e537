/*
 * Turns a content route URL into a content id and mold type name for a site, and reads the title
 * and publish time of one item from one of six content sets. GetContentId works through the route
 * in stages. It drops a leading department identifier and splits off an optional "__" node route.
 * It trims trailing numeric suffixes, then picks a mold type from the matching node, from the
 * caller's nodeId, or from the text before the last underscore. It passes that type and the
 * trimmed route to GetContentEntity. The constructor only stores injected services, and no method
 * here changes them afterwards.
 */
using System;
using System.Linq;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Services;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic;

public partial class ContentManageProvider: IContentManageProvider, IInjectedService
{
    /// <summary>
    /// Assigned once in the constructor and read-only afterwards. Of these, the methods here read
    /// dispatchDepartmentLogic, nodeLogic, contentMoldLogic and the six BaseContentLogic fields.
    /// </summary>
    private readonly DataCenter.Admin.BusinessLogic.ExternalSiteLogic externalSiteLogic;
    private readonly DispatchDepartmentLogic dispatchDepartmentLogic;
    private readonly Common.Admin.BusinessLogic.SiteAllowDesignatedSiteRelationLogic siteAllowDesignatedSiteRelationLogic;
    private readonly NodeLogic nodeLogic;
    private readonly ContentMoldLogic contentMoldLogic;
    private readonly Common.Admin.BusinessLogic.SiteLogic siteLogic;
    private readonly ArticleLogic articleLogic;
    private readonly ArticleTagLogic articleTagLogic;
    private readonly PhotoTagLogic photoTagLogic;
    private readonly VideoLogic videoLogic;
    private readonly NodeAllowDesignatedSiteRelationLogic nodeAllowDesignatedSiteRelationLogic;
    private readonly NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic;
    private readonly PublicInformationLogic publicInformationLogic;
    private readonly ArchiveLogic archiveLogic;
    private readonly ContentLogic contentLogic;
    private readonly PhotoLogic photoLogic;
    private readonly BaseContentLogic<Models.Article> baseContentLogicArticle;
    private readonly BaseContentLogic<Models.Photo> baseContentLogicPhoto;
    private readonly BaseContentLogic<Models.Video> baseContentLogicVideo;
    private readonly BaseContentLogic<Models.Content> baseContentLogicContent;
    private readonly BaseContentLogic<Models.PublicInformation> baseContentLogicPublicInformation;
    private readonly BaseContentLogic<Models.Archive> baseContentLogicArchive;
    private readonly Foundation.Principal.ISiteProvider siteProvider;
    private readonly Common.Business.SiteHelperBusiness siteHelperBusiness;
    private readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtension;
    private readonly SpecialLogic specialLogic;
    private readonly SpecialTagLogic specialTagLogic;
    private readonly SpecialSectionLogic specialSectionLogic;
    private readonly SigninLogLogic signinLogLogic;
    private readonly UserLikesRecordService userLikesRecordService;
    private readonly UserBrowseRecordService userBrowseRecordService;
    private readonly UserFavoritesRecordService userFavoritesRecordService;
    private readonly Foundation.Utilities.PathHelper pathHelper;
    private readonly DepartmentManage.Admin.BusinessLogic.GlobalDepartmentLogic globalDepartmentLogic;
    private readonly NodeLogicHelper nodeLogicHelper;

    /// <summary>
    /// Stores each injected dependency in its matching field; nothing is queried or validated here,
    /// so a null argument is only noticed when a method uses that field.
    /// </summary>
    public ContentManageProvider(DataCenter.Admin.BusinessLogic.ExternalSiteLogic externalSiteLogic
        , DispatchDepartmentLogic dispatchDepartmentLogic
        , Common.Admin.BusinessLogic.SiteAllowDesignatedSiteRelationLogic siteAllowDesignatedSiteRelationLogic
        , NodeLogic nodeLogic
        , ContentMoldLogic contentMoldLogic
        , Common.Admin.BusinessLogic.SiteLogic siteLogic
        , ArticleLogic articleLogic
        , ArticleTagLogic articleTagLogic
        , PhotoTagLogic photoTagLogic
        , VideoLogic videoLogic
        , NodeAllowDesignatedSiteRelationLogic nodeAllowDesignatedSiteRelationLogic
        , NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic
        , PublicInformationLogic publicInformationLogic
        , ArchiveLogic archiveLogic
        , PhotoLogic photoLogic
        , ContentLogic contentLogic
        , BaseContentLogic<Models.Article> baseContentLogicArticle
        , BaseContentLogic<Models.Photo> baseContentLogicPhoto
        , BaseContentLogic<Models.Video> baseContentLogicVideo
        , BaseContentLogic<Models.Content> baseContentLogicContent
        , BaseContentLogic<Models.PublicInformation> baseContentLogicPublicInformation
        , BaseContentLogic<Models.Archive> baseContentLogicArchive
        , Common.Business.SiteHelperBusiness siteHelperBusiness
        , Foundation.Principal.ISiteProvider siteProvider
        , ContentRouteUrlHelperExtend contentRouteUrlHelperExtension
        , SpecialLogic specialLogic
        , SpecialTagLogic specialTagLogic
        ,SpecialSectionLogic specialSectionLogic
        ,SigninLogLogic signinLogLogic
        ,UserLikesRecordService userLikesRecordService
        ,UserBrowseRecordService userBrowseRecordService
        ,UserFavoritesRecordService userFavoritesRecordService
        ,Foundation.Utilities.PathHelper pathHelper
        , DepartmentManage.Admin.BusinessLogic.GlobalDepartmentLogic globalDepartmentLogic
        , NodeLogicHelper nodeLogicHelper)
    {
        this.externalSiteLogic = externalSiteLogic;
        this.dispatchDepartmentLogic = dispatchDepartmentLogic;
        this.siteAllowDesignatedSiteRelationLogic = siteAllowDesignatedSiteRelationLogic;
        this.nodeLogic = nodeLogic;
        this.contentMoldLogic = contentMoldLogic;
        this.siteLogic = siteLogic;
        this.articleLogic = articleLogic;
        this.articleTagLogic = articleTagLogic;
        this.photoTagLogic = photoTagLogic;
        this.videoLogic = videoLogic;
        this.nodeAllowDesignatedSiteRelationLogic = nodeAllowDesignatedSiteRelationLogic;
        this.nodePermissionSetAllRelationLogic = nodePermissionSetAllRelationLogic;
        this.publicInformationLogic = publicInformationLogic;
        this.archiveLogic = archiveLogic;
        this.contentLogic = contentLogic;
        this.photoLogic = photoLogic;
        this.baseContentLogicArticle = baseContentLogicArticle;
        this.baseContentLogicPhoto = baseContentLogicPhoto;
        this.baseContentLogicVideo = baseContentLogicVideo;
        this.baseContentLogicContent = baseContentLogicContent;
        this.baseContentLogicPublicInformation = baseContentLogicPublicInformation;
        this.baseContentLogicArchive = baseContentLogicArchive;
        this.siteProvider = siteProvider;
        this.siteHelperBusiness = siteHelperBusiness;
        this.contentRouteUrlHelperExtension = contentRouteUrlHelperExtension;
        this.specialLogic = specialLogic;
        this.specialTagLogic = specialTagLogic;
        this.specialSectionLogic = specialSectionLogic;
        this.signinLogLogic = signinLogLogic;
        this.userLikesRecordService = userLikesRecordService;
        this.userBrowseRecordService = userBrowseRecordService;
        this.userFavoritesRecordService = userFavoritesRecordService;
        this.pathHelper = pathHelper;
        this.globalDepartmentLogic = globalDepartmentLogic;
        this.nodeLogicHelper = nodeLogicHelper;
    }

    /// <summary>
    /// contentRouteUrl must not be null, because it is lowercased first. The result is (0, "") when
    /// no stage finds content. It can be (0, name) when a mold type was chosen but no item matched.
    /// </summary>
    public (int contentId, string moldTypeName) GetContentId(string contentRouteUrl, int siteId, int nodeId)
    {
        // Lowercasing makes the department and node route comparisons see lowercase text, and it
        // is why the enum parse below ignores case.
        var paramString = contentRouteUrl.ToLower();

        // With a count of 2, only the first slash splits: "d1/news/list/a_15" gives "d1" and
        // "news/list/a_15".
        var sections = paramString.Split(new[] { '/' }, 2);
        var rootDomainName = sections[0];
        // Only a department with this identifier on the same site counts; otherwise the first
        // segment stays part of the route.
        var rootDepartment = dispatchDepartmentLogic.GetEntity(c => c.Identifier == rootDomainName && c.SiteId == siteId);
        if (rootDepartment != null)
        {
            // A route that is just the identifier, with no slash, leaves an empty remainder.
            paramString = sections.Length > 1 ? sections[1] : string.Empty;
        }

        var nodeRouteUrl = string.Empty;
        if (paramString.Contains("__"))
        {
            // "x/y__a_15" gives node route "x/y" and remainder "a_15". Text after a second "__" is
            // dropped, because only the first two parts are read.
            var strAry = paramString.Split(new[] { "__" }, StringSplitOptions.None);
            nodeRouteUrl = strAry[0];
            paramString = strAry[1];
        }

        Models.IContent content = null;
        Models.Node node = null;
        var moldTypeName = string.Empty;
        // Keeps an optional "_digits" id and removes one more trailing "_n" or "_-n" after it:
        // "news/a_15_2" becomes "news/a_15", "a_15_-1" becomes "a_15", and "a_15" is unchanged.
        // The parameter is overwritten, so later steps see only the trimmed route.
        contentRouteUrl = System.Text.RegularExpressions.Regex.Replace(paramString, @"([^_]*(_\d+)?)(_-?\d+)?", "$1");
        if (paramString.Contains("/"))
        {
            // The node route is everything before the last slash of the untrimmed remainder:
            // "news/list/a_15" gives "news/list".
            var nodeRouteUrl_1 = paramString.Substring(0, paramString.LastIndexOf("/", StringComparison.Ordinal));
            // A route given explicitly before "__" takes precedence over the one derived from the
            // path.
            if (!string.IsNullOrEmpty(nodeRouteUrl))
            {
                nodeRouteUrl_1 = nodeRouteUrl;
            }

            // Matches a stored route with or without a trailing slash, so "news/list" also finds
            // "news/list/".
            node = nodeLogic.GetEntity(x => x.SiteId == siteId && (x.NodeRouteUrl == nodeRouteUrl_1 || x.NodeRouteUrl == nodeRouteUrl_1 + "/"));
            if (node != null)
            {
                // The node's mold decides which content type GetContentEntity searches, and its
                // name is returned even if no item is found.
                var contentMold = contentMoldLogic.GetEntity(n => n.MoldId == node.MoldId.Value);
                content = GetContentEntity(contentRouteUrl, contentMold.MoldType);
                moldTypeName = contentMold.MoldType.ToString();
            }
            else if (nodeId > 0)
            {
                // Runs only when the path had a slash but no node route matched; the caller's
                // nodeId then supplies the mold type.
                node = nodeLogic.GetEntity(x => x.NodeId == nodeId);
                var nodeMold = contentMoldLogic.GetEntity(n => n.MoldId == node.MoldId.Value);
                content = GetContentEntity(contentRouteUrl, nodeMold.MoldType);
                moldTypeName = nodeMold.MoldType.ToString();
            }
        }
        // Also runs when a node was found but GetContentEntity returned null. A successful parse
        // here replaces the mold type name set above.
        if (content == null && paramString.Contains("_"))
        {
            // For "a_15" the prefix "a" is parsed as a MoldType name, case-insensitively. A prefix
            // holding a slash, such as "news/a", does not parse, so this fallback only helps
            // slash-free routes. As with Enum.TryParse generally, a numeric prefix like "2" parses
            // as that underlying value.
            if (Enum.TryParse(paramString.Substring(0, paramString.LastIndexOf("_", StringComparison.Ordinal)), true, out Models.MoldType moldType))
            {
                content = GetContentEntity(contentRouteUrl, moldType);
                moldTypeName = moldType.ToString();
            }
        }
        // A missing item yields id 0 rather than null.
        return (content?.ContentId ?? 0, moldTypeName);
    }

    /// <summary>
    /// Filters the general content set by id, projects only Title and PublishTime, and takes the
    /// first match. The five methods below repeat this pattern, each on a different content set.
    /// </summary>
    public ContentInfo GetContent(int contentId)
    {
        var contentInfo = baseContentLogicContent.GetMany(c => c.ContentId == contentId)
            .Select(c => new ContentInfo { Title = c.Title, PublishTime = c.PublishTime }).FirstOrDefault();
        // Returns a fresh copy of the two fields, or an empty ContentInfo when no row matched, so
        // callers never receive null.
        return contentInfo != null ? new ContentInfo { Title = contentInfo.Title, PublishTime = contentInfo.PublishTime } : new ContentInfo();
    }

    /// <summary>
    /// Same lookup as GetContent, run against the article set.
    /// </summary>
    public ContentInfo GetArticle(int contentId)
    {
        var contentInfo = baseContentLogicArticle.GetMany(c => c.ContentId == contentId)
            .Select(c => new ContentInfo { Title = c.Title, PublishTime = c.PublishTime }).FirstOrDefault();
        return contentInfo != null ? new ContentInfo { Title = contentInfo.Title, PublishTime = contentInfo.PublishTime } : new ContentInfo();
    }

    /// <summary>
    /// Same lookup run against the photo set.
    /// </summary>
    public ContentInfo GetPhoto(int contentId)
    {
        var contentInfo = baseContentLogicPhoto.GetMany(c => c.ContentId == contentId)
            .Select(c => new ContentInfo { Title = c.Title, PublishTime = c.PublishTime }).FirstOrDefault();
        return contentInfo != null ? new ContentInfo { Title = contentInfo.Title, PublishTime = contentInfo.PublishTime } : new ContentInfo();
    }

    /// <summary>
    /// Same lookup run against the video set.
    /// </summary>
    public ContentInfo GetVideo(int contentId)
    {
        var contentInfo = baseContentLogicVideo.GetMany(c => c.ContentId == contentId)
            .Select(c => new ContentInfo { Title = c.Title, PublishTime = c.PublishTime }).FirstOrDefault();
        return contentInfo != null ? new ContentInfo { Title = contentInfo.Title, PublishTime = contentInfo.PublishTime } : new ContentInfo();
    }

    /// <summary>
    /// Same lookup run against the public information set.
    /// </summary>
    public ContentInfo GetPublicInformation(int contentId)
    {
        var contentInfo = baseContentLogicPublicInformation.GetMany(c => c.ContentId == contentId)
            .Select(c => new ContentInfo { Title = c.Title, PublishTime = c.PublishTime }).FirstOrDefault();
        return contentInfo != null ? new ContentInfo { Title = contentInfo.Title, PublishTime = contentInfo.PublishTime } : new ContentInfo();
    }

    /// <summary>
    /// Same lookup run against the archive set. An id missing from this set gives an empty
    /// ContentInfo even if another set holds it.
    /// </summary>
    public ContentInfo GetArchive(int contentId)
    {
        var contentInfo = baseContentLogicArchive.GetMany(c => c.ContentId == contentId)
            .Select(c => new ContentInfo { Title = c.Title, PublishTime = c.PublishTime }).FirstOrDefault();
        return contentInfo != null ? new ContentInfo { Title = contentInfo.Title, PublishTime = contentInfo.PublishTime } : new ContentInfo();
    }
}
