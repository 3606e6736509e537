/*
 * Removes or reassigns rows across the node permission, content, department and user-activity
 * stores when an administrator, administrator group, site, user group, user or department is
 * removed or merged into another. The methods are independent of each other and share only the
 * injected logic and service objects; the class keeps no other state. Deletions go through
 * predicate-based BatchDelete calls. User merges load, change and save one entity at a time.
 * Department changes use BatchUpdate with a member initializer that names only DepartmentId. In
 * DeleteSiteRelation the order of steps matters: content under the site's nodes is removed before
 * the nodes, and the node and dispatch-department caches are cleared after their rows change.
 */
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using System.Linq;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Services;


namespace DradeZo.Modules.ContentManage.Business;

/// <summary>
/// Runs the cross-module cleanup for deletions and merges, so callers need not touch each store
/// themselves.
/// </summary>
public class RelationDeleteHelper
{
    /// <summary>
    /// Set only by the constructor and never reassigned afterwards; each method reads these
    /// collaborators directly.
    /// </summary>
    private readonly NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic;
    private readonly NodePermissionSetRelationLogic nodePermissionSetRelationLogic;
    private readonly NodeLogic nodeLogic;
    private readonly ArticleLogic articleLogic;
    private readonly PhotoLogic photoLogic;
    private readonly VideoLogic videoLogic;
    private readonly ContentLogic contentLogic;
    private readonly PublicInformationLogic publicInformationLogic;
    private readonly ArchiveLogic archiveLogic;
    private readonly NodeReferenceRelationLogic nodeReferenceRelationLogic;
    private readonly NodePermissionSetLogic nodePermissionSetLogic;
    private readonly DispatchDepartmentLogic dispatchDepartmentLogic;
    private readonly GlobalDepartmentLogic globalDepartmentLogic;
    private readonly SpecialTagLogic specialTagLogic;
    private readonly NodeUserGroupPurviewLogic nodeUserGroupPurviewLogic;
    private readonly UserNodeSubscribeService userNodeSubscribeService;
    private readonly DradeZo.Foundation.Principal.IGlobalDepartmentProvider globalDepartmentProvider;
    private readonly UserFavoritesRecordService userFavoritesRecordService;
    private readonly UserLikesRecordService userLikesRecordService;
    private readonly UserBrowseRecordService userBrowseRecordService;
    private readonly ArticleCommentLogic articleCommentLogic;

    /// <summary>
    /// Receives every collaborator through constructor parameters and stores each one as given,
    /// with no null checks.
    /// </summary>
    public RelationDeleteHelper(NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic, NodePermissionSetRelationLogic nodePermissionSetRelationLogic,NodeLogic nodeLogic, ArticleLogic articleLogic, PhotoLogic photoLogic, VideoLogic videoLogic, ContentLogic contentLogic, PublicInformationLogic publicInformationLogic, ArchiveLogic archiveLogic, NodeReferenceRelationLogic nodeReferenceRelationLogic, NodePermissionSetLogic nodePermissionSetLogic, DispatchDepartmentLogic dispatchDepartmentLogic
        , GlobalDepartmentLogic globalDepartmentLogic, SpecialTagLogic specialTagLogic, NodeUserGroupPurviewLogic nodeUserGroupPurviewLogic, UserNodeSubscribeService userNodeSubscribeService,
        DradeZo.Foundation.Principal.IGlobalDepartmentProvider globalDepartmentProvider, UserFavoritesRecordService userFavoritesRecordService, UserLikesRecordService userLikesRecordService, UserBrowseRecordService userBrowseRecordService, ArticleCommentLogic articleCommentLogic)
    {
        this.nodePermissionSetAllRelationLogic = nodePermissionSetAllRelationLogic;
        this.nodePermissionSetRelationLogic = nodePermissionSetRelationLogic;
        this.nodeLogic = nodeLogic;
        this.articleLogic = articleLogic;
        this.photoLogic = photoLogic;
        this.videoLogic = videoLogic;
        this.contentLogic = contentLogic;
        this.publicInformationLogic = publicInformationLogic;
        this.archiveLogic = archiveLogic;
        this.nodeReferenceRelationLogic = nodeReferenceRelationLogic;
        this.nodePermissionSetLogic = nodePermissionSetLogic;
        this.dispatchDepartmentLogic = dispatchDepartmentLogic;
        this.globalDepartmentLogic = globalDepartmentLogic;
        this.specialTagLogic = specialTagLogic;
        this.nodeUserGroupPurviewLogic = nodeUserGroupPurviewLogic;
        this.userNodeSubscribeService = userNodeSubscribeService;
        this.globalDepartmentProvider  = globalDepartmentProvider;
        this.userFavoritesRecordService = userFavoritesRecordService;
        this.userLikesRecordService = userLikesRecordService;
        this.userBrowseRecordService = userBrowseRecordService;
        this.articleCommentLogic = articleCommentLogic;
    }

