/*
 * Moves the content-manage schema forward by dropping the single-column indexes on ContentId (and
 * NodeId for the node table), then rewrites one literal phrase in the SentToTargetNodeDirectory
 * text of six content tables. Down only recreates those seven indexes as unique; it leaves the
 * rewritten text as it is.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using DradeZo.Modules.ContentManage.Data;

namespace DradeZo.Modules.ContentManage.Migrations.HighGoMigrations
{
	/// <inheritdoc />
	[DbContext(typeof(ContentManageHighGoDbContext))]
	[Migration("20220714060227_UpV12100_V12200")]
	public partial class UpV12100_V12200 : Migration
	{
		/// <inheritdoc />
		protected override void Up(MigrationBuilder migrationBuilder)
		{
			// Indexes are dropped before the data updates, so after Up the tables no longer
			// enforce one row per ContentId or NodeId.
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

			// replace() swaps every occurrence of the first phrase for the second within the
			// value, e.g. 'A选择站群B' becomes 'A本站群B'; a NULL value stays NULL. Only rows whose
			// SiteInterfaceId is NULL are touched, and running it again changes nothing once no
			// occurrence is left.
			migrationBuilder.Sql(
				@"UPDATE ""PE_ContentManage_Archive"" SET ""SentToTargetNodeDirectory"" = replace(""SentToTargetNodeDirectory"", '选择站群', '本站群') WHERE ""SiteInterfaceId"" IS NULL;")
			;
			migrationBuilder.Sql(
				@"UPDATE ""PE_ContentManage_Article"" SET ""SentToTargetNodeDirectory"" = replace(""SentToTargetNodeDirectory"", '选择站群', '本站群') WHERE ""SiteInterfaceId"" IS NULL;")
			;
			migrationBuilder.Sql(
				@"UPDATE ""PE_ContentManage_Content"" SET ""SentToTargetNodeDirectory"" = replace(""SentToTargetNodeDirectory"", '选择站群', '本站群') WHERE ""SiteInterfaceId"" IS NULL;")
			;
			migrationBuilder.Sql(
				@"UPDATE ""PE_ContentManage_Video"" SET ""SentToTargetNodeDirectory"" = replace(""SentToTargetNodeDirectory"", '选择站群', '本站群') WHERE ""SiteInterfaceId"" IS NULL;")
			;
			// The same statement repeats for each of the six tables; the Node table has no such
			// update.
			migrationBuilder.Sql(
				@"UPDATE ""PE_ContentManage_Photo"" SET ""SentToTargetNodeDirectory"" = replace(""SentToTargetNodeDirectory"", '选择站群', '本站群') WHERE ""SiteInterfaceId"" IS NULL;")
			;
			migrationBuilder.Sql(
				@"UPDATE ""PE_ContentManage_PublicInformation"" SET ""SentToTargetNodeDirectory"" = replace(""SentToTargetNodeDirectory"", '选择站群', '本站群') WHERE ""SiteInterfaceId"" IS NULL;")
			;

		}

		/// <inheritdoc />
		protected override void Down(MigrationBuilder migrationBuilder)
		{
			// Each index is rebuilt with unique: true, so Down fails if rows sharing a ContentId
			// or NodeId were written while the indexes were absent.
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

			// The Archive index is recreated last, the reverse of the order Up dropped them in.
			migrationBuilder.CreateIndex(
				name: "IX_PE_ContentManage_Archive_ContentId",
				table: "PE_ContentManage_Archive",
				column: "ContentId",
				unique: true);
		}
	}
}
