/*
 * Reverts the Kingbase database schema from the V12000 layout to the V11000 layout as the Down
 * half of the UpV11000_V12000 migration. Entity Framework Core calls it when this migration is
 * rolled back. The steps go from the most dependent objects to the least: first the foreign key,
 * then the three tables, then the indexes, then the columns those indexes cover. Last, column
 * types and comments are restored.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace DradeZo.Modules.ContentManage.Migrations.KingbaseMigrations
{
    public partial class UpV11000_V12000 : Migration
    {
        /// <summary>
        /// Runs when this migration is rolled back. The rollback target is either an earlier
        /// migration name or the empty initial state. The operations are queued on migrationBuilder
        /// and execute in the order written here, so moving a step can leave a later drop blocked
        /// by an object that still depends on it.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Drops the foreign key from ArticleComment to the administrator table first. The
            // index and the AdministratorId column it uses are dropped further down, and a column
            // still bound by a foreign key constraint generally cannot be removed.
            migrationBuilder.DropForeignKey(
                name: "FK_PE_ContentManage_ArticleComment_PE_Common_Administrator_Adm~",
                table: "PE_ContentManage_ArticleComment");

            // Drops the FieldUserPermission table whole, so every row stored in it is lost on
            // rollback and a later re-upgrade recreates it empty.
            migrationBuilder.DropTable(
                name: "PE_ContentManage_FieldUserPermission");

            // Drops the pending-audit tracking table for nodes. As with the table above, its rows
            // are not copied anywhere before the drop.
            migrationBuilder.DropTable(
                name: "PE_ContentManage_NodeExistsPendingAudit");

            // Drops the companion table for pending comment audits. The foreign key removed above
            // belongs to ArticleComment, not to these three tables, so their drop order among
            // themselves does not depend on that constraint.
            migrationBuilder.DropTable(
                name: "PE_ContentManage_NodeExistsPendingAuditComment");

            // The next blocks remove, for each content table (Video, PublicInformation, Photo,
            // Content, Article, Archive), the three indexes on LastStatus, MasterNodeID and
            // RootNodeID. These indexes must go before the DropColumn calls below remove the
            // columns they cover.
            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Video_LastStatus",
                table: "PE_ContentManage_Video");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Video_MasterNodeID",
                table: "PE_ContentManage_Video");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Video_RootNodeID",
                table: "PE_ContentManage_Video");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_PublicInformation_LastStatus",
                table: "PE_ContentManage_PublicInformation");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_PublicInformation_MasterNodeID",
                table: "PE_ContentManage_PublicInformation");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_PublicInformation_RootNodeID",
                table: "PE_ContentManage_PublicInformation");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Photo_LastStatus",
                table: "PE_ContentManage_Photo");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Photo_MasterNodeID",
                table: "PE_ContentManage_Photo");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Photo_RootNodeID",
                table: "PE_ContentManage_Photo");

            // Node has only one index removed here, on LastNodeStatus. Its other added column,
            // EnableModifyAfterAudit, has no index to drop.
            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Node_LastNodeStatus",
                table: "PE_ContentManage_Node");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Content_LastStatus",
                table: "PE_ContentManage_Content");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Content_MasterNodeID",
                table: "PE_ContentManage_Content");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Content_RootNodeID",
                table: "PE_ContentManage_Content");

            // This index backs the administrator foreign key dropped at the top, so it can only be
            // dropped after that constraint is gone.
            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_ArticleComment_AdministratorId",
                table: "PE_ContentManage_ArticleComment");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Article_LastStatus",
                table: "PE_ContentManage_Article");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Article_MasterNodeID",
                table: "PE_ContentManage_Article");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Article_RootNodeID",
                table: "PE_ContentManage_Article");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Archive_LastStatus",
                table: "PE_ContentManage_Archive");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Archive_MasterNodeID",
                table: "PE_ContentManage_Archive");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Archive_RootNodeID",
                table: "PE_ContentManage_Archive");

            // Column removal starts here, after every covering index is gone. Dropping a column
            // deletes its data, so status and node-link values on each content table are not kept
            // through a rollback.
            migrationBuilder.DropColumn(
                name: "LastStatus",
                table: "PE_ContentManage_Video");

            migrationBuilder.DropColumn(
                name: "MasterNodeID",
                table: "PE_ContentManage_Video");

            migrationBuilder.DropColumn(
                name: "RootNodeID",
                table: "PE_ContentManage_Video");

            // UserContributeEditorType lives on the site configuration table rather than on a
            // content table. It had no index, so it needed no earlier step.
            migrationBuilder.DropColumn(
                name: "UserContributeEditorType",
                table: "PE_ContentManage_SiteContentManageConfig");

            migrationBuilder.DropColumn(
                name: "LastStatus",
                table: "PE_ContentManage_PublicInformation");

            migrationBuilder.DropColumn(
                name: "MasterNodeID",
                table: "PE_ContentManage_PublicInformation");

            migrationBuilder.DropColumn(
                name: "RootNodeID",
                table: "PE_ContentManage_PublicInformation");

            migrationBuilder.DropColumn(
                name: "LastStatus",
                table: "PE_ContentManage_Photo");

            migrationBuilder.DropColumn(
                name: "MasterNodeID",
                table: "PE_ContentManage_Photo");

            migrationBuilder.DropColumn(
                name: "RootNodeID",
                table: "PE_ContentManage_Photo");

            // Both Node columns are dropped together. LastNodeStatus can be removed now that
            // IX_PE_ContentManage_Node_LastNodeStatus was dropped above.
            migrationBuilder.DropColumn(
                name: "EnableModifyAfterAudit",
                table: "PE_ContentManage_Node");

            migrationBuilder.DropColumn(
                name: "LastNodeStatus",
                table: "PE_ContentManage_Node");

            migrationBuilder.DropColumn(
                name: "LastStatus",
                table: "PE_ContentManage_Content");

            migrationBuilder.DropColumn(
                name: "MasterNodeID",
                table: "PE_ContentManage_Content");

            migrationBuilder.DropColumn(
                name: "RootNodeID",
                table: "PE_ContentManage_Content");

            // Removes the four audit-related ArticleComment columns. AdministratorId is safe to
            // drop only because both its foreign key and its index were removed earlier in this
            // method.
            migrationBuilder.DropColumn(
                name: "AdministratorId",
                table: "PE_ContentManage_ArticleComment");

            migrationBuilder.DropColumn(
                name: "AdministratorNickName",
                table: "PE_ContentManage_ArticleComment");

            migrationBuilder.DropColumn(
                name: "AuditIP",
                table: "PE_ContentManage_ArticleComment");

            migrationBuilder.DropColumn(
                name: "AuditTime",
                table: "PE_ContentManage_ArticleComment");

            // Article loses two more columns than the other content tables, AnyPendingAuditComment
            // and LatestCommentTime, alongside the shared LastStatus, MasterNodeID and RootNodeID
            // trio.
            migrationBuilder.DropColumn(
                name: "AnyPendingAuditComment",
                table: "PE_ContentManage_Article");

            migrationBuilder.DropColumn(
                name: "LastStatus",
                table: "PE_ContentManage_Article");

            migrationBuilder.DropColumn(
                name: "LatestCommentTime",
                table: "PE_ContentManage_Article");

            migrationBuilder.DropColumn(
                name: "MasterNodeID",
                table: "PE_ContentManage_Article");

            migrationBuilder.DropColumn(
                name: "RootNodeID",
                table: "PE_ContentManage_Article");

            migrationBuilder.DropColumn(
                name: "LastStatus",
                table: "PE_ContentManage_Archive");

            migrationBuilder.DropColumn(
                name: "MasterNodeID",
                table: "PE_ContentManage_Archive");

            migrationBuilder.DropColumn(
                name: "RootNodeID",
                table: "PE_ContentManage_Archive");

            // Changes Remuneration back from decimal(18,2) to NUMERIC with no precision or scale,
            // which leaves those to the database's default for NUMERIC. Existing values with two
            // decimal places, such as 1234.56, fit either type. The column stays non-null, and the
            // comment text is passed unchanged as both old and new.
            migrationBuilder.AlterColumn<decimal>(
                name: "Remuneration",
                table: "PE_ContentManage_Video",
                type: "NUMERIC",
                nullable: false,
                comment: "稿费金额",
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)",
                oldComment: "稿费金额");

            migrationBuilder.AlterColumn<decimal>(
                name: "Remuneration",
                table: "PE_ContentManage_PublicInformation",
                type: "NUMERIC",
                nullable: false,
                comment: "稿费金额",
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)",
                oldComment: "稿费金额");

            migrationBuilder.AlterColumn<decimal>(
                name: "Remuneration",
                table: "PE_ContentManage_Photo",
                type: "NUMERIC",
                nullable: false,
                comment: "稿费金额",
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)",
                oldComment: "稿费金额");

            // Restores NodePermissionSetId to a non-null integer and sets a column comment on it.
            // No oldComment is passed, so the comment is applied where the migrated state recorded
            // none.
            migrationBuilder.AlterColumn<int>(
                name: "NodePermissionSetId",
                table: "PE_ContentManage_NodePermissionSetAllRelation",
                type: "integer",
                maxLength: 100,
                nullable: false,
                comment: "节点角色Id",
                oldClrType: typeof(int));

            // Only the column comment differs between old and new here. The type stays integer and
            // the column stays nullable, so no data conversion is involved.
            migrationBuilder.AlterColumn<int>(
                name: "AdministratorId",
                table: "PE_ContentManage_NodePermissionSetAllRelation",
                type: "integer",
                nullable: true,
                comment: "管理员",
                oldClrType: typeof(int),
                oldNullable: true,
                oldComment: "管理员Id");

            // As with AdministratorId above, only the comment text is reverted and the nullable
            // integer definition is left as it was.
            migrationBuilder.AlterColumn<int>(
                name: "AdministratorGroupId",
                table: "PE_ContentManage_NodePermissionSetAllRelation",
                type: "integer",
                nullable: true,
                comment: "管理员组",
                oldClrType: typeof(int),
                oldNullable: true,
                oldComment: "管理员组Id");

            // Same Remuneration type revert as above, applied to the Content table.
            migrationBuilder.AlterColumn<decimal>(
                name: "Remuneration",
                table: "PE_ContentManage_Content",
                type: "NUMERIC",
                nullable: false,
                comment: "稿费金额",
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)",
                oldComment: "稿费金额");

            migrationBuilder.AlterColumn<decimal>(
                name: "Remuneration",
                table: "PE_ContentManage_Article",
                type: "NUMERIC",
                nullable: false,
                comment: "稿费金额",
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)",
                oldComment: "稿费金额");

            // Archive is the last of the six content tables to have Remuneration returned to
            // NUMERIC, which completes the rollback of this migration's column changes.
            migrationBuilder.AlterColumn<decimal>(
                name: "Remuneration",
                table: "PE_ContentManage_Archive",
                type: "NUMERIC",
                nullable: false,
                comment: "稿费金额",
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)",
                oldComment: "稿费金额");
        }
    }
}