    /// <summary>
    /// Removes the administrator's rows from both node permission relation stores, matched on
    /// AdministratorId.
    /// </summary>
    public void DeleteAdministratorRelation(int administratorId)
    {
        nodePermissionSetAllRelationLogic.BatchDelete(d => d.AdministratorId == administratorId);
        nodePermissionSetRelationLogic.BatchDelete(d => d.AdministratorId == administratorId);
    }
    /// <summary>
    /// Same as DeleteAdministratorRelation, but matched on AdministratorGroupId.
    /// </summary>
    public void DeleteAdministratorGroupRelation(int administratorGroupId)
    {
        nodePermissionSetAllRelationLogic.BatchDelete(d => d.AdministratorGroupId == administratorGroupId);
        nodePermissionSetRelationLogic.BatchDelete(d => d.AdministratorGroupId == administratorGroupId);
    }
    public void DeleteSiteRelation(int siteId)
    {
        // These relation rows carry no SiteId of their own, so the filter reaches it through the
        // Administrator or AdministratorGroup navigation. A row may belong to either one, which is
        // why each store gets two deletes.
        nodePermissionSetAllRelationLogic.BatchDelete(d => d.Administrator.SiteId == siteId);
        nodePermissionSetAllRelationLogic.BatchDelete(d => d.AdministratorGroup.SiteId == siteId);
        nodePermissionSetRelationLogic.BatchDelete(d => d.Administrator.SiteId == siteId);
        nodePermissionSetRelationLogic.BatchDelete(d => d.AdministratorGroup.SiteId == siteId);
        // ToList materializes the ids, so the Count check below works and later predicates test
        // against an in-memory list. Example: a site with nodes 5 and 9 yields [5, 9], and every
        // article, video, photo, content, public information and archive row with NodeId 5 or 9 is
        // deleted.
        var nodeIdList = nodeLogic.GetMany(n => n.SiteId == siteId).Select(n => n.NodeId).ToList();
        // When the site has no nodes, all content and node deletes are skipped, along with the
        // cache clear.
        if (nodeIdList.Count > 0)
        {
            // NodeId is nullable on these content types, hence the `!.Value` in the filter.
            // Content rows are removed here, before the nodes they point at.
            articleLogic.BatchDelete(n => nodeIdList.Contains(n.NodeId!.Value));
            videoLogic.BatchDelete(n => nodeIdList.Contains(n.NodeId!.Value));
            photoLogic.BatchDelete(n => nodeIdList.Contains(n.NodeId!.Value));
            contentLogic.BatchDelete(n => nodeIdList.Contains(n.NodeId!.Value));
            publicInformationLogic.BatchDelete(n => nodeIdList.Contains(n.NodeId!.Value));
            archiveLogic.BatchDelete(n => nodeIdList.Contains(n.NodeId!.Value));
            // Only references whose ReferenceNodeId is one of the site's nodes are matched here.
            nodeReferenceRelationLogic.BatchDelete(n => nodeIdList.Contains(n.ReferenceNodeId));
            nodeLogic.BatchDelete(n => nodeIdList.Contains(n.NodeId));
            // Runs after the node rows are deleted, so node lookups served from the cache no
            // longer return them.
            nodeLogic.ClearCache();
        }

        // Permission sets carry SiteId directly, and they are removed whether or not the site had
        // nodes.
        nodePermissionSetLogic.BatchDelete(n => n.SiteId == siteId);

        // Each department dispatched to the site is deleted one at a time through
        // GlobalDepartmentLogic.DeleteGlobalDepartment. The dispatch cache is cleared only after
        // the whole loop.
        var departmentIdList = dispatchDepartmentLogic.GetMany(n => n.SiteId == siteId).Select(pi => pi.DepartmentId);
        foreach (var departmentId in departmentIdList)
        {
            globalDepartmentLogic.DeleteGlobalDepartment(departmentId);
        }
        dispatchDepartmentLogic.ClearCache();
        specialTagLogic.BatchDelete(n=>n.SiteId==siteId);
    }
    /// <summary>
    /// Only the node purview rows of the user group are removed here.
    /// </summary>
    public void DeleteUserGroupRelations(int userGroupId)
    {
        nodeUserGroupPurviewLogic.BatchDelete(d => d.UserGroupId == userGroupId);
    }

