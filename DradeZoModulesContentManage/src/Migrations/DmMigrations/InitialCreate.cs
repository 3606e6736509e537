/*
 * Reverses the InitialCreate schema by dropping 100 tables in one fixed sequence, and with them
 * all the rows they hold. The list runs from link, record, history and opinion tables first down
 * to base and type tables last. Each table whose name combines other table names is dropped before
 * those tables. For example, PE_Common_UserUserGroup goes before PE_Common_UserGroup and
 * PE_Common_User.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace DradeZo.Modules.ContentManage.Migrations.DmMigrations
{
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Entity Framework Core runs Down when the database is rolled back to before this
        /// migration, and the dropped data cannot be recovered. Keep the drops in this order when
        /// editing, since moving a table ahead of one that might reference it can make the rollback
        /// stop partway.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // First group: tables whose names join two entities or end in Relation, Record,
            // History, Opinion, Permission or ExtendField. Dropping these first removes any
            // foreign keys they hold before the tables those keys point at are dropped. Relational
            // databases such as SQL Server refuse to drop a table that another table's foreign key
            // still references.
            migrationBuilder.DropTable(name: "PE_Common_AdministratorAdministratorGroup");
            migrationBuilder.DropTable(name: "PE_Common_ExternalSite");
            migrationBuilder.DropTable(name: "PE_Common_GlobalDepartmentExtendField");
            migrationBuilder.DropTable(name: "PE_Common_GlobalDepartmentRelation");
            migrationBuilder.DropTable(name: "PE_Common_RolePermission");
            migrationBuilder.DropTable(name: "PE_Common_RoleRelation");
            migrationBuilder.DropTable(name: "PE_Common_SiteAllowDesignatedSiteRelation");
            migrationBuilder.DropTable(name: "PE_Common_SiteExtendField");
            migrationBuilder.DropTable(name: "PE_Common_SiteFeature");
            migrationBuilder.DropTable(name: "PE_Common_SiteFeatureSetRelation");
            migrationBuilder.DropTable(name: "PE_Common_SitePermission");
            migrationBuilder.DropTable(name: "PE_Common_SitePermissionSetRelation");
            migrationBuilder.DropTable(name: "PE_Common_UserSiteRelation");
            migrationBuilder.DropTable(name: "PE_Common_UserUserGroup");
            // The per-item audit records, not-approve opinions and histories for Article, Content,
            // Photo, PublicInformation and Video go here, ahead of the item tables themselves,
            // which are dropped between 77 and 92.
            migrationBuilder.DropTable(name: "PE_ContentManage_ArticleAuditProcessNotApproveOpinion");
            migrationBuilder.DropTable(name: "PE_ContentManage_ArticleAuditRecord");
            migrationBuilder.DropTable(name: "PE_ContentManage_ArticleComment");
            migrationBuilder.DropTable(name: "PE_ContentManage_ArticleHistory");
            migrationBuilder.DropTable(name: "PE_ContentManage_ArticleImportHistory");
            migrationBuilder.DropTable(name: "PE_ContentManage_ArticleNotApproveOpinion");
            migrationBuilder.DropTable(name: "PE_ContentManage_ArticleScore");
            migrationBuilder.DropTable(name: "PE_ContentManage_ArticleTagRelation");
            migrationBuilder.DropTable(name: "PE_ContentManage_ContentAuditProcessNotApproveOpinion");
            migrationBuilder.DropTable(name: "PE_ContentManage_ContentAuditRecord");
            migrationBuilder.DropTable(name: "PE_ContentManage_ContentHistory");
            migrationBuilder.DropTable(name: "PE_ContentManage_ContentManageStatistic");
            migrationBuilder.DropTable(name: "PE_ContentManage_ContentNotApproveOpinion");
            migrationBuilder.DropTable(name: "PE_ContentManage_FieldPermission");
            migrationBuilder.DropTable(name: "PE_ContentManage_NodeAllowDesignatedSiteRelation");
            migrationBuilder.DropTable(name: "PE_ContentManage_NodeCollectRelation");
            migrationBuilder.DropTable(name: "PE_ContentManage_NodeExtendField");
            migrationBuilder.DropTable(name: "PE_ContentManage_NodePermission");
            migrationBuilder.DropTable(name: "PE_ContentManage_NodePermissionSetAllRelation");
            // This step table goes before both of the tables its name joins:
            // PE_ContentManage_AuditProcessStep at 81 and PE_ContentManage_NodePermissionSet at
            // 83.
            migrationBuilder.DropTable(name: "PE_ContentManage_NodePermissionSetAuditProcessStep");
            migrationBuilder.DropTable(name: "PE_ContentManage_NodePermissionSetRelation");
            migrationBuilder.DropTable(name: "PE_ContentManage_NodeReferenceRelation");
            migrationBuilder.DropTable(name: "PE_ContentManage_NodeTraffic");
            migrationBuilder.DropTable(name: "PE_ContentManage_NodeUniqueVisitorTraffic");
            migrationBuilder.DropTable(name: "PE_ContentManage_NodeUserGroupPurview");
            migrationBuilder.DropTable(name: "PE_ContentManage_PhotoAuditProcessNotApproveOpinion");
            migrationBuilder.DropTable(name: "PE_ContentManage_PhotoAuditRecord");
            migrationBuilder.DropTable(name: "PE_ContentManage_PhotoHistory");
            migrationBuilder.DropTable(name: "PE_ContentManage_PhotoNotApproveOpinion");
            migrationBuilder.DropTable(name: "PE_ContentManage_PhotoTagRelation");
            migrationBuilder.DropTable(name: "PE_ContentManage_PublicInformationAuditProcessNotApproveOpinion");
            migrationBuilder.DropTable(name: "PE_ContentManage_PublicInformationAuditRecord");
            migrationBuilder.DropTable(name: "PE_ContentManage_PublicInformationHistory");
            migrationBuilder.DropTable(name: "PE_ContentManage_PublicInformationNotApproveOpinion");
            migrationBuilder.DropTable(name: "PE_ContentManage_RelatedContentRelation");
            migrationBuilder.DropTable(name: "PE_ContentManage_SigninLog");
            migrationBuilder.DropTable(name: "PE_ContentManage_SiteContentManageConfig");
            migrationBuilder.DropTable(name: "PE_ContentManage_SpecialExtendField");
            migrationBuilder.DropTable(name: "PE_ContentManage_SpecialSectionContent");
            migrationBuilder.DropTable(name: "PE_ContentManage_SpecialTagRelation");
            migrationBuilder.DropTable(name: "PE_ContentManage_StatisticalRecord");
            migrationBuilder.DropTable(name: "PE_ContentManage_UserBrowseRecord");
            migrationBuilder.DropTable(name: "PE_ContentManage_UserFavoritesRecord");
            migrationBuilder.DropTable(name: "PE_ContentManage_UserLikesRecord");
            migrationBuilder.DropTable(name: "PE_ContentManage_UserNodeSubscribe");
            migrationBuilder.DropTable(name: "PE_ContentManage_VideoAuditProcessNotApproveOpinion");
            migrationBuilder.DropTable(name: "PE_ContentManage_VideoAuditRecord");
            migrationBuilder.DropTable(name: "PE_ContentManage_VideoHistory");
            migrationBuilder.DropTable(name: "PE_ContentManage_VideoNotApproveOpinion");
            // Dropped ahead of PE_DataCenter_Category, which waits until 93.
            migrationBuilder.DropTable(name: "PE_DataCenter_SharedData");
            // Second group: tables named inside earlier drops. PE_Common_Role comes only after
            // PE_Common_RolePermission and PE_Common_RoleRelation at 14 and 15 are gone.
            migrationBuilder.DropTable(name: "PE_Common_Role");
            migrationBuilder.DropTable(name: "PE_Common_SiteFeatureSet");
            migrationBuilder.DropTable(name: "PE_Common_SitePermissionSet");
            migrationBuilder.DropTable(name: "PE_ContentManage_Article");
            migrationBuilder.DropTable(name: "PE_ContentManage_ArticleTag");
            migrationBuilder.DropTable(name: "PE_ContentManage_Content");
            migrationBuilder.DropTable(name: "PE_ContentManage_ContentExtendField");
            // Kept ahead of PE_ContentManage_AuditProcess at 101, following the same
            // step-before-process order.
            migrationBuilder.DropTable(name: "PE_ContentManage_AuditProcessStep");
            migrationBuilder.DropTable(name: "PE_Common_AdministratorGroup");
            migrationBuilder.DropTable(name: "PE_ContentManage_NodePermissionSet");
            migrationBuilder.DropTable(name: "PE_Common_UserGroup");
            migrationBuilder.DropTable(name: "PE_ContentManage_Photo");
            migrationBuilder.DropTable(name: "PE_ContentManage_PhotoTag");
            migrationBuilder.DropTable(name: "PE_ContentManage_PublicInformation");
            migrationBuilder.DropTable(name: "PE_ContentManage_SpecialMold");
            migrationBuilder.DropTable(name: "PE_ContentManage_SpecialSection");
            migrationBuilder.DropTable(name: "PE_ContentManage_SpecialTag");
            // Dropped after PE_Common_UserUserGroup, PE_Common_UserSiteRelation and the user
            // browse, favorites, likes and subscribe tables. PE_Common_UserType is held back until
            // 98, after the user table is gone.
            migrationBuilder.DropTable(name: "PE_Common_User");
            migrationBuilder.DropTable(name: "PE_ContentManage_Video");
            migrationBuilder.DropTable(name: "PE_DataCenter_Category");
            migrationBuilder.DropTable(name: "PE_ContentManage_CustomerCategory");
            migrationBuilder.DropTable(name: "PE_ContentManage_GroupCategory");
            migrationBuilder.DropTable(name: "PE_ContentManage_ThemeCategory");
            migrationBuilder.DropTable(name: "PE_ContentManage_Special");
            migrationBuilder.DropTable(name: "PE_Common_UserType");
            // Dropped after every PE_ContentManage_Node table listed above.
            // PE_ContentManage_NodeMold and PE_ContentManage_NodeUpdateCycle stay until 104 and
            // 105.
            migrationBuilder.DropTable(name: "PE_ContentManage_Node");
            migrationBuilder.DropTable(name: "PE_Common_Administrator");
            migrationBuilder.DropTable(name: "PE_ContentManage_AuditProcess");
            // Dropped after PE_Common_GlobalDepartmentRelation and
            // PE_Common_GlobalDepartmentExtendField. Its mold and category tables follow at 106
            // and 108.
            migrationBuilder.DropTable(name: "PE_Common_GlobalDepartment");
            migrationBuilder.DropTable(name: "PE_ContentManage_ContentMold");
            migrationBuilder.DropTable(name: "PE_ContentManage_NodeMold");
            migrationBuilder.DropTable(name: "PE_ContentManage_NodeUpdateCycle");
            migrationBuilder.DropTable(name: "PE_Common_GlobalDepartmentMold");
            // Dropped after all PE_Common_Site relation, feature, permission and extend tables and
            // PE_Common_UserSiteRelation, so that nothing named after sites remains but
            // PE_Common_SiteMold.
            migrationBuilder.DropTable(name: "PE_Common_Site");
            migrationBuilder.DropTable(name: "PE_Common_GlobalDepartmentCategory");
            // The last drop, which leaves none of the 100 tables. Placing it earlier would put it
            // ahead of PE_Common_Site, which breaks the pattern of dropping a table before the
            // tables its name refers to.
            migrationBuilder.DropTable(name: "PE_Common_SiteMold");
        }
    }
}
