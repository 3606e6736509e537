/*
 * Reverts an Oracle schema upgrade for the content-management module by undoing it in dependency
 * order. It first removes the foreign key from article comments to administrators, then drops
 * three tables, then the indexes, then the columns those indexes covered, and finally restores
 * earlier column type strings, lengths, nullability and comments. Entity Framework Core runs Down
 * when the database is rolled back to the migration before this one. Every dropped column and
 * table takes its data with it, so a later re-upgrade starts those columns and tables empty.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using DradeZo.Modules.ContentManage.Data;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace DradeZo.Modules.ContentManage.Migrations.OracleMigrations
{
    /// <inheritdoc />
    [DbContext(typeof(ContentManageOracleDbContext))]
    [Migration("20220519100156_UpV11000_V12000")]
    public partial class UpV11000_V12000 : Migration
    {
        /// <summary>
        /// Runs as one sequence of MigrationBuilder operations that EF Core turns into Oracle DDL.
        /// The order matters: constraints go before the indexes and columns they depend on, and
        /// indexes go before their columns.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropped first because this constraint uses the AdministratorId column of article
            // comments, and that column and its index are removed further down.
            migrationBuilder.DropForeignKey(
                name: "FK_PE_ContentManage_ArticleComment_PE_Common_Administrator_AdministratorId",
                table: "PE_ContentManage_ArticleComment");

            // Drops the three whole tables the upgrade created. None of the foreign keys in this
            // method point at them, so they can go right after the single constraint above.
            migrationBuilder.DropTable(
                name: "PE_ContentManage_FieldUserPermission");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_NodeExistsPendingAudit");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_NodeExistsPendingAuditComment");

            // Each content table (Video, PublicInformation, Photo, Content, Article, Archive)
            // loses the same three indexes on LastStatus, MasterNodeID and RootNodeID. They are
            // removed here so the DropColumn calls below do not act on indexed columns.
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

            // Node has only one added index, on LastNodeStatus, unlike the three per content
            // table.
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

            // Index backing the administrator foreign key removed above; it must be gone before
            // AdministratorId is dropped.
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

            // Column drops follow the same per-table pattern as the indexes. The values held in
            // these columns are discarded and are not recovered by running the upgrade again.
            migrationBuilder.DropColumn(
                name: "LastStatus",
                table: "PE_ContentManage_Video");

            migrationBuilder.DropColumn(
                name: "MasterNodeID",
                table: "PE_ContentManage_Video");

            migrationBuilder.DropColumn(
                name: "RootNodeID",
                table: "PE_ContentManage_Video");

            // Site configuration column with no index or constraint, so it needs no earlier step.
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

            // EnableModifyAfterAudit was not indexed, so only LastNodeStatus needed its index
            // removed first.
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

            // Removes the four audit-related columns on article comments, including
            // AdministratorId, whose foreign key and index were dropped earlier.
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

            // Besides the shared status and node columns, Article also loses
            // AnyPendingAuditComment and LatestCommentTime, which had no index here.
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

            // Only the stored type text changes, from "decimal(18,2)" back to "DECIMAL(18, 2)".
            // Precision 18, scale 2 and the comment stay the same, so existing amounts keep their
            // values.
            migrationBuilder.AlterColumn<decimal>(
                name: "Remuneration",
                table: "PE_ContentManage_Video",
                type: "DECIMAL(18, 2)",
                comment: "稿费金额",
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)",
                oldComment: "稿费金额");

            // Same type-text reversal as for Video, applied to PublicInformation.
            migrationBuilder.AlterColumn<decimal>(
                name: "Remuneration",
                table: "PE_ContentManage_PublicInformation",
                type: "DECIMAL(18, 2)",
                comment: "稿费金额",
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)",
                oldComment: "稿费金额");

            // Same reversal for Photo.
            migrationBuilder.AlterColumn<decimal>(
                name: "Remuneration",
                table: "PE_ContentManage_Photo",
                type: "DECIMAL(18, 2)",
                comment: "稿费金额",
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)",
                oldComment: "稿费金额");

            // Restores maxLength 100, nullable false and a column comment on NodePermissionSetId.
            // No oldComment is given, so this step adds a comment where the upgraded schema had
            // none. If any row holds NULL when this runs, setting NOT NULL will fail.
            migrationBuilder.AlterColumn<int>(
                name: "NodePermissionSetId",
                table: "PE_ContentManage_NodePermissionSetAllRelation",
                type: "NUMBER(10)",
                maxLength: 100,
                nullable: false,
                comment: "节点角色Id",
                oldClrType: typeof(int));

            // Keeps the column nullable and the NUMBER(10) type, and changes only the comment back
            // from the one in oldComment.
            migrationBuilder.AlterColumn<int>(
                name: "AdministratorId",
                table: "PE_ContentManage_NodePermissionSetAllRelation",
                type: "NUMBER(10)",
                nullable: true,
                comment: "管理员",
                oldClrType: typeof(int),
                oldNullable: true,
                oldComment: "管理员Id");

            // Same comment-only reversal as AdministratorId, applied to the group id column.
            migrationBuilder.AlterColumn<int>(
                name: "AdministratorGroupId",
                table: "PE_ContentManage_NodePermissionSetAllRelation",
                type: "NUMBER(10)",
                nullable: true,
                comment: "管理员组",
                oldClrType: typeof(int),
                oldNullable: true,
                oldComment: "管理员组Id");

            // Same Remuneration type-text reversal as the other content tables.
            migrationBuilder.AlterColumn<decimal>(
                name: "Remuneration",
                table: "PE_ContentManage_Content",
                type: "DECIMAL(18, 2)",
                comment: "稿费金额",
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)",
                oldComment: "稿费金额");

            // Same reversal for Article.
            migrationBuilder.AlterColumn<decimal>(
                name: "Remuneration",
                table: "PE_ContentManage_Article",
                type: "DECIMAL(18, 2)",
                comment: "稿费金额",
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)",
                oldComment: "稿费金额");

            // Last of the six Remuneration reversals. It completes the return to the schema as it
            // was before the upgrade.
            migrationBuilder.AlterColumn<decimal>(
                name: "Remuneration",
                table: "PE_ContentManage_Archive",
                type: "DECIMAL(18, 2)",
                comment: "稿费金额",
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)",
                oldComment: "稿费金额");
        }
    }
}
