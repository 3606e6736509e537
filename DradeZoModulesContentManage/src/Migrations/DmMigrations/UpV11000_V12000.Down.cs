/*
 * Reverses the schema changes of the UpV11000_V12000 migration when Entity Framework Core rolls
 * the database back past it. Down removes the foreign key from ArticleComment to the Administrator
 * table. It then drops three tables whole, then the indexes and columns added to the content
 * tables. Finally it alters the Remuneration columns and the permission-set relation columns back
 * to their earlier types and comments. The operations run in the order written, and that order
 * matters: a constraint goes before the index behind it, and an index before the columns it
 * covers. Rows in dropped tables and values in dropped columns are lost on rollback.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace DradeZo.Modules.ContentManage.Migrations.DmMigrations
{
    public partial class UpV11000_V12000 : Migration
    {
        /// <summary>
        /// Entity Framework Core calls this when the database is migrated to a version before this
        /// migration. The operations are queued on migrationBuilder and then run in sequence
        /// against the database.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // This has to come first, because the AdministratorId index and column on
            // ArticleComment are dropped further down, and a column cannot be removed while a
            // foreign key still uses it.
            migrationBuilder.DropForeignKey(
                name: "FK_PE_ContentManage_ArticleComment_PE_Common_Administrator_AdministratorId",
                table: "PE_ContentManage_ArticleComment");

            // Each of these three tables is dropped with all its rows, so any permission or
            // pending-audit records held in them do not survive a rollback.
            migrationBuilder.DropTable(
                name: "PE_ContentManage_FieldUserPermission");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_NodeExistsPendingAudit");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_NodeExistsPendingAuditComment");

            // Indexes are removed before any column drops. Most of the content tables (Video,
            // PublicInformation, Photo, Content, Article, Archive) carry the same three indexes,
            // on LastStatus, MasterNodeID and RootNodeID. Dropping them first keeps the later
            // column drops from failing on databases that refuse to drop an indexed column.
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

            // Node has a single index to remove, on LastNodeStatus, rather than the three-index
            // set the content tables have.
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

            // This can only succeed because the foreign key that relied on it was dropped at the
            // start of Down.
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

            // From here on the indexed columns themselves are dropped, with their data. Each
            // table's columns come after all of its indexes above.
            migrationBuilder.DropColumn(
                name: "LastStatus",
                table: "PE_ContentManage_Video");

            migrationBuilder.DropColumn(
                name: "MasterNodeID",
                table: "PE_ContentManage_Video");

            migrationBuilder.DropColumn(
                name: "RootNodeID",
                table: "PE_ContentManage_Video");

            // UserContributeEditorType had no index in this migration, so it can be dropped
            // directly.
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

            // EnableModifyAfterAudit is dropped without a preceding index drop. LastNodeStatus
            // follows it, once its index is gone.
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

            // By this point both the foreign key and the index on AdministratorId are gone, so the
            // column can be removed. The other audit columns on ArticleComment are plain columns.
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

            // AnyPendingAuditComment and LatestCommentTime had no indexes, so they drop straight
            // away alongside Article's indexed columns.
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

            // Widens Remuneration from decimal(18,2) back to DECIMAL(29,4). Every stored value
            // fits, because 16 integer digits with 2 decimals fit inside 25 integer digits with 4
            // decimals. For example, 12345.67 becomes 12345.6700. The column stays non-null and
            // keeps the same comment.
            migrationBuilder.AlterColumn<decimal>(
                name: "Remuneration",
                table: "PE_ContentManage_Video",
                type: "DECIMAL(29,4)",
                nullable: false,
                comment: "稿费金额",
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)",
                oldComment: "稿费金额");

            // Same widening as for Video, applied to PublicInformation.
            migrationBuilder.AlterColumn<decimal>(
                name: "Remuneration",
                table: "PE_ContentManage_PublicInformation",
                type: "DECIMAL(29,4)",
                nullable: false,
                comment: "稿费金额",
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)",
                oldComment: "稿费金额");

            // Same widening, applied to Photo.
            migrationBuilder.AlterColumn<decimal>(
                name: "Remuneration",
                table: "PE_ContentManage_Photo",
                type: "DECIMAL(29,4)",
                nullable: false,
                comment: "稿费金额",
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)",
                oldComment: "稿费金额");

            // Keeps the column as a non-null INT and restores its explicit column comment; the old
            // side of the alteration lists no comment.
            migrationBuilder.AlterColumn<int>(
                name: "NodePermissionSetId",
                table: "PE_ContentManage_NodePermissionSetAllRelation",
                type: "INT",
                maxLength: 100,
                nullable: false,
                comment: "节点角色Id",
                oldClrType: typeof(int));

            // Only the column comment text changes back here. The type stays INT and the column
            // stays nullable, so existing values are unaffected.
            migrationBuilder.AlterColumn<int>(
                name: "AdministratorId",
                table: "PE_ContentManage_NodePermissionSetAllRelation",
                type: "INT",
                nullable: true,
                comment: "管理员",
                oldClrType: typeof(int),
                oldNullable: true,
                oldComment: "管理员Id");

            // As with AdministratorId, only the comment is reverted. Nullability and type are the
            // same on both sides.
            migrationBuilder.AlterColumn<int>(
                name: "AdministratorGroupId",
                table: "PE_ContentManage_NodePermissionSetAllRelation",
                type: "INT",
                nullable: true,
                comment: "管理员组",
                oldClrType: typeof(int),
                oldNullable: true,
                oldComment: "管理员组Id");

            // Same decimal(18,2) to DECIMAL(29,4) widening, applied to Content.
            migrationBuilder.AlterColumn<decimal>(
                name: "Remuneration",
                table: "PE_ContentManage_Content",
                type: "DECIMAL(29,4)",
                nullable: false,
                comment: "稿费金额",
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)",
                oldComment: "稿费金额");

            // Same widening, applied to Article.
            migrationBuilder.AlterColumn<decimal>(
                name: "Remuneration",
                table: "PE_ContentManage_Article",
                type: "DECIMAL(29,4)",
                nullable: false,
                comment: "稿费金额",
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)",
                oldComment: "稿费金额");

            // The last of the six Remuneration alterations, applied to Archive. Once it runs,
            // every content table is back to four-decimal precision.
            migrationBuilder.AlterColumn<decimal>(
                name: "Remuneration",
                table: "PE_ContentManage_Archive",
                type: "DECIMAL(29,4)",
                nullable: false,
                comment: "稿费金额",
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)",
                oldComment: "稿费金额");
        }
    }
}
