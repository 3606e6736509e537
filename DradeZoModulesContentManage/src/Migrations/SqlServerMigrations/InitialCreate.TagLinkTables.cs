/*
 * Builds three many-to-many link tables on SQL Server that join tag rows to specials, articles and
 * photos, and removes them again on rollback. Up creates each table with a two-column composite
 * primary key and two cascading foreign keys, and Down drops the same three tables. Every
 * referenced principal table must exist before Up runs, because each foreign key names it.
 */
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DradeZo.Modules.ContentManage.Migrations.SqlServerMigrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each row pairs one tag with one special, and neither column allows null, so a link
            // always names both sides.
            migrationBuilder.CreateTable(
                name: "PE_ContentManage_SpecialTagRelation",
                columns: table => new
                {
                    TagId = table.Column<int>(type: "int", nullable: false),
                    SpecialId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key makes each tag–special pair unique: (TagId 3, SpecialId 7)
                    // can be stored once, while tag 3 may still link to specials 8 and 9. TagId
                    // comes first in the key, so the key's index serves lookups by tag.
                    table.PrimaryKey("PK_PE_ContentManage_SpecialTagRelation", x => new { x.TagId, x.SpecialId });
                    // Deleting a special removes its link rows but leaves the tags themselves in
                    // place.
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_SpecialTagRelation_PE_ContentManage_Special_SpecialId",
                        column: x => x.SpecialId,
                        principalTable: "PE_ContentManage_Special",
                        principalColumn: "SpecialId",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a tag likewise removes only its links, so no link row can point at
                    // a tag that no longer exists.
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_SpecialTagRelation_PE_ContentManage_SpecialTag_TagId",
                        column: x => x.TagId,
                        principalTable: "PE_ContentManage_SpecialTag",
                        principalColumn: "TagId",
                        onDelete: ReferentialAction.Cascade);
                });

            // This table has the same shape as the special links but is keyed on the article's
            // ContentId.
            migrationBuilder.CreateTable(
                name: "PE_ContentManage_ArticleTagRelation",
                columns: table => new
                {
                    TagId = table.Column<int>(type: "int", nullable: false),
                    ContentId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PE_ContentManage_ArticleTagRelation", x => new { x.TagId, x.ContentId });
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_ArticleTagRelation_PE_ContentManage_Article_ContentId",
                        column: x => x.ContentId,
                        principalTable: "PE_ContentManage_Article",
                        principalColumn: "ContentId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_ArticleTagRelation_PE_ContentManage_ArticleTag_TagId",
                        column: x => x.TagId,
                        principalTable: "PE_ContentManage_ArticleTag",
                        principalColumn: "TagId",
                        onDelete: ReferentialAction.Cascade);
                });

            // Photo links mirror the article links, but ContentId here references the photo table,
            // so an equal id in the article table is unrelated.
            migrationBuilder.CreateTable(
                name: "PE_ContentManage_PhotoTagRelation",
                columns: table => new
                {
                    TagId = table.Column<int>(type: "int", nullable: false),
                    ContentId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PE_ContentManage_PhotoTagRelation", x => new { x.TagId, x.ContentId });
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_PhotoTagRelation_PE_ContentManage_Photo_ContentId",
                        column: x => x.ContentId,
                        principalTable: "PE_ContentManage_Photo",
                        principalColumn: "ContentId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_PhotoTagRelation_PE_ContentManage_PhotoTag_TagId",
                        column: x => x.TagId,
                        principalTable: "PE_ContentManage_PhotoTag",
                        principalColumn: "TagId",
                        onDelete: ReferentialAction.Cascade);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // None of these link tables references another, so they can be dropped in any order.
            // They hold this migration's foreign keys, so they must be dropped before any table
            // they point to.
            migrationBuilder.DropTable(
                name: "PE_ContentManage_SpecialTagRelation");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_ArticleTagRelation");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_PhotoTagRelation");
        }
    }
}
