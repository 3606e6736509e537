/*
 * Creates three many-to-many link tables that tie tag ids to specials, articles and photos, each
 * holding only a pair of integer ids. Each pair forms the composite primary key, so the same tag
 * cannot be linked twice to the same item. Both foreign keys in every table cascade, so deleting a
 * tag or its linked item removes the link rows with it. The referenced tables must already exist
 * when these statements run.
 */
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DradeZo.Modules.ContentManage.Migrations.HighGoMigrations
{
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Creates the three tables in sequence; none of them references another, so their relative
        /// order does not matter.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "PE_ContentManage_SpecialTagRelation",
                columns: table => new
                {
                    TagId = table.Column<int>(type: "int", nullable: false),
                    SpecialId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // TagId leads the composite key, so the key's index serves lookups by tag
                    // directly. Lookups by SpecialId alone do not use it as a leading column.
                    table.PrimaryKey("PK_PE_ContentManage_SpecialTagRelation", x => new { x.TagId, x.SpecialId });
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_SpecialTagRelation_PE_ContentManage_Specia~",
                        column: x => x.SpecialId,
                        principalTable: "PE_ContentManage_Special",
                        principalColumn: "SpecialId",
                        onDelete: ReferentialAction.Cascade);
                    // The two constraint names differ only in their endings (~ and ~1); any rename
                    // must keep them distinct within the schema.
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_SpecialTagRelation_PE_ContentManage_Speci~1",
                        column: x => x.TagId,
                        principalTable: "PE_ContentManage_SpecialTag",
                        principalColumn: "TagId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "PE_ContentManage_ArticleTagRelation",
                columns: table => new
                {
                    TagId = table.Column<int>(type: "int", nullable: false),
                    ContentId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // A second insert of an existing pair, for example TagId 3 with ContentId 10,
                    // is rejected by this key.
                    table.PrimaryKey("PK_PE_ContentManage_ArticleTagRelation", x => new { x.TagId, x.ContentId });
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_ArticleTagRelation_PE_ContentManage_Articl~",
                        column: x => x.ContentId,
                        principalTable: "PE_ContentManage_Article",
                        principalColumn: "ContentId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_ArticleTagRelation_PE_ContentManage_Artic~1",
                        column: x => x.TagId,
                        principalTable: "PE_ContentManage_ArticleTag",
                        principalColumn: "TagId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "PE_ContentManage_PhotoTagRelation",
                columns: table => new
                {
                    TagId = table.Column<int>(type: "int", nullable: false),
                    ContentId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The photo table uses the same shape as the article table: TagId first, then
                    // ContentId.
                    table.PrimaryKey("PK_PE_ContentManage_PhotoTagRelation", x => new { x.TagId, x.ContentId });
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_PhotoTagRelation_PE_ContentManage_Photo_Co~",
                        column: x => x.ContentId,
                        principalTable: "PE_ContentManage_Photo",
                        principalColumn: "ContentId",
                        onDelete: ReferentialAction.Cascade);
                    // The cascade on TagId means deleting one photo tag removes every link row
                    // that names it, for all photos.
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_PhotoTagRelation_PE_ContentManage_PhotoTag~",
                        column: x => x.TagId,
                        principalTable: "PE_ContentManage_PhotoTag",
                        principalColumn: "TagId",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
