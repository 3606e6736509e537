/*
 * Adds non-unique composite indexes to six content tables (Video, PublicInformation, Photo,
 * Content, Article, Archive), so that lookups filtering by Status together with a site or node
 * column can use an index. Each table gets the same four indexes, all leading with Status and
 * followed by one of BelongSiteId, MasterNodeID, NodeId or RootNodeID, which makes 24 in all. Up
 * creates them and Down drops the same 24 by name. The DbContext attribute ties the migration to
 * ContentManageDbContext, and the Migration attribute's id is the key EF Core uses to order it and
 * to record it as applied.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using DradeZo.Modules.ContentManage.Data;

namespace DradeZo.Modules.ContentManage.Migrations.SqlServerMigrations
{
    [DbContext(typeof(ContentManageDbContext))]
    [Migration("20220621081550_UpV12000_V12100")]
    public partial class UpV12000_V12100 : Migration
    {
        /// <summary>
        /// Runs when the database is migrated forward past this migration. It only adds indexes, so
        /// no table or column changes here. Each call fails if its table or column does not exist.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Status comes first in every key, so this index serves filters on Status alone or on
            // Status plus BelongSiteId. It does not serve filters on BelongSiteId alone. No unique
            // flag is passed, so rows may repeat any pair of values.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Video_Status_BelongSiteId",
                table: "PE_ContentManage_Video",
                columns: new[] { "Status", "BelongSiteId" });

            // Same shape as the index above, with MasterNodeID as the second key column.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Video_Status_MasterNodeID",
                table: "PE_ContentManage_Video",
                columns: new[] { "Status", "MasterNodeID" });

            // The index name ends in NodeID while the column is given as NodeId. Down locates the
            // index by this name string, not by the column, so the two must stay identical.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Video_Status_NodeID",
                table: "PE_ContentManage_Video",
                columns: new[] { "Status", "NodeId" });

            // Completes the set of four for Video. The same four column pairs are repeated below
            // for each remaining table, differing only in table name and index name prefix.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Video_Status_RootNodeID",
                table: "PE_ContentManage_Video",
                columns: new[] { "Status", "RootNodeID" });

            // PublicInformation gets the same four Status-led indexes as Video, named with its own
            // table in the prefix.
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

            // Photo indexes, following the same four-column pattern.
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

            // Content indexes. Index names only need to be unique within one table on SQL Server,
            // but here each name also carries the table name.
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

            // Article indexes, same pattern.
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

            // Archive indexes, the last of the six tables.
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

            // Last index created. Any index added above must also be dropped in Down, or rolling
            // back leaves it behind.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Archive_Status_RootNodeID",
                table: "PE_ContentManage_Archive",
                columns: new[] { "Status", "RootNodeID" });
        }

        /// <summary>
        /// Runs when the database is reverted to before this migration, undoing Up by dropping each
        /// of the 24 indexes. The indexes do not depend on each other, so the drop order does not
        /// matter. A drop fails if that index is absent, for example after a manual removal.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // DropIndex identifies the index by name and table only. Renaming an index in Up
            // without the same change here would make rollback fail.
            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Video_Status_BelongSiteId",
                table: "PE_ContentManage_Video");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Video_Status_MasterNodeID",
                table: "PE_ContentManage_Video");

            // Matches the NodeID spelling used when this index was created in Up.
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

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_PublicInformation_Status_RootNodeID",
                table: "PE_ContentManage_PublicInformation");

            // Photo indexes removed, mirroring the four created for that table.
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

            // Content indexes removed.
            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Content_Status_BelongSiteId",
                table: "PE_ContentManage_Content");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Content_Status_MasterNodeID",
                table: "PE_ContentManage_Content");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Content_Status_NodeID",
                table: "PE_ContentManage_Content");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Content_Status_RootNodeID",
                table: "PE_ContentManage_Content");

            // Article indexes removed.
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

            // Archive indexes removed, the final table in the list.
            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Archive_Status_BelongSiteId",
                table: "PE_ContentManage_Archive");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Archive_Status_MasterNodeID",
                table: "PE_ContentManage_Archive");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Archive_Status_NodeID",
                table: "PE_ContentManage_Archive");

            // Last drop. After it, none of the 24 indexes created in Up remain, and the tables are
            // left as they were before this migration.
            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Archive_Status_RootNodeID",
                table: "PE_ContentManage_Archive");
        }
    }
}