    /// <summary>
    /// Moves everything owned by oldUserId over to mainUserId. Each block shadows its field with a
    /// local that refers to the same object. The six content kinds and the comments are always
    /// reassigned. Subscriptions, favorites and likes move only when the main user has no matching
    /// record yet. Browse records always move.
    /// </summary>
    public void ModifyUserRelation(int mainUserId, int oldUserId)
    {
        var articleLogic = this.articleLogic;
        var articleIds = articleLogic.GetMany(r => r.UserId == oldUserId);
        foreach (var contentId in articleIds)
        {
            // Each matched row is fetched again by ContentId, and that entity is the one changed
            // and saved, one Update per row.
            var archive = articleLogic.GetEntity(contentId.ContentId);
            archive.UserId = mainUserId;
            articleLogic.Update(archive);
        }

        var photoLogic = this.photoLogic;
        var photoIds = photoLogic.GetMany(r => r.UserId == oldUserId);
        foreach (var contentId in photoIds)
        {
            var archive = photoLogic.GetEntity(contentId.ContentId);
            archive.UserId = mainUserId;
            photoLogic.Update(archive);
        }

        var videoLogic = this.videoLogic;
        var videoIds = videoLogic.GetMany(r => r.UserId == oldUserId);
        foreach (var contentId in videoIds)
        {
            var archive = videoLogic.GetEntity(contentId.ContentId);
            archive.UserId = mainUserId;
            videoLogic.Update(archive);
        }

        var contentLogic = this.contentLogic;
        var contentIds = contentLogic.GetMany(r => r.UserId == oldUserId);
        foreach (var contentId in contentIds)
        {
            var archive = contentLogic.GetEntity(contentId.ContentId);
            archive.UserId = mainUserId;
            contentLogic.Update(archive);
        }


        var publicInformationLogic = this.publicInformationLogic;
        var publicInformationIds = publicInformationLogic.GetMany(r => r.UserId == oldUserId);
        foreach (var contentId in publicInformationIds)
        {
            var archive = publicInformationLogic.GetEntity(contentId.ContentId);
            archive.UserId = mainUserId;
            publicInformationLogic.Update(archive);
        }

        var archiveLogic = this.archiveLogic;
        var archiveIds = archiveLogic.GetMany(r => r.UserId == oldUserId);
        foreach (var contentId in archiveIds)
        {
            var archive = archiveLogic.GetEntity(contentId.ContentId);
            archive.UserId = mainUserId;
            archiveLogic.Update(archive);
        }

        var userNodeSubscribeService = this.userNodeSubscribeService;
        // A subscription moves only when mainUserId has none for the same NodeId. Example: the old
        // user follows nodes 3 and 7 and the main user already follows 7, so only the node 3
        // record moves. The node 7 record stays under oldUserId.
        var userNodeSubscribes = userNodeSubscribeService.GetMany(r => r.UserId == oldUserId);
        foreach (var item in userNodeSubscribes)
        {
            var subscribeRecord = userNodeSubscribeService.GetEntity(r => r.UserId == mainUserId && r.NodeId == item.NodeId);
            if(subscribeRecord == null)
            {
                var nodeSubscribe = userNodeSubscribeService.GetEntity(item.Id);
                nodeSubscribe.UserId = mainUserId;
                userNodeSubscribeService.Update(nodeSubscribe);
            }
        }

        var userFavoritesRecordService = this.userFavoritesRecordService;
        // Same rule as subscriptions, with the duplicate check on ContentId.
        var userFavoritesRecords = userFavoritesRecordService.GetMany(r => r.UserId == oldUserId);
        foreach (var item in userFavoritesRecords)
        {
            var favoritesRecords = userFavoritesRecordService.GetEntity(r => r.UserId == mainUserId && r.ContentId == item.ContentId);
            if(favoritesRecords == null)
            {
                var favorites = userFavoritesRecordService.GetEntity(item.Id);
                favorites.UserId = mainUserId;
                userFavoritesRecordService.Update(favorites);
            }
        }

        var userLikesRecordService = this.userLikesRecordService;
        // Same rule as favorites: the like moves only when mainUserId has not already liked that
        // ContentId.
        var userLikesRecords = userLikesRecordService.GetMany(r => r.UserId == oldUserId);
        foreach (var item in userLikesRecords)
        {
            var likesRecords = userLikesRecordService.GetEntity(r => r.UserId == mainUserId && r.ContentId == item.ContentId);
            if(likesRecords == null)
            {
                var likesRecord = userLikesRecordService.GetEntity(item.Id);
                likesRecord.UserId = mainUserId;
                userLikesRecordService.Update(likesRecord);
            }
        }

        var userBrowseRecordService = this.userBrowseRecordService;
        // Browse records are moved with no duplicate check, so both users' history for the same
        // content ends up under mainUserId.
        var userBrowseRecords = userBrowseRecordService.GetMany(r => r.UserId == oldUserId);
        foreach (var item in userBrowseRecords)
        {
            var userBrowseRecord = userBrowseRecordService.GetEntity(item.Id);
            userBrowseRecord.UserId = mainUserId;
            userBrowseRecordService.Update(userBrowseRecord);
        }


        var articleCommentLogic = this.articleCommentLogic;
        var articleCommentIds = articleCommentLogic.GetMany(r => r.UserId == oldUserId);
        foreach (var commentId in articleCommentIds)
        {
            // Comments are looked up by CommentId and saved through Modify, not Update.
            var archive = articleCommentLogic.GetEntity(commentId.CommentId);
            archive.UserId = mainUserId;
            articleCommentLogic.Modify(archive);
        }

    }

