/*
 * EF Core migration for the Kingbase content-manage context that drops seven single-column indexes
 * and rewrites the SentToTargetNodeDirectory text in six content tables, while Down recreates
 * those indexes as unique. The DbContext attribute binds it to ContentManageKingbaseDbContext, and
 * the Migration id's timestamp prefix places it in the migration order. The migrations runner
 * calls Up or Down; neither is called directly.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DradeZo.Modules.ContentManage.Migrations.KingbaseMigrations
{
    [DbContext(typeof(DradeZo.Modules.ContentManage.Data.ContentManageKingbaseDbContext))]
    [Migration("20220714060235_UpV12100_V12200")]
    public partial class UpV12100_V12200 : Migration
    {
        /// <summary>
        /// Up runs in two phases: all index drops come first, then the six text updates.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Down rebuilds each of these seven indexes as unique. While they are absent, none of
            // them enforces uniqueness on its column.
            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Video_ContentId",
                table: "PE_ContentManage_Video");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_PublicInformation_ContentId",
                table: "PE_ContentManage_PublicInformation");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Photo_ContentId",
                table: "PE_ContentManage_Photo");

            // Node is the only table here whose index is on NodeId rather than ContentId.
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

            // Each replace() swaps every occurrence of the first literal for the second, and only
            // in rows whose SiteInterfaceId is NULL. For example, a NULL-interface row holding the
            // first literal twice has both occurrences replaced, while rows with a SiteInterfaceId
            // keep their text. A NULL directory value stays NULL. suppressTransaction: false keeps
            // the statement inside the migration's transaction.
            migrationBuilder.Sql("UPDATE \"PE_ContentManage_Archive\" SET \"SentToTargetNodeDirectory\" = replace(\"SentToTargetNodeDirectory\", '选择站群', '本站群') WHERE \"SiteInterfaceId\" IS NULL;", suppressTransaction: false);

            migrationBuilder.Sql("UPDATE \"PE_ContentManage_Article\" SET \"SentToTargetNodeDirectory\" = replace(\"SentToTargetNodeDirectory\", '选择站群', '本站群') WHERE \"SiteInterfaceId\" IS NULL;", suppressTransaction: false);

            migrationBuilder.Sql("UPDATE \"PE_ContentManage_Content\" SET \"SentToTargetNodeDirectory\" = replace(\"SentToTargetNodeDirectory\", '选择站群', '本站群') WHERE \"SiteInterfaceId\" IS NULL;", suppressTransaction: false);

            migrationBuilder.Sql("UPDATE \"PE_ContentManage_Video\" SET \"SentToTargetNodeDirectory\" = replace(\"SentToTargetNodeDirectory\", '选择站群', '本站群') WHERE \"SiteInterfaceId\" IS NULL;", suppressTransaction: false);

            migrationBuilder.Sql("UPDATE \"PE_ContentManage_Photo\" SET \"SentToTargetNodeDirectory\" = replace(\"SentToTargetNodeDirectory\", '选择站群', '本站群') WHERE \"SiteInterfaceId\" IS NULL;", suppressTransaction: false);

            // The same update is applied to six tables; Node appears only in the index changes and
            // gets no text update.
            migrationBuilder.Sql("UPDATE \"PE_ContentManage_PublicInformation\" SET \"SentToTargetNodeDirectory\" = replace(\"SentToTargetNodeDirectory\", '选择站群', '本站群') WHERE \"SiteInterfaceId\" IS NULL;", suppressTransaction: false);

        }

        /// <summary>
        /// Down restores only the indexes. Rows rewritten by Up keep their replaced text.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {

            // Creating a unique index fails if the column already holds duplicate values. Rows
            // added while the indexes were dropped can therefore stop this rollback.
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

            // Node's rebuilt index enforces one row per NodeId.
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
