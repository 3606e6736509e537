/*
 * Adds twenty-four non-unique composite indexes to the schema of the ContentManageHighGoDbContext
 * model, and removes them again on rollback. There are four indexes on each of six content tables:
 * Video, PublicInformation, Photo, Content, Article and Archive. Every index leads with Status and
 * pairs it with one of BelongSiteId, MasterNodeID, NodeId or RootNodeID, so filtering by status
 * together with a site or node can be served from an index. EF Core runs Up when the database
 * migrates forward past this migration's ID and Down when it rolls back below it. Down drops, by
 * name, exactly the indexes Up creates and leaves table data untouched.
 */
namespace DradeZo.Modules.ContentManage.Migrations.HighGoMigrations
{
    using Data;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;

    [DbContext(typeof(ContentManageHighGoDbContext))]
    [Migration("20220621084857_UpV12000_V12100")]
    public partial class UpV12000_V12100 : Migration
    {
        /// <summary>
        /// Each call queues one index-creation operation, run in the order written. No index
        /// depends on another, so the order does not change the final schema. No unique flag is
        /// passed, so each index allows many rows to share the same Status and site or node values.
        /// On tables that already hold rows, the database builds each index from the existing data
        /// when the migration is applied.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Column order matters: with Status first, the index serves queries on Status alone or
            // on Status plus BelongSiteId. For example, WHERE Status = s AND BelongSiteId = 1 can
            // seek directly on both keys. WHERE BelongSiteId = 1 on its own cannot use the leading
            // key.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Video_Status_BelongSiteId",
                table: "PE_ContentManage_Video",
                columns: new[] { "Status", "BelongSiteId" });

            // The column strings are sent to the database as written, so each must match a column
            // the model maps on that table; a name that matches no column makes the migration fail
            // when applied.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Video_Status_MasterNodeID",
                table: "PE_ContentManage_Video",
                columns: new[] { "Status", "MasterNodeID" });

            // The index name ends in NodeID while the column passed is NodeId. The name is only a
            // label, and Down must repeat this exact name string to find the index again.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Video_Status_NodeID",
                table: "PE_ContentManage_Video",
                columns: new[] { "Status", "NodeId" });

            // RootNodeID completes the set of four Status-led keys, and the same set is repeated
            // for every table below.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Video_Status_RootNodeID",
                table: "PE_ContentManage_Video",
                columns: new[] { "Status", "RootNodeID" });

            // PublicInformation gets the same four indexes as Video. Each index name carries its
            // table name, which keeps all twenty-four names distinct from one another.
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

            // Each CreateIndex in Up has a matching DropIndex in Down with the same name and
            // table. Any index added here needs a counterpart there, or rolling back leaves it in
            // place.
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

            // Archive is the sixth and last table, giving it the same four keys as the other five.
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

            // This is the last of the twenty-four creations: four keys on each of six tables.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Archive_Status_RootNodeID",
                table: "PE_ContentManage_Archive",
                columns: new[] { "Status", "RootNodeID" });
        }

        /// <summary>
        /// Reverses Up by dropping each of the twenty-four indexes, located by name within its
        /// table; no rows or columns are changed. It expects Up to have completed. If one of these
        /// indexes is absent, its drop fails and the rollback stops there.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The drops follow the same table and key order as Up. Because the indexes are
            // independent of each other, this order has no effect on the outcome.
            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Video_Status_BelongSiteId",
                table: "PE_ContentManage_Video");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Video_Status_MasterNodeID",
                table: "PE_ContentManage_Video");

            // This names IX_PE_ContentManage_Video_Status_NodeID, the exact string given to
            // CreateIndex, not a name derived from the NodeId column.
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

            // Archive's four drops close the reversal, mirroring the last four creations in Up.
            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Archive_Status_BelongSiteId",
                table: "PE_ContentManage_Archive");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Archive_Status_MasterNodeID",
                table: "PE_ContentManage_Archive");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Archive_Status_NodeID",
                table: "PE_ContentManage_Archive");

            // After this final drop, none of the six tables carries any of the Status-led indexes
            // this migration added.
            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Archive_Status_RootNodeID",
                table: "PE_ContentManage_Archive");
        }
    }
}
