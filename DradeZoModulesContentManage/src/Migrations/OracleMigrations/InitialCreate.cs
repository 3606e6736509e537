/*
 * Rolls back the content-management schema by dropping each of its tables in a fixed sequence.
 * Entity Framework Core calls Down when the database is moved back to a migration before this one.
 * Each DropTable call adds one drop operation to the builder, and the operations run in the order
 * they were added. The sequence starts with link, history, audit, opinion and log tables, moves on
 * to the main content and tag tables, and ends with category lookups and then the node, mold,
 * audit-process and update-cycle tables that many earlier table names build on.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace DradeZo.Modules.ContentManage.Migrations.OracleMigrations
{
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The first group holds tables whose names pair two entities or record events about
            // one, such as relations, permissions, histories and audit records. Dropping them
            // before the tables they are named after means that, where a foreign key links the
            // two, no table is still referenced when its own drop runs.
            migrationBuilder.DropTable("PE_ContentManage_AllowCrossMoldPushTargetContentMold");

            migrationBuilder.DropTable("PE_ContentManage_ArchiveAuditProcessNotApproveOpinion");

            migrationBuilder.DropTable("PE_ContentManage_ArchiveAuditRecord");

            migrationBuilder.DropTable("PE_ContentManage_ArchiveHistory");

            migrationBuilder.DropTable("PE_ContentManage_ArchiveNotApproveOpinion");

            migrationBuilder.DropTable("PE_ContentManage_ArticleAuditProcessNotApproveOpinion");

            migrationBuilder.DropTable("PE_ContentManage_ArticleAuditRecord");

            migrationBuilder.DropTable("PE_ContentManage_ArticleComment");

            migrationBuilder.DropTable("PE_ContentManage_ArticleHistory");

            migrationBuilder.DropTable("PE_ContentManage_ArticleImportHistory");

            migrationBuilder.DropTable("PE_ContentManage_ArticleNotApproveOpinion");

            migrationBuilder.DropTable("PE_ContentManage_ArticleScore");

            migrationBuilder.DropTable("PE_ContentManage_ArticleTagRelation");

            migrationBuilder.DropTable("PE_ContentManage_ContentAuditProcessNotApproveOpinion");

            migrationBuilder.DropTable("PE_ContentManage_ContentAuditRecord");

            migrationBuilder.DropTable("PE_ContentManage_ContentHistory");

            migrationBuilder.DropTable("PE_ContentManage_ContentManageStatistic");

            migrationBuilder.DropTable("PE_ContentManage_ContentNotApproveOpinion");

            migrationBuilder.DropTable("PE_ContentManage_FieldPermission");

            // Node link, permission, traffic and purview tables are dropped here, well ahead of
            // PE_ContentManage_Node itself near the end. Moving that drop above these lines would
            // break the sequence whenever these tables hold a key to it.
            migrationBuilder.DropTable("PE_ContentManage_NodeAllowDesignatedSiteRelation");

            migrationBuilder.DropTable("PE_ContentManage_NodeCollectRelation");

            migrationBuilder.DropTable("PE_ContentManage_NodeExtendField");

            migrationBuilder.DropTable("PE_ContentManage_NodePermission");

            migrationBuilder.DropTable("PE_ContentManage_NodePermissionSetAllRelation");

            migrationBuilder.DropTable("PE_ContentManage_NodePermissionSetAuditProcessStep");

            migrationBuilder.DropTable("PE_ContentManage_NodePermissionSetRelation");

            migrationBuilder.DropTable("PE_ContentManage_NodeReferenceRelation");

            migrationBuilder.DropTable("PE_ContentManage_NodeTraffic");

            migrationBuilder.DropTable("PE_ContentManage_NodeUniqueVisitorTraffic");

            migrationBuilder.DropTable("PE_ContentManage_NodeUserGroupPurview");

            migrationBuilder.DropTable("PE_ContentManage_PhotoAuditProcessNotApproveOpinion");

            migrationBuilder.DropTable("PE_ContentManage_PhotoAuditRecord");

            migrationBuilder.DropTable("PE_ContentManage_PhotoHistory");

            migrationBuilder.DropTable("PE_ContentManage_PhotoNotApproveOpinion");

            migrationBuilder.DropTable("PE_ContentManage_PhotoTagRelation");

            migrationBuilder.DropTable("PE_ContentManage_PublicInformationAuditProcessNotApproveOpinion");

            migrationBuilder.DropTable("PE_ContentManage_PublicInformationAuditRecord");

            migrationBuilder.DropTable("PE_ContentManage_PublicInformationHistory");

            migrationBuilder.DropTable("PE_ContentManage_PublicInformationNotApproveOpinion");

            migrationBuilder.DropTable("PE_ContentManage_RelatedContentRelation");

            // Sign-in logs, site configuration, special-topic extensions and per-user browse,
            // favourite, like and subscription records close the first group. No main content
            // table has been dropped at this point.
            migrationBuilder.DropTable("PE_ContentManage_SigninLog");

            migrationBuilder.DropTable("PE_ContentManage_SiteContentManageConfig");

            migrationBuilder.DropTable("PE_ContentManage_SpecialExtendField");

            migrationBuilder.DropTable("PE_ContentManage_SpecialSectionContent");

            migrationBuilder.DropTable("PE_ContentManage_SpecialTagRelation");

            migrationBuilder.DropTable("PE_ContentManage_StatisticalRecord");

            migrationBuilder.DropTable("PE_ContentManage_UserBrowseRecord");

            migrationBuilder.DropTable("PE_ContentManage_UserFavoritesRecord");

            migrationBuilder.DropTable("PE_ContentManage_UserLikesRecord");

            migrationBuilder.DropTable("PE_ContentManage_UserNodeSubscribe");

            migrationBuilder.DropTable("PE_ContentManage_VideoAuditProcessNotApproveOpinion");

            migrationBuilder.DropTable("PE_ContentManage_VideoAuditRecord");

            migrationBuilder.DropTable("PE_ContentManage_VideoHistory");

            migrationBuilder.DropTable("PE_ContentManage_VideoNotApproveOpinion");

            // The second group holds the main content tables with their tag and extend-field
            // tables. They are dropped only after every history, audit, opinion and tag-relation
            // table named after them is gone.
            migrationBuilder.DropTable("PE_ContentManage_Archive");

            migrationBuilder.DropTable("PE_ContentManage_Article");

            migrationBuilder.DropTable("PE_ContentManage_ArticleTag");

            migrationBuilder.DropTable("PE_ContentManage_Content");

            migrationBuilder.DropTable("PE_ContentManage_ContentExtendField");

            // Audit steps and permission sets are dropped after the node permission tables built
            // on them and before PE_ContentManage_AuditProcess, which keeps the
            // child-before-parent sequence.
            migrationBuilder.DropTable("PE_ContentManage_AuditProcessStep");

            migrationBuilder.DropTable("PE_ContentManage_NodePermissionSet");

            migrationBuilder.DropTable("PE_ContentManage_Photo");

            migrationBuilder.DropTable("PE_ContentManage_PhotoTag");

            migrationBuilder.DropTable("PE_ContentManage_PublicInformation");

            migrationBuilder.DropTable("PE_ContentManage_SpecialMold");

            migrationBuilder.DropTable("PE_ContentManage_SpecialSection");

            migrationBuilder.DropTable("PE_ContentManage_SpecialTag");

            migrationBuilder.DropTable("PE_ContentManage_Video");

            // The third group holds the lookup tables for archive, public-information and customer
            // classification. Content tables dropped above may point at them, so they come after
            // those tables.
            migrationBuilder.DropTable("PE_ContentManage_ArchiveCategory");

            migrationBuilder.DropTable("PE_ContentManage_ConfidentialityLevel");

            migrationBuilder.DropTable("PE_ContentManage_ConfidentialityPeriod");

            migrationBuilder.DropTable("PE_ContentManage_EmergencyLevel");

            migrationBuilder.DropTable("PE_ContentManage_FileCategory");

            migrationBuilder.DropTable("PE_ContentManage_UndertakeOffice");

            migrationBuilder.DropTable("PE_ContentManage_CustomerCategory");

            migrationBuilder.DropTable("PE_ContentManage_GroupCategory");

            migrationBuilder.DropTable("PE_ContentManage_ThemeCategory");

            // Special is dropped only after its sections, molds, tags and extend fields are gone.
            // Node follows once every node-named table above has been dropped.
            migrationBuilder.DropTable("PE_ContentManage_Special");

            migrationBuilder.DropTable("PE_ContentManage_Node");

            migrationBuilder.DropTable("PE_ContentManage_AuditProcess");

            migrationBuilder.DropTable("PE_ContentManage_ContentMold");

            migrationBuilder.DropTable("PE_ContentManage_NodeMold");

            // The update-cycle lookup is dropped last, and nothing listed in this method remains
            // after it. A table added to the schema needs its own drop here, placed after the
            // tables that depend on it.
            migrationBuilder.DropTable("PE_ContentManage_NodeUpdateCycle");
        }
    }
}
