using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using DradeZo.Modules.ContentManage.Data;

namespace DradeZo.Modules.ContentManage.Migrations.DmMigrations
{
    [DbContext(typeof(ContentManageDmDbContext))]
    [Migration("20220621084022_UpV12000_V12100")]
    public partial class UpV12000_V12100 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Video_Status_BelongSiteId",
                table: "PE_ContentManage_Video",
                columns: new[] { "Status", "BelongSiteId" });

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Video_Status_MasterNodeID",
                table: "PE_ContentManage_Video",
                columns: new[] { "Status", "MasterNodeID" });

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Video_Status_NodeID",
                table: "PE_ContentManage_Video",
                columns: new[] { "Status", "NodeId" });

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Video_Status_RootNodeID",
                table: "PE_ContentManage_Video",
                columns: new[] { "Status", "RootNodeID" });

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

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Archive_Status_RootNodeID",
                table: "PE_ContentManage_Archive",
                columns: new[] { "Status", "RootNodeID" });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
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

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Archive_Status_BelongSiteId",
                table: "PE_ContentManage_Archive");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Archive_Status_MasterNodeID",
                table: "PE_ContentManage_Archive");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Archive_Status_NodeID",
                table: "PE_ContentManage_Archive");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Archive_Status_RootNodeID",
                table: "PE_ContentManage_Archive");
        }
    }
}
