/*
 * Reverts the content-manage schema on Kingbase by dropping its tables through EF Core's
 * MigrationBuilder, which records each DropTable call as an operation and runs them in the order
 * they were added. The calls start with relation, audit, history, opinion, statistic and
 * user-record tables and end with the base tables next to them, finishing with site and site-mold
 * tables. Tables from the PE_Common, PE_ContentManage and PE_DataCenter name groups are all
 * removed, so rolling back also deletes every row they hold.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace DradeZo.Modules.ContentManage.Migrations.KingbaseMigrations
{
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// EF Core runs Down when the database is migrated back past InitialCreate. No DropTable
        /// call passes a schema, so each name is looked up in the provider's default schema. Each
        /// name must exactly match an existing table, or that drop fails.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Join tables such as this administrator-to-group link come first. If their foreign
            // keys point at PE_Common_Administrator and PE_Common_AdministratorGroup, those two
            // can only be dropped later, and they are, at the steps for
            // PE_Common_AdministratorGroup and PE_Common_Administrator.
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

            // Worked case of the ordering: PE_Common_SiteFeatureSetRelation is dropped here, many
            // steps before PE_Common_SiteFeatureSet and PE_Common_Site. Moving either of those
            // drops above this line would be rejected if this table still held a foreign key to
            // it.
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

            // Article, Content, Photo, PublicInformation and Video each follow the same pattern.
            // Their AuditProcessNotApproveOpinion, AuditRecord, History and NotApproveOpinion
            // tables are dropped in this block, and the matching base table is dropped in the
            // second half of the list.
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

            // The statistic table is dropped in the first half, with the other tables whose names
            // mark them as records or links rather than base entities.
            migrationBuilder.DropTable(
                name: "PE_ContentManage_ContentManageStatistic");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_ContentNotApproveOpinion");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_FieldPermission");

            // The Node* link and extension tables, from here to NodeUserGroupPurview, are all
            // dropped before PE_ContentManage_Node, which waits until almost every content and
            // permission table is gone.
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

            // This step table is dropped before PE_ContentManage_NodePermissionSet,
            // PE_ContentManage_AuditProcessStep and PE_ContentManage_AuditProcess. All three
            // appear later, with the process table after its step table.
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

            // The sign-in log and the per-site content configuration go here, well before
            // PE_Common_Site near the end.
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

            // Browse, favorite, like and node-subscription records are dropped before
            // PE_Common_User and PE_ContentManage_Node, the two tables their names link them to.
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

            // Shared data is removed here, ahead of PE_DataCenter_Category, which is dropped later
            // in the base-table half.
            migrationBuilder.DropTable(
                name: "PE_DataCenter_SharedData");

            // From here on the list drops base tables. Every relation table named after them has
            // already been removed above.
            migrationBuilder.DropTable(
                name: "PE_Common_Role");

            migrationBuilder.DropTable(
                name: "PE_Common_SiteFeatureSet");

            migrationBuilder.DropTable(
                name: "PE_Common_SitePermissionSet");

            // Article and ArticleTag are both dropped after PE_ContentManage_ArticleTagRelation,
            // so no tag link remains when either goes.
            migrationBuilder.DropTable(
                name: "PE_ContentManage_Article");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_ArticleTag");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_Content");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_ContentExtendField");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_AuditProcessStep");

            // The administrator group follows its link table at the top of the list.
            // PE_Common_Administrator itself is dropped later still.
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

            // User comes after UserUserGroup, UserSiteRelation and the user browse, favorite, like
            // and subscribe records. PE_Common_UserType is dropped after it.
            migrationBuilder.DropTable(
                name: "PE_Common_User");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_Video");

            migrationBuilder.DropTable(
                name: "PE_DataCenter_Category");

            // The three content category tables go after Video and the other content base tables,
            // and before Special and Node.
            migrationBuilder.DropTable(
                name: "PE_ContentManage_CustomerCategory");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_GroupCategory");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_ThemeCategory");

            // Special is dropped after its section, section-content, tag, tag-relation,
            // extend-field and mold tables.
            migrationBuilder.DropTable(
                name: "PE_ContentManage_Special");

            migrationBuilder.DropTable(
                name: "PE_Common_UserType");

            // Node goes after every Node* relation table and the content base tables.
            // PE_ContentManage_NodeMold and PE_ContentManage_NodeUpdateCycle follow it.
            migrationBuilder.DropTable(
                name: "PE_ContentManage_Node");

            migrationBuilder.DropTable(
                name: "PE_Common_Administrator");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_AuditProcess");

            // GlobalDepartment follows its Relation and ExtendField tables. Its mold and category
            // tables are dropped after it.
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

            // Site is among the last drops, after SiteExtendField, SiteFeature, SitePermission,
            // UserSiteRelation, SiteContentManageConfig and the allow-designated-site tables.
            migrationBuilder.DropTable(
                name: "PE_Common_Site");

            migrationBuilder.DropTable(
                name: "PE_Common_GlobalDepartmentCategory");

            // SiteMold is the final drop. The operations run one after another, so if any earlier
            // drop throws, this one and any others after the failing step are not reached.
            migrationBuilder.DropTable(
                name: "PE_Common_SiteMold");
        }
    }
}
