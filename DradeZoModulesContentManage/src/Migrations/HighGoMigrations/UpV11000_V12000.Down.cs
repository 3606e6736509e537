/*
 * Reverts the schema changes of this migration for the HighGo database target. Entity Framework
 * Core calls Down when rolling the database back past this migration. The method works in a fixed
 * order: it drops a foreign key, then three whole tables, then indexes, then the columns those
 * indexes covered. It ends by restoring the earlier column types and comments. Every dropped table
 * and column loses its data, so a rollback cannot be undone just by running Up again.
 */
using DradeZo.Modules.ContentManage.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable 1591

namespace DradeZo.Modules.ContentManage.Migrations.HighGoMigrations
{
    public partial class UpV11000_V12000 : Migration
    {
        /// <summary>
        /// Each call adds one operation to the builder, and the operations run in the order
        /// written. Keeping this order matters because a column still used by a constraint or index
        /// may refuse to drop on many databases.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign key comes off first so that the AdministratorId index and column on
            // ArticleComment can be dropped later. The name must match the stored constraint name
            // exactly, including the cut-short ending with the tilde, or the drop fails.
            migrationBuilder.DropForeignKey(
                name: "FK_PE_ContentManage_ArticleComment_PE_Common_Administrator_Adm~",
                table: "PE_ContentManage_ArticleComment");

            // These three tables exist only at the newer schema level, so dropping them removes
            // all their rows. No other operation in this method refers to them.
            migrationBuilder.DropTable(
                name: "PE_ContentManage_FieldUserPermission");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_NodeExistsPendingAudit");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_NodeExistsPendingAuditComment");

            // The LastStatus, MasterNodeID and RootNodeID indexes are dropped per content table
            // before their columns are dropped further down. The same three-index pattern repeats
            // for Video, PublicInformation, Photo, Content, Article and Archive.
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

            // Node has only the LastNodeStatus index here; its EnableModifyAfterAudit column has
            // no index, so it is only dropped as a column.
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

            // This index backs the foreign key removed at the top. It has to go before the
            // AdministratorId column on ArticleComment is dropped below.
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

            // Column drops mirror the indexes above: LastStatus, MasterNodeID and RootNodeID on
            // each content table. Any values stored in them are discarded.
            migrationBuilder.DropColumn(
                name: "LastStatus",
                table: "PE_ContentManage_Video");

            migrationBuilder.DropColumn(
                name: "MasterNodeID",
                table: "PE_ContentManage_Video");

            migrationBuilder.DropColumn(
                name: "RootNodeID",
                table: "PE_ContentManage_Video");

            // UserContributeEditorType is a lone setting column on the site config table. It has
            // no index or key, so it needs no earlier step.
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

            // Both Node columns added by the newer schema are removed, the indexed LastNodeStatus
            // and the unindexed EnableModifyAfterAudit.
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

            // The four audit and administrator columns on ArticleComment go together.
            // AdministratorId is safe to drop only because its foreign key and index were removed
            // earlier in this method.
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

            // Besides the shared three columns, Article also loses AnyPendingAuditComment and
            // LatestCommentTime.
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

            // Remuneration goes from decimal(18,2) back to plain numeric with no precision or
            // scale. The unbounded type can hold every value the bounded one held, so 1234.56
            // stays 1234.56. The comment is left unchanged and the column stays non-nullable.
            migrationBuilder.AlterColumn<decimal>(
                name: "Remuneration",
                table: "PE_ContentManage_Video",
                type: "numeric",
                nullable: false,
                comment: "稿费金额",
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)",
                oldComment: "稿费金额");

            migrationBuilder.AlterColumn<decimal>(
                name: "Remuneration",
                table: "PE_ContentManage_PublicInformation",
                type: "numeric",
                nullable: false,
                comment: "稿费金额",
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)",
                oldComment: "稿费金额");

            migrationBuilder.AlterColumn<decimal>(
                name: "Remuneration",
                table: "PE_ContentManage_Photo",
                type: "numeric",
                nullable: false,
                comment: "稿费金额",
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)",
                oldComment: "稿费金额");

            // This restores the older description of the permission-set id column as non-nullable
            // integer. The old side gives only the CLR type and no old SQL type, nullability or
            // comment.
            migrationBuilder.AlterColumn<int>(
                name: "NodePermissionSetId",
                table: "PE_ContentManage_NodePermissionSetAllRelation",
                type: "integer",
                maxLength: 100,
                nullable: false,
                comment: "节点角色Id",
                oldClrType: typeof(int));

            // Only the column comment changes here, back to the shorter wording without the Id
            // suffix. Type and nullability are the same on both sides, so existing values are
            // untouched.
            migrationBuilder.AlterColumn<int>(
                name: "AdministratorId",
                table: "PE_ContentManage_NodePermissionSetAllRelation",
                type: "integer",
                nullable: true,
                comment: "管理员",
                oldClrType: typeof(int),
                oldNullable: true,
                oldComment: "管理员Id");

            // As with AdministratorId, this is only a comment change on the nullable
            // administrator-group column.
            migrationBuilder.AlterColumn<int>(
                name: "AdministratorGroupId",
                table: "PE_ContentManage_NodePermissionSetAllRelation",
                type: "integer",
                nullable: true,
                comment: "管理员组",
                oldClrType: typeof(int),
                oldNullable: true,
                oldComment: "管理员组Id");

            // This is the same Remuneration change as above, for the Content table.
            migrationBuilder.AlterColumn<decimal>(
                name: "Remuneration",
                table: "PE_ContentManage_Content",
                type: "numeric",
                nullable: false,
                comment: "稿费金额",
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)",
                oldComment: "稿费金额");

            migrationBuilder.AlterColumn<decimal>(
                name: "Remuneration",
                table: "PE_ContentManage_Article",
                type: "numeric",
                nullable: false,
                comment: "稿费金额",
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)",
                oldComment: "稿费金额");

            // Archive is the last of the six tables whose Remuneration column returns to unbounded
            // numeric. After this step the schema matches the level that existed before this
            // migration's Up ran.
            migrationBuilder.AlterColumn<decimal>(
                name: "Remuneration",
                table: "PE_ContentManage_Archive",
                type: "numeric",
                nullable: false,
                comment: "稿费金额",
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)",
                oldComment: "稿费金额");
        }
    }
}
