/*
 * Moves the content-management MySQL schema forward by dropping seven unique indexes on ContentId
 * or NodeId, widening one timestamp column to microsecond precision and rewriting a directory
 * label in six content tables. Entity Framework Core runs Up to apply the migration and Down to
 * revert it, and the DbContext attribute binds it to the MySQL context's migration set. Down
 * recreates the seven indexes, each as unique, and holds no statements for the column type or the
 * text rewrites.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using DradeZo.Modules.ContentManage.Data;

#nullable disable

namespace DradeZo.Modules.ContentManage.Migrations.MySqlMigrations
{
    [DbContext(typeof(ContentManageMySqlDbContext))]
    [Migration("20220714060244_UpV12100_V12200")]
    public partial class UpV12100_V12200 : Migration
    {
        /// <summary>
        /// Operations run in the order they are added to the builder, so the index drops execute
        /// before the raw SQL.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Once these seven are dropped, these indexes no longer stop two rows in a table from
            // sharing a ContentId (or NodeId).
            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Video_ContentId",
                table: "PE_ContentManage_Video");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_PublicInformation_ContentId",
                table: "PE_ContentManage_PublicInformation");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Photo_ContentId",
                table: "PE_ContentManage_Photo");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Node_NodeId",
                table: "PE_ContentManage_Node");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Content_ContentId",
                table: "PE_ContentManage_Content");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Article_ContentId",
                table: "PE_ContentManage_Article");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Archive_ContentId",
                table: "PE_ContentManage_Archive");

            // MODIFY COLUMN replaces the whole column definition, so attributes not restated here,
            // such as NOT NULL or a default, are not kept; DATETIME(6) keeps six fractional-second
            // digits.
            migrationBuilder.Sql(@"ALTER TABLE PE_ContentManage_ArticleImportHistory MODIFY COLUMN `OperationTime` DATETIME(6);");
            // MySQL replace swaps every occurrence of the first literal for the second within the
            // value and leaves NULL values NULL; the filter limits the rewrite to rows without a
            // SiteInterfaceId, and the same statement repeats for five more tables.
            migrationBuilder.Sql("UPDATE PE_ContentManage_Archive SET SentToTargetNodeDirectory = replace(SentToTargetNodeDirectory, '选择站群', '本站群') WHERE SiteInterfaceId IS NULL;");
            migrationBuilder.Sql("UPDATE PE_ContentManage_Article SET SentToTargetNodeDirectory = replace(SentToTargetNodeDirectory, '选择站群', '本站群') WHERE SiteInterfaceId IS NULL;");
            migrationBuilder.Sql("UPDATE PE_ContentManage_Content SET SentToTargetNodeDirectory = replace(SentToTargetNodeDirectory, '选择站群', '本站群') WHERE SiteInterfaceId IS NULL;");
            migrationBuilder.Sql("UPDATE PE_ContentManage_Video SET SentToTargetNodeDirectory = replace(SentToTargetNodeDirectory, '选择站群', '本站群') WHERE SiteInterfaceId IS NULL;");
            migrationBuilder.Sql("UPDATE PE_ContentManage_Photo SET SentToTargetNodeDirectory = replace(SentToTargetNodeDirectory, '选择站群', '本站群') WHERE SiteInterfaceId IS NULL;");
            migrationBuilder.Sql("UPDATE PE_ContentManage_PublicInformation SET SentToTargetNodeDirectory = replace(SentToTargetNodeDirectory, '选择站群', '本站群') WHERE SiteInterfaceId IS NULL;");
        }

        /// <summary>
        /// Reverting stops with an error at the first CreateIndex whose table now holds duplicate
        /// keys, since each index is unique.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Video_ContentId",
                table: "PE_ContentManage_Video",
                column: "ContentId",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_PublicInformation_ContentId",
                table: "PE_ContentManage_PublicInformation",
                column: "ContentId",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Photo_ContentId",
                table: "PE_ContentManage_Photo",
                column: "ContentId",
                unique: true);

            // Node is the only table here indexed on NodeId rather than ContentId.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Node_NodeId",
                table: "PE_ContentManage_Node",
                column: "NodeId",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Content_ContentId",
                table: "PE_ContentManage_Content",
                column: "ContentId",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Article_ContentId",
                table: "PE_ContentManage_Article",
                column: "ContentId",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Archive_ContentId",
                table: "PE_ContentManage_Archive",
                column: "ContentId",
                unique: true);
        }
    }
}
