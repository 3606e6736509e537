/*
 * Adds composite indexes to six content tables as an Entity Framework Core migration for the
 * Oracle context, and removes them again on rollback. Up creates four indexes per table, 24 in
 * all. Each index is keyed first on Status and then on one of BelongSiteId, MasterNodeID, NodeId
 * or RootNodeID. Down drops the same 24 indexes by the names Up gave them, so the name strings in
 * the two methods must stay in step. The migration id in the attribute fixes where this step falls
 * in the ordered migration history.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using DradeZo.Modules.ContentManage.Data;

#nullable disable

namespace DradeZo.Modules.ContentManage.Migrations.OracleMigrations
{
    [DbContext(typeof(ContentManageOracleDbContext))]
    [Migration("20220621095526_UpV12000_V12100")]
    public partial class UpV12000_V12100 : Migration
    {
        /// <summary>
        /// Runs when the database is updated past this migration. It only adds indexes, so no
        /// columns or row data change, though each index is built from the rows already in its
        /// table.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Status leads each key, so one index serves filters on Status alone or on Status
            // together with the second column. For example, a query with Status = 1 and
            // BelongSiteId = 5 can seek straight to that range. A filter on BelongSiteId alone
            // cannot use the index that way.
            migrationBuilder.CreateIndex("IX_PE_ContentManage_Video_Status_BelongSiteId", "PE_ContentManage_Video", new[] { "Status", "BelongSiteId" });

            migrationBuilder.CreateIndex("IX_PE_ContentManage_Video_Status_MasterNodeID", "PE_ContentManage_Video", new[] { "Status", "MasterNodeID" });

            // The column array holds the table's own column name, here NodeId. The index name is
            // only an identifier, and Down finds the index by that name, not by its columns.
            migrationBuilder.CreateIndex("IX_PE_ContentManage_Video_Status_NodeID", "PE_ContentManage_Video", new[] { "Status", "NodeId" });

            migrationBuilder.CreateIndex("IX_PE_ContentManage_Video_Status_RootNodeID", "PE_ContentManage_Video", new[] { "Status", "RootNodeID" });

            // The PublicInformation table gets the same four Status pairings as Video. Photo,
            // Content, Article and Archive then follow with the identical set, so all six tables
            // end up indexed alike.
            migrationBuilder.CreateIndex("IX_PE_ContentManage_PublicInformation_Status_BelongSiteId", "PE_ContentManage_PublicInformation", new[] { "Status", "BelongSiteId" });

            migrationBuilder.CreateIndex("IX_PE_ContentManage_PublicInformation_Status_MasterNodeID", "PE_ContentManage_PublicInformation", new[] { "Status", "MasterNodeID" });

            migrationBuilder.CreateIndex("IX_PE_ContentManage_PublicInformation_Status_NodeID", "PE_ContentManage_PublicInformation", new[] { "Status", "NodeId" });

            migrationBuilder.CreateIndex("IX_PE_ContentManage_PublicInformation_Status_RootNodeID", "PE_ContentManage_PublicInformation", new[] { "Status", "RootNodeID" });

            migrationBuilder.CreateIndex("IX_PE_ContentManage_Photo_Status_BelongSiteId", "PE_ContentManage_Photo", new[] { "Status", "BelongSiteId" });

            migrationBuilder.CreateIndex("IX_PE_ContentManage_Photo_Status_MasterNodeID", "PE_ContentManage_Photo", new[] { "Status", "MasterNodeID" });

            migrationBuilder.CreateIndex("IX_PE_ContentManage_Photo_Status_NodeID", "PE_ContentManage_Photo", new[] { "Status", "NodeId" });

            migrationBuilder.CreateIndex("IX_PE_ContentManage_Photo_Status_RootNodeID", "PE_ContentManage_Photo", new[] { "Status", "RootNodeID" });

            // Content gets the same four pairs; its indexes, like the others, are named by table
            // and columns so each name is unique across the schema.
            migrationBuilder.CreateIndex("IX_PE_ContentManage_Content_Status_BelongSiteId", "PE_ContentManage_Content", new[] { "Status", "BelongSiteId" });

            migrationBuilder.CreateIndex("IX_PE_ContentManage_Content_Status_MasterNodeID", "PE_ContentManage_Content", new[] { "Status", "MasterNodeID" });

            migrationBuilder.CreateIndex("IX_PE_ContentManage_Content_Status_NodeID", "PE_ContentManage_Content", new[] { "Status", "NodeId" });

            migrationBuilder.CreateIndex("IX_PE_ContentManage_Content_Status_RootNodeID", "PE_ContentManage_Content", new[] { "Status", "RootNodeID" });

            migrationBuilder.CreateIndex("IX_PE_ContentManage_Article_Status_BelongSiteId", "PE_ContentManage_Article", new[] { "Status", "BelongSiteId" });

            migrationBuilder.CreateIndex("IX_PE_ContentManage_Article_Status_MasterNodeID", "PE_ContentManage_Article", new[] { "Status", "MasterNodeID" });

            migrationBuilder.CreateIndex("IX_PE_ContentManage_Article_Status_NodeID", "PE_ContentManage_Article", new[] { "Status", "NodeId" });

            migrationBuilder.CreateIndex("IX_PE_ContentManage_Article_Status_RootNodeID", "PE_ContentManage_Article", new[] { "Status", "RootNodeID" });

            migrationBuilder.CreateIndex("IX_PE_ContentManage_Archive_Status_BelongSiteId", "PE_ContentManage_Archive", new[] { "Status", "BelongSiteId" });

            migrationBuilder.CreateIndex("IX_PE_ContentManage_Archive_Status_MasterNodeID", "PE_ContentManage_Archive", new[] { "Status", "MasterNodeID" });

            migrationBuilder.CreateIndex("IX_PE_ContentManage_Archive_Status_NodeID", "PE_ContentManage_Archive", new[] { "Status", "NodeId" });

            // This is the last of the 24. Any index added to Up needs a matching DropIndex in
            // Down, or rolling back would leave it in place.
            migrationBuilder.CreateIndex("IX_PE_ContentManage_Archive_Status_RootNodeID", "PE_ContentManage_Archive", new[] { "Status", "RootNodeID" });
        }

        /// <summary>
        /// Runs when rolling back below this migration. Each call passes the index name and its
        /// table. The indexes do not depend on one another, so the drop order has no effect.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The name must match the one given in Up character for character. Otherwise the drop
            // targets an index that does not exist, and the rollback fails at this step.
            migrationBuilder.DropIndex("IX_PE_ContentManage_Video_Status_BelongSiteId", "PE_ContentManage_Video");

            migrationBuilder.DropIndex("IX_PE_ContentManage_Video_Status_MasterNodeID", "PE_ContentManage_Video");

            migrationBuilder.DropIndex("IX_PE_ContentManage_Video_Status_NodeID", "PE_ContentManage_Video");

            migrationBuilder.DropIndex("IX_PE_ContentManage_Video_Status_RootNodeID", "PE_ContentManage_Video");

            migrationBuilder.DropIndex("IX_PE_ContentManage_PublicInformation_Status_BelongSiteId", "PE_ContentManage_PublicInformation");

            migrationBuilder.DropIndex("IX_PE_ContentManage_PublicInformation_Status_MasterNodeID", "PE_ContentManage_PublicInformation");

            migrationBuilder.DropIndex("IX_PE_ContentManage_PublicInformation_Status_NodeID", "PE_ContentManage_PublicInformation");

            migrationBuilder.DropIndex("IX_PE_ContentManage_PublicInformation_Status_RootNodeID", "PE_ContentManage_PublicInformation");

            migrationBuilder.DropIndex("IX_PE_ContentManage_Photo_Status_BelongSiteId", "PE_ContentManage_Photo");

            migrationBuilder.DropIndex("IX_PE_ContentManage_Photo_Status_MasterNodeID", "PE_ContentManage_Photo");

            migrationBuilder.DropIndex("IX_PE_ContentManage_Photo_Status_NodeID", "PE_ContentManage_Photo");

            migrationBuilder.DropIndex("IX_PE_ContentManage_Photo_Status_RootNodeID", "PE_ContentManage_Photo");

            // The Content table's four drops mirror its four creates in Up, pair for pair.
            migrationBuilder.DropIndex("IX_PE_ContentManage_Content_Status_BelongSiteId", "PE_ContentManage_Content");

            migrationBuilder.DropIndex("IX_PE_ContentManage_Content_Status_MasterNodeID", "PE_ContentManage_Content");

            migrationBuilder.DropIndex("IX_PE_ContentManage_Content_Status_NodeID", "PE_ContentManage_Content");

            migrationBuilder.DropIndex("IX_PE_ContentManage_Content_Status_RootNodeID", "PE_ContentManage_Content");

            migrationBuilder.DropIndex("IX_PE_ContentManage_Article_Status_BelongSiteId", "PE_ContentManage_Article");

            migrationBuilder.DropIndex("IX_PE_ContentManage_Article_Status_MasterNodeID", "PE_ContentManage_Article");

            migrationBuilder.DropIndex("IX_PE_ContentManage_Article_Status_NodeID", "PE_ContentManage_Article");

            migrationBuilder.DropIndex("IX_PE_ContentManage_Article_Status_RootNodeID", "PE_ContentManage_Article");

            migrationBuilder.DropIndex("IX_PE_ContentManage_Archive_Status_BelongSiteId", "PE_ContentManage_Archive");

            migrationBuilder.DropIndex("IX_PE_ContentManage_Archive_Status_MasterNodeID", "PE_ContentManage_Archive");

            migrationBuilder.DropIndex("IX_PE_ContentManage_Archive_Status_NodeID", "PE_ContentManage_Archive");

            // After this last drop, the six tables are back to the index set they had before Up
            // ran.
            migrationBuilder.DropIndex("IX_PE_ContentManage_Archive_Status_RootNodeID", "PE_ContentManage_Archive");
        }
    }
}
