/*
 * Builds three join tables that each link a tag to one kind of content: specials, articles and
 * photos. Every table holds only two Guid columns and makes their pair the primary key. Both
 * columns are foreign keys with cascade delete, so a link row disappears when either the tag or
 * the content it joins is removed. The referenced parent tables must already exist when this runs.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DradeZo.Modules.ContentManage.Migrations.MySqlMigrations
{
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Each of the three CreateTable calls stands on its own and does not depend on the others.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                "PE_ContentManage_SpecialTagRelation",
                table => new
                {
                    TagId = table.Column<Guid>(nullable: false),
                    SpecialId = table.Column<Guid>(nullable: false)
                },
                constraints: table =>
                {
                    // The composite key lets a tag attach to many specials and a special carry
                    // many tags, but it rejects a duplicate pair. For example, inserting (tag A,
                    // special S) a second time fails. With TagId as the leading column, the key's
                    // index serves lookups by tag.
                    table.PrimaryKey("PK_PE_ContentManage_SpecialTagRelation", x => new { x.TagId, x.SpecialId });
                    // Deleting a special removes all of its tag links, so no link can point at a
                    // missing special.
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_SpecialTagRelation_PE_ContentManage_Special~",
                        x => x.SpecialId,
                        principalTable: "PE_ContentManage_Special",
                        principalColumn: "SpecialId",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a special tag removes every link to it. The specials themselves are
                    // left untouched.
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_SpecialTagRelation_PE_ContentManage_Specia~1",
                        x => x.TagId,
                        principalTable: "PE_ContentManage_SpecialTag",
                        principalColumn: "TagId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                "PE_ContentManage_ArticleTagRelation",
                table => new
                {
                    TagId = table.Column<Guid>(nullable: false),
                    ContentId = table.Column<Guid>(nullable: false)
                },
                constraints: table =>
                {
                    // This key follows the same pattern, keyed on ContentId instead of SpecialId.
                    // One article can carry each tag only once.
                    table.PrimaryKey("PK_PE_ContentManage_ArticleTagRelation", x => new { x.TagId, x.ContentId });
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_ArticleTagRelation_PE_ContentManage_Article~",
                        x => x.ContentId,
                        principalTable: "PE_ContentManage_Article",
                        principalColumn: "ContentId",
                        onDelete: ReferentialAction.Cascade);
                    // Cascade delete from the article-tag table mirrors the article-side cascade
                    // above it.
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_ArticleTagRelation_PE_ContentManage_Articl~1",
                        x => x.TagId,
                        principalTable: "PE_ContentManage_ArticleTag",
                        principalColumn: "TagId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                "PE_ContentManage_PhotoTagRelation",
                table => new
                {
                    TagId = table.Column<Guid>(nullable: false),
                    ContentId = table.Column<Guid>(nullable: false)
                },
                constraints: table =>
                {
                    // Photo links use the same key shape as article links, with ContentId paired
                    // with TagId.
                    table.PrimaryKey("PK_PE_ContentManage_PhotoTagRelation", x => new { x.TagId, x.ContentId });
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_PhotoTagRelation_PE_ContentManage_Photo_Con~",
                        x => x.ContentId,
                        principalTable: "PE_ContentManage_Photo",
                        principalColumn: "ContentId",
                        onDelete: ReferentialAction.Cascade);
                    // Removing a photo tag clears its links, and the photos themselves stay.
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_PhotoTagRelation_PE_ContentManage_PhotoTag_~",
                        x => x.TagId,
                        principalTable: "PE_ContentManage_PhotoTag",
                        principalColumn: "TagId",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
