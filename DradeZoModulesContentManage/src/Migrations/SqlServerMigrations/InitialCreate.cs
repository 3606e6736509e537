/*
 * Tears down the content-management schema by dropping one hundred SQL Server tables through
 * Entity Framework Core's migration builder. The single Down override queues one DropTable
 * operation per table, and the builder turns each into a DROP TABLE statement in the order queued.
 * The list mixes PE_Common_, PE_ContentManage_ and PE_DataCenter_ tables, so reverting it removes
 * the shared site, user and role tables along with the module's content tables. Dropping discards
 * every row, so no data in these tables survives a rollback past this migration.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace DradeZo.Modules.ContentManage.Migrations.SqlServerMigrations
{
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Entity Framework Core calls Down when the database is moved back to a state before this
        /// migration, such as a database update to an earlier migration name. Nothing here checks
        /// for data or existing tables, and with the SQL Server provider each operation is a plain
        /// DROP TABLE, so an already missing table makes that statement fail.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Tables whose names mark them as relations, records, opinions, histories or extend
            // fields come first, ahead of parent tables such as PE_Common_Site that close the
            // list. SQL Server refuses to drop a table that another table's foreign key still
            // references, so moving a referenced table ahead of a table that points to it would
            // break the rollback.
            migrationBuilder.DropTable(
                name: "PE_Common_AdministratorAdministratorGroup");

            migrationBuilder.DropTable(
                name: "PE_Common_ExternalSite");

            migrationBuilder.DropTable(
                name: "PE_Common_GlobalDepartmentExtendField");

            migrationBuilder.DropTable(
                name: "PE_Common_GlobalDepartmentRelation");

            migrationBuilder.DropTable(
                name: "PE_Common_RolePermission");

            migrationBuilder.DropTable(
                name: "PE_Common_RoleRelation");

            migrationBuilder.DropTable(
                name: "PE_Common_SiteAllowDesignatedSiteRelation");

            migrationBuilder.DropTable(
                name: "PE_Common_SiteExtendField");

            migrationBuilder.DropTable(
                name: "PE_Common_SiteFeature");

            migrationBuilder.DropTable(
                name: "PE_Common_SiteFeatureSetRelation");

            migrationBuilder.DropTable(
                name: "PE_Common_SitePermission");

            migrationBuilder.DropTable(
                name: "PE_Common_SitePermissionSetRelation");

            migrationBuilder.DropTable(
                name: "PE_Common_UserSiteRelation");

            migrationBuilder.DropTable(
                name: "PE_Common_UserUserGroup");

            // The article, content, photo, public-information and video blocks repeat one shape:
            // audit-process opinion, audit record, history and not-approved opinion tables, all
            // dropped before the Article, Content, Photo, PublicInformation and Video tables
            // further down.
            migrationBuilder.DropTable(
                name: "PE_ContentManage_ArticleAuditProcessNotApproveOpinion");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_ArticleAuditRecord");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_ArticleComment");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_ArticleHistory");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_ArticleImportHistory");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_ArticleNotApproveOpinion");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_ArticleScore");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_ArticleTagRelation");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_ContentAuditProcessNotApproveOpinion");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_ContentAuditRecord");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_ContentHistory");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_ContentManageStatistic");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_ContentNotApproveOpinion");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_FieldPermission");

            // The node link tables for designated sites, collections, extend fields, permissions,
            // permission sets, references, traffic and user-group purview go here, while
            // PE_ContentManage_Node itself waits until after the Special and category tables.
            migrationBuilder.DropTable(
                name: "PE_ContentManage_NodeAllowDesignatedSiteRelation");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_NodeCollectRelation");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_NodeExtendField");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_NodePermission");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_NodePermissionSetAllRelation");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_NodePermissionSetAuditProcessStep");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_NodePermissionSetRelation");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_NodeReferenceRelation");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_NodeTraffic");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_NodeUniqueVisitorTraffic");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_NodeUserGroupPurview");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_PhotoAuditProcessNotApproveOpinion");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_PhotoAuditRecord");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_PhotoHistory");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_PhotoNotApproveOpinion");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_PhotoTagRelation");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_PublicInformationAuditProcessNotApproveOpinion");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_PublicInformationAuditRecord");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_PublicInformationHistory");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_PublicInformationNotApproveOpinion");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_RelatedContentRelation");

            // Sign-in log, site configuration and per-user browse, favorites, likes and
            // node-subscription tables are dropped in this stretch, all ahead of PE_Common_User.
            migrationBuilder.DropTable(
                name: "PE_ContentManage_SigninLog");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_SiteContentManageConfig");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_SpecialExtendField");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_SpecialSectionContent");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_SpecialTagRelation");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_StatisticalRecord");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_UserBrowseRecord");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_UserFavoritesRecord");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_UserLikesRecord");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_UserNodeSubscribe");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_VideoAuditProcessNotApproveOpinion");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_VideoAuditRecord");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_VideoHistory");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_VideoNotApproveOpinion");

            migrationBuilder.DropTable(
                name: "PE_DataCenter_SharedData");

            // Role, feature-set and permission-set tables come after RolePermission, RoleRelation,
            // SiteFeatureSetRelation and SitePermissionSetRelation above, keeping the
            // relation-first order.
            migrationBuilder.DropTable(
                name: "PE_Common_Role");

            migrationBuilder.DropTable(
                name: "PE_Common_SiteFeatureSet");

            migrationBuilder.DropTable(
                name: "PE_Common_SitePermissionSet");

            // Article is dropped only after its audit, comment, history, import, score and
            // tag-relation tables, and ArticleTag follows both Article and ArticleTagRelation.
            migrationBuilder.DropTable(
                name: "PE_ContentManage_Article");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_ArticleTag");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_Content");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_ContentExtendField");

            // AuditProcessStep goes after NodePermissionSetAuditProcessStep, and AuditProcess
            // itself is held back until after Node and Administrator.
            migrationBuilder.DropTable(
                name: "PE_ContentManage_AuditProcessStep");

            migrationBuilder.DropTable(
                name: "PE_Common_AdministratorGroup");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_NodePermissionSet");

            migrationBuilder.DropTable(
                name: "PE_Common_UserGroup");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_Photo");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_PhotoTag");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_PublicInformation");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_SpecialMold");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_SpecialSection");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_SpecialTag");

            // PE_Common_User falls after UserSiteRelation, UserUserGroup, UserGroup and the user
            // record tables, and before PE_Common_UserType.
            migrationBuilder.DropTable(
                name: "PE_Common_User");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_Video");

            migrationBuilder.DropTable(
                name: "PE_DataCenter_Category");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_CustomerCategory");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_GroupCategory");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_ThemeCategory");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_Special");

            migrationBuilder.DropTable(
                name: "PE_Common_UserType");

            // Node comes after the other PE_ContentManage_Node tables except NodeMold and
            // NodeUpdateCycle, which follow it along with ContentMold and end the
            // content-management tables.
            migrationBuilder.DropTable(
                name: "PE_ContentManage_Node");

            migrationBuilder.DropTable(
                name: "PE_Common_Administrator");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_AuditProcess");

            migrationBuilder.DropTable(
                name: "PE_Common_GlobalDepartment");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_ContentMold");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_NodeMold");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_NodeUpdateCycle");

            migrationBuilder.DropTable(
                name: "PE_Common_GlobalDepartmentMold");

            // Every Site-prefixed relation, extend-field, feature and permission table, and both
            // site sets, are gone before PE_Common_Site.
            migrationBuilder.DropTable(
                name: "PE_Common_Site");

            migrationBuilder.DropTable(
                name: "PE_Common_GlobalDepartmentCategory");

            // SiteMold is the final drop, after PE_Common_Site. Once it succeeds, none of the
            // tables named in this method remain.
            migrationBuilder.DropTable(
                name: "PE_Common_SiteMold");
        }
    }
}
