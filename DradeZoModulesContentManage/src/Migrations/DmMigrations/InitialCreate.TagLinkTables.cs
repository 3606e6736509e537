/*
 * Creates three join tables that link tag rows to special, article and photo rows in many-to-many
 * pairs, one table per content kind. Each table has two non-null int columns and a composite
 * primary key over both. Each column has a foreign key with cascade delete to its own parent
 * table. The migration is bound to ContentManageDmDbContext, so it runs against that context's
 * database.
 */
using DradeZo.Modules.ContentManage.Data;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DradeZo.Modules.ContentManage.Migrations.DmMigrations
{
    [DbContext(typeof(ContentManageDmDbContext))]
    [Migration("20210311060335_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// The six foreign keys point at special, article, photo and tag tables that this method
        /// does not create, so those tables must already exist when it runs or the constraint
        /// creation fails.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each row links one TagId to one SpecialId; neither column accepts null, so a
            // half-filled link cannot be stored.
            migrationBuilder.CreateTable(
                name: "PE_ContentManage_SpecialTagRelation",
                columns: table => new
                {
                    TagId = table.Column<int>(nullable: false),
                    SpecialId = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // The key order is TagId then SpecialId, so inserting the pair tag 5 and
                    // special 9 twice is rejected, while tag 5 with special 10 is accepted.
                    table.PrimaryKey("PK_PE_ContentManage_SpecialTagRelation", x => new { x.TagId, x.SpecialId });
                    // Deleting a special removes every link row that names it, but leaves the tags
                    // themselves in place.
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_SpecialTagRelation_PE_ContentManage_Special_SpecialId",
                        column: x => x.SpecialId,
                        principalTable: "PE_ContentManage_Special",
                        principalColumn: "SpecialId",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a tag removes its link rows in the same way, and the specials stay
                    // untouched.
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_SpecialTagRelation_PE_ContentManage_SpecialTag_TagId",
                        column: x => x.TagId,
                        principalTable: "PE_ContentManage_SpecialTag",
                        principalColumn: "TagId",
                        onDelete: ReferentialAction.Cascade);
                });

            // Articles are linked through ContentId rather than an article-specific column, and
            // the key and cascade rules mirror the special table above.
            migrationBuilder.CreateTable(
                name: "PE_ContentManage_ArticleTagRelation",
                columns: table => new
                {
                    TagId = table.Column<int>(nullable: false),
                    ContentId = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // The composite key stops the same tag from being attached to one article more
                    // than once.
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

            // Photos use the same ContentId layout as articles, but their rows live in a separate
            // table that is tied to the photo and photo tag tables.
            migrationBuilder.CreateTable(
                name: "PE_ContentManage_PhotoTagRelation",
                columns: table => new
                {
                    TagId = table.Column<int>(nullable: false),
                    ContentId = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // Each tag and photo pair can appear only once, and deleting either parent
                    // cascades to its link rows.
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

        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
