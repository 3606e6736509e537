/*
 * Adds three join tables to the initial schema, linking specials, articles and photos to their
 * tags. Each table has two non-null int columns that together form the primary key. Each also has
 * two foreign keys, one to the content row and one to the tag row, both cascading on delete. Every
 * referenced principal table must already exist when these statements run, or creating the foreign
 * keys fails.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DradeZo.Modules.ContentManage.Migrations.KingbaseMigrations
{
    public partial class InitialCreate : Migration
    {
         /// <summary>
         /// Applying the migration runs the three CreateTable calls in order, each emitting one
         /// table together with its constraints.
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
                     // Because the key is the pair (TagId, SpecialId), a tag can be linked to a
                     // given special only once, and inserting the same pair again fails.
                     table.PrimaryKey(
                         "PK_PE_ContentManage_SpecialTagRelation",
                         x => new { x.TagId, x.SpecialId });
                     // Deleting a special cascades to its link rows here. The two foreign key
                     // names differ only in their trailing suffixes, so any rename must keep them
                     // distinct.
                     table.ForeignKey(
                         name: "FK_PE_ContentManage_SpecialTagRelation_PE_ContentManage_Specia~",
                         column: x => x.SpecialId,
                         principalTable: "PE_ContentManage_Special",
                         principalColumn: "SpecialId",
                         onDelete: ReferentialAction.Cascade);
                     // Deleting a tag likewise removes every link row pointing to it.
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
                     ContentId = table.Column<int>(type: "int", nullable: false),
                     TagId = table.Column<int>(type: "int", nullable: false)
                 },
                 constraints: table =>
                 {
                     // TagId leads the key even though ContentId is declared first, so the key's
                     // index is ordered by tag before article.
                     table.PrimaryKey(
                         "PK_PE_ContentManage_ArticleTagRelation",
                         x => new { x.TagId, x.ContentId });
                     // Removing an article deletes its tag links.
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
                     ContentId = table.Column<int>(type: "int", nullable: false),
                     TagId = table.Column<int>(type: "int", nullable: false)
                 },
                 constraints: table =>
                 {
                     // The key follows the same tag-first order as the article links.
                     table.PrimaryKey(
                         "PK_PE_ContentManage_PhotoTagRelation",
                         x => new { x.TagId, x.ContentId });
                     table.ForeignKey(
                         name: "FK_PE_ContentManage_PhotoTagRelation_PE_ContentManage_Photo_Co~",
                         column: x => x.ContentId,
                         principalTable: "PE_ContentManage_Photo",
                         principalColumn: "ContentId",
                         onDelete: ReferentialAction.Cascade);
                     // Removing a photo tag cascades to every photo link that uses it.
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