    /// <summary>
    /// Detaches the department by setting DepartmentId to null on articles, photos, videos,
    /// content, nodes, public information and archives. The rows themselves are kept.
    /// </summary>
    internal void DeleteGlobalDepartmentRelations(int departmentId)
    {
        articleLogic.BatchUpdate(o => o.DepartmentId == departmentId, o => new Models.Article() { DepartmentId = null });
        photoLogic.BatchUpdate(o => o.DepartmentId == departmentId, o => new Models.Photo() { DepartmentId = null });
        videoLogic.BatchUpdate(o => o.DepartmentId == departmentId, o => new Models.Video() { DepartmentId = null });
        contentLogic.BatchUpdate(o => o.DepartmentId == departmentId, o => new Models.Content() { DepartmentId = null });
        nodeLogic.BatchUpdate(o => o.DepartmentId == departmentId, o => new Models.Node() { DepartmentId = null});
        publicInformationLogic.BatchUpdate(o => o.DepartmentId == departmentId, o => new Models.PublicInformation() { DepartmentId = null });
        archiveLogic.BatchUpdate(o => o.DepartmentId == departmentId, o => new Models.Archive() { DepartmentId = null });
    }

    /// <summary>
    /// Repoints every row of the same seven kinds from oldId to newId. It does not delete the old
    /// department.
    /// </summary>
    internal void MergeDepartmentRelations(int oldId, int newId)
    {
        var globalDepartment = globalDepartmentProvider.GetGlobalDepartmentById(oldId);
        var newDepartment = globalDepartmentProvider.GetGlobalDepartmentById(newId);
        // The merge is applied only when both departments belong to the same site; otherwise
        // nothing changes. Example: old 4 and new 8 both on site 1 means every DepartmentId 4
        // becomes 8. If department 8 were on site 2, no rows would be updated.
        if (globalDepartment.SiteId == newDepartment.SiteId)
        {
            articleLogic.BatchUpdate(o => o.DepartmentId == oldId, o => new Models.Article() { DepartmentId = newId });
            photoLogic.BatchUpdate(o => o.DepartmentId == oldId, o => new Models.Photo() { DepartmentId = newId });
            videoLogic.BatchUpdate(o => o.DepartmentId == oldId, o => new Models.Video() { DepartmentId = newId });
            contentLogic.BatchUpdate(o => o.DepartmentId == oldId, o => new Models.Content() { DepartmentId = newId });
            nodeLogic.BatchUpdate(o => o.DepartmentId == oldId, o => new Models.Node() { DepartmentId = newId });
            publicInformationLogic.BatchUpdate(o => o.DepartmentId == oldId, o => new Models.PublicInformation() { DepartmentId = newId });
            archiveLogic.BatchUpdate(o => o.DepartmentId == oldId, o => new Models.Archive() { DepartmentId = newId });
        }
    }
}
