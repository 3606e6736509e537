/*
 * Adds composite indexes to six content tables of the MySQL schema and removes them again on
 * rollback. Up creates four two-column indexes on each of the Video, PublicInformation, Photo,
 * Content, Article and Archive tables, 24 in total. Every one of these indexes begins with Status
 * and pairs it with BelongSiteId, MasterNodeID, NodeId or RootNodeID. Down drops the same 24
 * indexes by name, table by table, in the order Up created them. The attributes bind the migration
 * to ContentManageMySqlDbContext and give it the id under which Entity Framework Core orders it
 * among that context's migrations and records it as applied.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using DradeZo.Modules.ContentManage.Data;

#nullable disable

namespace DradeZo.Modules.ContentManage.Migrations.MySqlMigrations
{
    /// <inheritdoc />
    [DbContext(typeof(ContentManageMySqlDbContext))]
    [Migration("20220621094911_UpV12000_V12100")]
    public partial class UpV12000_V12100 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Status leads each index. A query that filters on Status alone, or on Status together
            // with the second column, can seek on it. A query on BelongSiteId without Status
            // cannot use it through its leading column.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Video_Status_BelongSiteId",
                table: "PE_ContentManage_Video",
                columns: new[] { "Status", "BelongSiteId" });

            // MasterNodeID is the second key here, so rows with equal Status are ordered by that
            // node id within the index.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Video_Status_MasterNodeID",
                table: "PE_ContentManage_Video",
                columns: new[] { "Status", "MasterNodeID" });

            // Down finds each index by its name string alone. Any change to a name in this method
            // must also be made in the matching DropIndex call.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Video_Status_NodeID",
                table: "PE_ContentManage_Video",
                columns: new[] { "Status", "NodeId" });

            // RootNodeID completes the Video set. The other five tables receive the same four
            // Status pairs in the same order.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Video_Status_RootNodeID",
                table: "PE_ContentManage_Video",
                columns: new[] { "Status", "RootNodeID" });

            // PublicInformation follows the same naming pattern of IX_, then the table, then the
            // two columns. This keeps every name distinct within its table.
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

            // Photo gets the same four indexes. Only the table part of each name and the table
            // argument change.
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

            // Content repeats the pattern. Each table needs its own indexes, since an index covers
            // only the table it is created on.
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

            // Article's set mirrors the others, with Status first and one of the four site or node
            // columns second.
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

            // Archive is the last table. MySQL commits each CREATE INDEX on its own, so if a call
            // in Up fails, the indexes created before it stay in place. Running Up again would
            // then fail on those existing names.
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

            // This is the final index of Up, and the twenty-fourth overall.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Archive_Status_RootNodeID",
                table: "PE_ContentManage_Archive",
                columns: new[] { "Status", "RootNodeID" });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down undoes Up by dropping each index by name. The table is passed as well because
            // MySQL scopes index names to a table, and its DROP INDEX statement needs both.
            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Video_Status_BelongSiteId",
                table: "PE_ContentManage_Video");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Video_Status_MasterNodeID",
                table: "PE_ContentManage_Video");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Video_Status_NodeID",
                table: "PE_ContentManage_Video");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Video_Status_RootNodeID",
                table: "PE_ContentManage_Video");

            // PublicInformation's four indexes go next, mirroring the creation order in Up.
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

            // Photo's indexes are dropped with the same names that Up gave them.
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

            // Content's drops follow. A name that does not match an existing index on this table
            // makes the statement fail.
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

            // Article's four indexes are removed in the same BelongSiteId, MasterNodeID, NodeID,
            // RootNodeID order.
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

            // Archive is the last table reverted.
            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Archive_Status_BelongSiteId",
                table: "PE_ContentManage_Archive");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Archive_Status_MasterNodeID",
                table: "PE_ContentManage_Archive");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Archive_Status_NodeID",
                table: "PE_ContentManage_Archive");

            // This final drop removes the last index Up added, leaving all six tables without any
            // of the Status composite indexes.
            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Archive_Status_RootNodeID",
                table: "PE_ContentManage_Archive");
        }
    }
}
