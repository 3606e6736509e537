/*
 * Adds composite indexes to six content tables (Video, PublicInformation, Photo, Content, Article
 * and Archive) for the Kingbase-backed content database, and removes them again when the migration
 * is rolled back. Up creates four two-column indexes per table, 24 in all, and each one puts
 * Status first and pairs it with one of BelongSiteId, MasterNodeID, NodeId or RootNodeID. Down
 * drops those same 24 indexes by name, so the names passed to CreateIndex and DropIndex must match
 * exactly. The class attributes tie the migration to ContentManageKingbaseDbContext, and the
 * timestamp prefix of the migration id decides where it runs among the other migrations.
 */
using Microsoft.EntityFrameworkCore.Internal;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using DradeZo.Modules.ContentManage.Data;

namespace DradeZo.Modules.ContentManage.Migrations.KingbaseMigrations
{
    [DbContext(typeof(ContentManageKingbaseDbContext))]
    [Migration("20220621094008_UpV12000_V12100")]
    public partial class UpV12000_V12100 : Migration
    {
        /// <summary>
        /// Applied by the EF Core migrator when the database is moved forward past this migration
        /// id. Each call only adds an index and touches no column or row, so existing data stays as
        /// it is. Creating an index whose name already exists on the table would make the whole
        /// step fail.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Status is the leading key column, so this index can serve a filter on Status alone
            // or on Status plus BelongSiteId. For example, WHERE Status = 1 AND BelongSiteId = 5
            // seeks directly, but a filter on BelongSiteId alone cannot use the leading column and
            // gains little from it.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Video_Status_BelongSiteId",
                table: "PE_ContentManage_Video",
                columns: new[] { "Status", "BelongSiteId" });

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Video_Status_MasterNodeID",
                table: "PE_ContentManage_Video",
                columns: new[] { "Status", "MasterNodeID" });

            // The index name spells NodeID but the indexed column is NodeId. Only the column name
            // has to match the real table column, while the name is what DropIndex in Down looks
            // up, so keep both spellings as they are.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Video_Status_NodeID",
                table: "PE_ContentManage_Video",
                columns: new[] { "Status", "NodeId" });

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Video_Status_RootNodeID",
                table: "PE_ContentManage_Video",
                columns: new[] { "Status", "RootNodeID" });

            // PublicInformation gets the same four Status-led pairs as Video, in the same order:
            // site, master node, node and root node.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_PublicInformation_Status_BelongSiteId",
                table: "PE_ContentManage_PublicInformation",
                columns: new[] { "Status", "BelongSiteId" });

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_PublicInformation_Status_MasterNodeID",
                table: "PE_ContentManage_PublicInformation",
                columns: new[] { "Status", "MasterNodeID" });

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_PublicInformation_Status_NodeID",
                table: "PE_ContentManage_PublicInformation",
                columns: new[] { "Status", "NodeId" });

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_PublicInformation_Status_RootNodeID",
                table: "PE_ContentManage_PublicInformation",
                columns: new[] { "Status", "RootNodeID" });

            // Photo repeats the pattern, so a list filtered by Status and NodeId on this table can
            // use IX_PE_ContentManage_Photo_Status_NodeID.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Photo_Status_BelongSiteId",
                table: "PE_ContentManage_Photo",
                columns: new[] { "Status", "BelongSiteId" });

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Photo_Status_MasterNodeID",
                table: "PE_ContentManage_Photo",
                columns: new[] { "Status", "MasterNodeID" });

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Photo_Status_NodeID",
                table: "PE_ContentManage_Photo",
                columns: new[] { "Status", "NodeId" });

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Photo_Status_RootNodeID",
                table: "PE_ContentManage_Photo",
                columns: new[] { "Status", "RootNodeID" });

            // Content gets the same four indexes. Their names follow the IX_<table>_<columns>
            // form, and Down relies on that form.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Content_Status_BelongSiteId",
                table: "PE_ContentManage_Content",
                columns: new[] { "Status", "BelongSiteId" });

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Content_Status_MasterNodeID",
                table: "PE_ContentManage_Content",
                columns: new[] { "Status", "MasterNodeID" });

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Content_Status_NodeID",
                table: "PE_ContentManage_Content",
                columns: new[] { "Status", "NodeId" });

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Content_Status_RootNodeID",
                table: "PE_ContentManage_Content",
                columns: new[] { "Status", "RootNodeID" });

            // Article repeats the same four column pairs. Adding a fifth pairing here would also
            // need a matching DropIndex in Down, or a rollback would leave that index behind.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Article_Status_BelongSiteId",
                table: "PE_ContentManage_Article",
                columns: new[] { "Status", "BelongSiteId" });

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Article_Status_MasterNodeID",
                table: "PE_ContentManage_Article",
                columns: new[] { "Status", "MasterNodeID" });

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Article_Status_NodeID",
                table: "PE_ContentManage_Article",
                columns: new[] { "Status", "NodeId" });

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Article_Status_RootNodeID",
                table: "PE_ContentManage_Article",
                columns: new[] { "Status", "RootNodeID" });

            // Archive is the last of the six tables and gets the same four Status-led indexes.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Archive_Status_BelongSiteId",
                table: "PE_ContentManage_Archive",
                columns: new[] { "Status", "BelongSiteId" });

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Archive_Status_MasterNodeID",
                table: "PE_ContentManage_Archive",
                columns: new[] { "Status", "MasterNodeID" });

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Archive_Status_NodeID",
                table: "PE_ContentManage_Archive",
                columns: new[] { "Status", "NodeId" });

            // Final index created by Up. At this point every one of the six tables has exactly
            // four new indexes.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Archive_Status_RootNodeID",
                table: "PE_ContentManage_Archive",
                columns: new[] { "Status", "RootNodeID" });
        }

        /// <summary>
        /// Runs when the migration is reverted, and drops exactly the 24 indexes that Up created.
        /// No index depends on another, so dropping them in the same order they were created,
        /// rather than in reverse, works as well.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // DropIndex finds the index by name and table. If an index with this name is missing,
            // for example because it was dropped by hand, this step fails and the rollback stops.
            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Video_Status_BelongSiteId",
                table: "PE_ContentManage_Video");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Video_Status_MasterNodeID",
                table: "PE_ContentManage_Video");

            // The name must keep the NodeID spelling used in Up, even though the column itself is
            // NodeId. Otherwise the lookup would miss the index.
            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Video_Status_NodeID",
                table: "PE_ContentManage_Video");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Video_Status_RootNodeID",
                table: "PE_ContentManage_Video");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_PublicInformation_Status_BelongSiteId",
                table: "PE_ContentManage_PublicInformation");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_PublicInformation_Status_MasterNodeID",
                table: "PE_ContentManage_PublicInformation");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_PublicInformation_Status_NodeID",
                table: "PE_ContentManage_PublicInformation");

            // PublicInformation drops end here, after all four of its indexes have been removed.
            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_PublicInformation_Status_RootNodeID",
                table: "PE_ContentManage_PublicInformation");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Photo_Status_BelongSiteId",
                table: "PE_ContentManage_Photo");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Photo_Status_MasterNodeID",
                table: "PE_ContentManage_Photo");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Photo_Status_NodeID",
                table: "PE_ContentManage_Photo");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Photo_Status_RootNodeID",
                table: "PE_ContentManage_Photo");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Content_Status_BelongSiteId",
                table: "PE_ContentManage_Content");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Content_Status_MasterNodeID",
                table: "PE_ContentManage_Content");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Content_Status_NodeID",
                table: "PE_ContentManage_Content");

            // Removes the last of the four Content indexes, matching the RootNodeID index created
            // in Up.
            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Content_Status_RootNodeID",
                table: "PE_ContentManage_Content");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Article_Status_BelongSiteId",
                table: "PE_ContentManage_Article");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Article_Status_MasterNodeID",
                table: "PE_ContentManage_Article");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Article_Status_NodeID",
                table: "PE_ContentManage_Article");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Article_Status_RootNodeID",
                table: "PE_ContentManage_Article");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Archive_Status_BelongSiteId",
                table: "PE_ContentManage_Archive");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Archive_Status_MasterNodeID",
                table: "PE_ContentManage_Archive");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Archive_Status_NodeID",
                table: "PE_ContentManage_Archive");

            // Last drop. After it, the six tables are back to the schema they had before Up ran.
            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Archive_Status_RootNodeID",
                table: "PE_ContentManage_Archive");
        }
    }
}
