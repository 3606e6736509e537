/*
 * Extends the content-management schema and fills the new data from existing rows, using
 * PostgreSQL-specific SQL through Npgsql. Up adds comment-review columns, node-hierarchy shortcut
 * columns and status-backup columns, creates a field permission table and two per-node pending
 * flag tables, then backfills them with raw SQL. The steps must run in the order written: each
 * column or table is created before any raw SQL that reads or writes it, and
 * AnyPendingAuditComment is filled before the comment flag table is seeded from it. The node tree
 * is read as a nested set, where a node's ancestors are nodes of the same site whose Left is not
 * greater and whose Right is not smaller than its own. Each flag table is built in four steps:
 * insert, dedupe to the lowest Id per NodeId, copy the flag up to every ancestor, then dedupe
 * again.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using DradeZo.Modules.ContentManage.Data;

namespace DradeZo.Modules.ContentManage.Migrations.HighGoMigrations
{
    [DbContext(typeof(ContentManageHighGoDbContext))]
    [Migration("20220519063644_UpV11000_V12000")]
    public partial class UpV11000_V12000 : Migration
    {
        /// <summary>
        /// Runs every schema change and backfill in sequence. The raw SQL blocks rely on columns
        /// and tables added by earlier calls, so moving one of them above the call that creates its
        /// column or table would make that statement fail.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // All four review columns are nullable, so existing comment rows get NULL and no
            // default is written. AdministratorId is later indexed and tied to
            // PE_Common_Administrator by a foreign key.
            migrationBuilder.AddColumn<int>(
                name: "AdministratorId",
                table: "PE_ContentManage_ArticleComment",
                nullable: true,
                comment: "审核人Id，管理员Id。");

            // Nullable, with a 100 character limit. No statement in this migration writes it, so
            // it stays NULL on existing rows.
            migrationBuilder.AddColumn<string>(
                name: "AdministratorNickName",
                table: "PE_ContentManage_ArticleComment",
                maxLength: 100,
                nullable: true,
                comment: "审核人昵称，管理员昵称");

            // A length of 46 holds the longest textual IPv6 form, including one with an embedded
            // IPv4 tail, so either address family fits.
            migrationBuilder.AddColumn<string>(
                name: "AuditIP",
                table: "PE_ContentManage_ArticleComment",
                maxLength: 46,
                nullable: true,
                comment: "审核人IP");

            // Nullable timestamp that is never backfilled here, so comments already in the table
            // keep NULL.
            migrationBuilder.AddColumn<System.DateTime>(
                name: "AuditTime",
                table: "PE_ContentManage_ArticleComment",
                nullable: true,
                comment: "审核时间");

            // Not nullable, so the default false is written to every existing article. A raw SQL
            // statement further down then sets it to true where a pending comment exists.
            migrationBuilder.AddColumn<bool>(
                name: "AnyPendingAuditComment",
                table: "PE_ContentManage_Article",
                nullable: false,
                defaultValue: false,
                comment: "是否有待审核评论");

            // Left NULL here and filled later from the newest comment CreateTime per article.
            // Articles with no comments, or with EnabledComment false, keep NULL.
            migrationBuilder.AddColumn<System.DateTime>(
                name: "LatestCommentTime",
                table: "PE_ContentManage_Article",
                nullable: true,
                comment: "最新评论时间");

            // Index on the new reviewer column, created before the foreign key that references the
            // same column.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_ArticleComment_AdministratorId",
                table: "PE_ContentManage_ArticleComment",
                column: "AdministratorId");

            // Restrict blocks deleting an administrator who is still referenced by a comment. Rows
            // whose AdministratorId is NULL are not checked against the principal table. The key
            // name, including its trailing ~, is used exactly as written.
            migrationBuilder.AddForeignKey(
                name: "FK_PE_ContentManage_ArticleComment_PE_Common_Administrator_Adm~",
                table: "PE_ContentManage_ArticleComment",
                column: "AdministratorId",
                principalTable: "PE_Common_Administrator",
                principalColumn: "AdministratorId",
                onDelete: ReferentialAction.Restrict);

            // Not nullable with default 0, so every existing site configuration row receives 0 as
            // its editor type.
            migrationBuilder.AddColumn<int>(
                name: "UserContributeEditorType",
                table: "PE_ContentManage_SiteContentManageConfig",
                nullable: false,
                defaultValue: 0,
                comment: "用户投稿编辑器类型");

            // New table that links a content mold, and optionally an extend field, to a role flags
            // string. No backfill statement below touches it, so it starts empty.
            migrationBuilder.CreateTable(
                name: "PE_ContentManage_FieldUserPermission",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false, comment: "ID")
                        .Annotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    MoldId = table.Column<int>(nullable: false),
                    UserRoleFlagsBit = table.Column<string>(nullable: true),
                    ExtendFieldId = table.Column<int>(nullable: true)
                },
                constraints: table =>
                {
                    // Id is an identity column generated by default, so inserts may omit it and
                    // the database numbers the rows.
                    table.PrimaryKey("PK_PE_ContentManage_FieldUserPermission", x => x.Id);
                    // ExtendFieldId is nullable and uses Restrict: an extend field still
                    // referenced here cannot be deleted, while rows holding NULL are not
                    // constrained.
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_FieldUserPermission_PE_ContentManage_Conte~",
                        column: x => x.ExtendFieldId,
                        principalTable: "PE_ContentManage_ContentExtendField",
                        principalColumn: "ExtendFieldId",
                        onDelete: ReferentialAction.Restrict);
                    // Cascade means deleting a content mold also deletes its permission rows,
                    // unlike the Restrict rule on the extend field.
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_FieldUserPermission_PE_ContentManage_Cont~1",
                        column: x => x.MoldId,
                        principalTable: "PE_ContentManage_ContentMold",
                        principalColumn: "MoldId",
                        onDelete: ReferentialAction.Cascade);
                });

            // Index on ExtendFieldId, so the Restrict check on a deleted extend field can find
            // referencing rows without scanning the whole table.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_FieldUserPermission_ExtendFieldId",
                table: "PE_ContentManage_FieldUserPermission",
                column: "ExtendFieldId");

            // Index on MoldId, which serves the cascading delete from the content mold table in
            // the same way.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_FieldUserPermission_MoldId",
                table: "PE_ContentManage_FieldUserPermission",
                column: "MoldId");

            // Each of the six content tables gets a nullable MasterNodeID and RootNodeID. Both
            // stay NULL until the DO block below fills them from the node tree.
            migrationBuilder.AddColumn<int>(
                name: "MasterNodeID",
                table: "PE_ContentManage_Video",
                nullable: true,
                comment: "二级节点Id");

            // RootNodeID, like MasterNodeID, is a plain nullable int with no foreign key to the
            // node table, so the database does not check that the node exists.
            migrationBuilder.AddColumn<int>(
                name: "RootNodeID",
                table: "PE_ContentManage_Video",
                nullable: true,
                comment: "一级节点Id");

            migrationBuilder.AddColumn<int>(
                name: "MasterNodeID",
                table: "PE_ContentManage_PublicInformation",
                nullable: true,
                comment: "二级节点Id");

            migrationBuilder.AddColumn<int>(
                name: "RootNodeID",
                table: "PE_ContentManage_PublicInformation",
                nullable: true,
                comment: "一级节点Id");

            migrationBuilder.AddColumn<int>(
                name: "MasterNodeID",
                table: "PE_ContentManage_Photo",
                nullable: true,
                comment: "二级节点Id");

            migrationBuilder.AddColumn<int>(
                name: "RootNodeID",
                table: "PE_ContentManage_Photo",
                nullable: true,
                comment: "一级节点Id");

            migrationBuilder.AddColumn<int>(
                name: "MasterNodeID",
                table: "PE_ContentManage_Content",
                nullable: true,
                comment: "二级节点Id");

            migrationBuilder.AddColumn<int>(
                name: "RootNodeID",
                table: "PE_ContentManage_Content",
                nullable: true,
                comment: "一级节点Id");

            // Article gets the same pair of columns. The backfill updates all six tables with
            // matching statements, so a table left out here would make the DO block fail.
            migrationBuilder.AddColumn<int>(
                name: "MasterNodeID",
                table: "PE_ContentManage_Article",
                nullable: true,
                comment: "二级节点Id");

            migrationBuilder.AddColumn<int>(
                name: "RootNodeID",
                table: "PE_ContentManage_Article",
                nullable: true,
                comment: "一级节点Id");

            migrationBuilder.AddColumn<int>(
                name: "MasterNodeID",
                table: "PE_ContentManage_Archive",
                nullable: true,
                comment: "二级节点Id");

            migrationBuilder.AddColumn<int>(
                name: "RootNodeID",
                table: "PE_ContentManage_Archive",
                nullable: true,
                comment: "一级节点Id");

            // Backfills RootNodeID and MasterNodeID in all six content tables, walking nodes in
            // NodeId order. Ancestors are same-site nodes with Left <= and Right >= the node's
            // own, so a node matches itself. Depth 0 sets RootNodeID to the node's own id. Deeper
            // nodes take the depth-0 ancestor as root and the depth-1 ancestor as master. Only
            // NULL columns are written. Values are reset each pass, so a missing depth-1 ancestor
            // yields 0 rather than the previous node's value. Example: node 7 (Left 4, Right 5,
            // Depth 2) under node 3 (2, 7, Depth 1) under node 1 (1, 10, Depth 0) gets root 1,
            // master 3.
            migrationBuilder.Sql(@"DO $$
DECLARE
            	nodeIdVal INTEGER := 0;
            	siteIdVal INTEGER := 0;
            	leftVal INTEGER := 0;
            	rightVal INTEGER := 0;
            	depthVal INTEGER := 0;
            	rootNodeIDVal INTEGER := 0;
            	masterNodeIDVal INTEGER := 0;
                nodeCursor cursor FOR  SELECT ""NodeId"" FROM ""PE_ContentManage_Node"" ORDER BY ""NodeId"" ASC;
            BEGIN
                  OPEN nodeCursor;
                  loop
                  FETCH nodeCursor INTO nodeIdVal; --赋值给游标
                  EXIT WHEN NOT FOUND;
                  		leftVal := (SELECT ""Left"" FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = nodeIdVal LIMIT 1);
            				rightVal := (SELECT ""Right"" FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = nodeIdVal LIMIT 1);
            				depthVal := (SELECT ""Depth""  FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = nodeIdVal LIMIT 1);
            				siteIdVal := (SELECT ""SiteId""  FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = nodeIdVal LIMIT 1);
            				rootNodeIDVal := (SELECT ""NodeId""  FROM ""PE_ContentManage_Node"" WHERE ""Left"" <= leftVal AND ""Right"" >= rightVal AND ""Depth"" = 0 AND ""SiteId"" = siteIdVal);
            				IF EXISTS(SELECT ""NodeId"" FROM ""PE_ContentManage_Node"" WHERE ""Left"" <= leftVal AND ""Right"" >= rightVal AND ""Depth"" = 1 AND ""SiteId"" = siteIdVal LIMIT 1) THEN
            					masterNodeIDVal := (SELECT ""NodeId"" FROM ""PE_ContentManage_Node"" WHERE ""Left"" <= leftVal AND ""Right"" >= rightVal AND ""Depth"" = 1 AND ""SiteId"" = siteIdVal LIMIT 1);
            				END IF;
            				IF depthVal = 0 THEN
            					UPDATE ""PE_ContentManage_Article"" SET ""RootNodeID"" = ""NodeId"" WHERE ""NodeId"" = nodeIdVal AND ""RootNodeID"" IS NULL;
            					UPDATE ""PE_ContentManage_Content"" SET ""RootNodeID"" = ""NodeId"" WHERE ""NodeId"" = nodeIdVal AND ""RootNodeID"" IS NULL;
            					UPDATE ""PE_ContentManage_Photo"" SET ""RootNodeID"" = ""NodeId"" WHERE ""NodeId"" = nodeIdVal AND ""RootNodeID"" IS NULL;
            					UPDATE ""PE_ContentManage_Video"" SET ""RootNodeID"" = ""NodeId"" WHERE ""NodeId"" = nodeIdVal AND ""RootNodeID"" IS NULL;
            					UPDATE ""PE_ContentManage_PublicInformation"" SET ""RootNodeID"" = ""NodeId"" WHERE ""NodeId"" = nodeIdVal AND ""RootNodeID"" IS NULL;
            					UPDATE ""PE_ContentManage_Archive"" SET ""RootNodeID"" = ""NodeId"" WHERE ""NodeId"" = nodeIdVal AND ""RootNodeID"" IS NULL;
            				end if;
            				IF depthVal >= 1 THEN
            					UPDATE ""PE_ContentManage_Article"" SET ""RootNodeID"" = rootNodeIDVal WHERE ""NodeId"" = nodeIdVal AND ""RootNodeID"" IS NULL;
            					UPDATE ""PE_ContentManage_Content"" SET ""RootNodeID"" = rootNodeIDVal WHERE ""NodeId"" = nodeIdVal AND ""RootNodeID"" IS NULL;
            					UPDATE ""PE_ContentManage_Photo"" SET ""RootNodeID"" = rootNodeIDVal WHERE ""NodeId"" = nodeIdVal AND ""RootNodeID"" IS NULL;
            					UPDATE ""PE_ContentManage_Video"" SET ""RootNodeID"" = rootNodeIDVal WHERE ""NodeId"" = nodeIdVal AND ""RootNodeID"" IS NULL;
            					UPDATE ""PE_ContentManage_PublicInformation"" SET ""RootNodeID"" = rootNodeIDVal WHERE ""NodeId"" = nodeIdVal AND ""RootNodeID"" IS NULL;
            					UPDATE ""PE_ContentManage_Archive"" SET ""RootNodeID"" = rootNodeIDVal WHERE ""NodeId"" = nodeIdVal AND ""RootNodeID"" IS NULL;
            					UPDATE ""PE_ContentManage_Article"" SET ""MasterNodeID"" = masterNodeIDVal WHERE ""NodeId"" = nodeIdVal AND ""MasterNodeID"" IS NULL;
            					UPDATE ""PE_ContentManage_Content"" SET ""MasterNodeID"" = masterNodeIDVal WHERE ""NodeId"" = nodeIdVal AND ""MasterNodeID"" IS NULL;
            					UPDATE ""PE_ContentManage_Photo"" SET ""MasterNodeID"" = masterNodeIDVal WHERE ""NodeId"" = nodeIdVal AND ""MasterNodeID"" IS NULL;
            					UPDATE ""PE_ContentManage_Video"" SET ""MasterNodeID"" = masterNodeIDVal WHERE ""NodeId"" = nodeIdVal AND ""MasterNodeID"" IS NULL;
            					UPDATE ""PE_ContentManage_PublicInformation"" SET ""MasterNodeID"" = masterNodeIDVal WHERE ""NodeId"" = nodeIdVal AND ""MasterNodeID"" IS NULL;
            					UPDATE ""PE_ContentManage_Archive"" SET ""MasterNodeID"" = masterNodeIDVal WHERE ""NodeId"" = nodeIdVal AND ""MasterNodeID"" IS NULL;
            				END IF;
            			leftVal := 0;
            			rightVal := 0;
            			depthVal := 0;
            			rootNodeIDVal := 0;
            			masterNodeIDVal := 0;

                  END loop;
                  CLOSE nodeCursor; --关闭游标
            END;
$$            ");

            // Per-node flag for pending content. NodeId and SiteId have no foreign key, so the
            // database does not check that the node or site exists.
            migrationBuilder.CreateTable(
                name: "PE_ContentManage_NodeExistsPendingAudit",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false, comment: "ID")
                        .Annotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    NodeId = table.Column<int>(nullable: false),
                    SiteId = table.Column<int>(nullable: false, comment: "所属站点Id"),
                    ExistsPendingAudit = table.Column<bool>(nullable: false, comment: "是否有待审核数据")
                },
                constraints: table =>
                {
                    // Identity Id. The dedupe statements below keep the row with the smallest Id
                    // for each NodeId, so Id order decides which duplicate survives.
                    table.PrimaryKey("PK_PE_ContentManage_NodeExistsPendingAudit", x => x.Id);
                });

            // Same layout as the table above, but it records nodes with pending comments rather
            // than pending content.
            migrationBuilder.CreateTable(
                name: "PE_ContentManage_NodeExistsPendingAuditComment",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false, comment: "ID")
                        .Annotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    NodeId = table.Column<int>(nullable: false),
                    SiteId = table.Column<int>(nullable: false, comment: "所属站点Id"),
                    ExistsPendingAuditComment = table.Column<bool>(nullable: false, comment: "是否有待审核数据")
                },
                constraints: table =>
                {
                    // Identity Id again. The comment dedupe statements also keep the smallest Id
                    // per NodeId.
                    table.PrimaryKey("PK_PE_ContentManage_NodeExistsPendingAuditComment", x => x.Id);
                });

            // Indexes on NodeId and SiteId for both flag tables. The dedupe statements group by
            // NodeId, and the ancestor loops read the tables in NodeId order.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_NodeExistsPendingAudit_NodeId",
                table: "PE_ContentManage_NodeExistsPendingAudit",
                column: "NodeId");

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_NodeExistsPendingAudit_SiteId",
                table: "PE_ContentManage_NodeExistsPendingAudit",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_NodeExistsPendingAuditComment_NodeId",
                table: "PE_ContentManage_NodeExistsPendingAuditComment",
                column: "NodeId");

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_NodeExistsPendingAuditComment_SiteId",
                table: "PE_ContentManage_NodeExistsPendingAuditComment",
                column: "SiteId");

            // Status 0 is the comment state treated as pending here. Only articles with
            // EnabledComment true are flagged; all others keep the false default written when the
            // column was added.
            migrationBuilder.Sql("update \"PE_ContentManage_Article\" set \"AnyPendingAuditComment\" = true  where \"EnabledComment\" = true and \"ContentId\" in (select \"SourceId\" from \"PE_ContentManage_ArticleComment\" where \"Status\" = 0);");

            // Groups comments by SourceId and takes the newest CreateTime, matching SourceId to
            // the article's ContentId. Example: comments created at 09:00 and 11:30 for one
            // article give it a LatestCommentTime of 11:30.
            migrationBuilder.Sql("update \"PE_ContentManage_Article\"  set \"LatestCommentTime\" = \"t\".\"CreateTime\" from ( select \"SourceId\", max(\"CreateTime\") as \"CreateTime\" from \"PE_ContentManage_ArticleComment\" group by \"SourceId\" ) \"t\" where \"PE_ContentManage_Article\".\"EnabledComment\" = true and \"PE_ContentManage_Article\".\"ContentId\" = \"t\".\"SourceId\" ;");

            // Seeds one row per flagged article, so a node holding three such articles gets three
            // identical rows. SiteId is taken from the node, not from the article.
            migrationBuilder.Sql("insert into \"PE_ContentManage_NodeExistsPendingAuditComment\"  (\"NodeId\", \"SiteId\", \"ExistsPendingAuditComment\")  select \"a\".\"NodeId\",\"b\".\"SiteId\",true from \"PE_ContentManage_Article\" \"a\" inner join \"PE_ContentManage_Node\" \"b\" on \"a\".\"NodeId\" = \"b\".\"NodeId\" where \"a\".\"AnyPendingAuditComment\" = true;");

            // Keeps the row with the smallest Id for each NodeId and deletes the rest. Example:
            // rows with Ids 4, 9 and 12 for node 5 leave only Id 4. This runs before the ancestor
            // loop, so the loop's cursor sees each seeded node once.
            migrationBuilder.Sql("  delete from \"PE_ContentManage_NodeExistsPendingAuditComment\" where \"Id\" not in (select \"dt\".\"id\" from (select min(\"Id\") as \"id\" from \"PE_ContentManage_NodeExistsPendingAuditComment\" group by \"NodeId\") \"dt\");");

            // For each flagged node, inserts a row for every same-site node whose Left and Right
            // enclose it and whose NodeStatus is not 0. This carries the flag up to all ancestors
            // and re-adds the node itself. Unquoted PL/pgSQL identifiers are case-insensitive, so
            // nodeIdVal and NodeIdVal name one variable. Ancestors with NodeStatus 0 get no row
            // from this block.
            migrationBuilder.Sql(@"DO $$
DECLARE
            	NodeIdVal INTEGER := 0;
            	LeftVal INTEGER := 0;
            	RightVal INTEGER := 0;
            	SiteIdVal INTEGER :=0;
                nodeCursor cursor FOR  SELECT ""NodeId"" FROM ""PE_ContentManage_NodeExistsPendingAuditComment"" ORDER BY ""NodeId"" ASC;
            BEGIN
                OPEN nodeCursor;
                        LOOP
                  FETCH nodeCursor INTO nodeIdVal;
                  EXIT WHEN NOT FOUND;
                        SELECT ""Left"" INTO LeftVal FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = NodeIdVal LIMIT 1;
                        SELECT ""Right"" INTO RightVal FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = NodeIdVal LIMIT 1;
                        SELECT ""SiteId"" INTO SiteIdVal FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = NodeIdVal LIMIT 1;
                        INSERT INTO ""PE_ContentManage_NodeExistsPendingAuditComment""(""NodeId"", ""SiteId"", ""ExistsPendingAuditComment"")
                    	SELECT ""NodeId"", ""SiteId"", TRUE FROM ""PE_ContentManage_Node"" WHERE ""NodeStatus"" != 0 and ""Left"" <= LeftVal and ""Right"" >= RightVal and ""SiteId"" = SiteIdVal;
                    	LeftVal:= 0;
                    	RightVal:= 0;
                    	SiteIdVal:= 0;
                  END loop;
                  CLOSE nodeCursor;
            END;
$$ ");

            // The ancestor loop leaves duplicates, one per flagged descendant plus each node's own
            // copy, so the same dedupe runs again and leaves one row per NodeId.
            migrationBuilder.Sql("  delete from \"PE_ContentManage_NodeExistsPendingAuditComment\" where \"Id\" not in (select \"dt\".\"id\" from (select min(\"Id\") as \"id\" from \"PE_ContentManage_NodeExistsPendingAuditComment\" group by \"NodeId\") \"dt\");");

            // Seeds the content flag table from each content table where Status is 0. Rows repeat
            // per item and per table until the dedupe below removes them.
            migrationBuilder.Sql(" insert into \"PE_ContentManage_NodeExistsPendingAudit\"   (\"NodeId\",\"SiteId\",\"ExistsPendingAudit\") \r\nselect \"a\".\"NodeId\",\"b\".\"SiteId\",true from \"PE_ContentManage_Article\" \"a\" inner join \"PE_ContentManage_Node\" \"b\" on \"a\".\"NodeId\" = \"b\".\"NodeId\" where \"a\".\"Status\" = 0;");

            // Photo items pending review add rows the same way. A node holding both a pending
            // article and a pending photo gets two rows at this point.
            migrationBuilder.Sql(" insert into \"PE_ContentManage_NodeExistsPendingAudit\"   (\"NodeId\",\"SiteId\",\"ExistsPendingAudit\") \r\nselect \"a\".\"NodeId\",\"b\".\"SiteId\",true from \"PE_ContentManage_Photo\" \"a\" inner join \"PE_ContentManage_Node\" \"b\" on \"a\".\"NodeId\" = \"b\".\"NodeId\" where \"a\".\"Status\" = 0;");

            migrationBuilder.Sql(" insert into \"PE_ContentManage_NodeExistsPendingAudit\"   (\"NodeId\",\"SiteId\",\"ExistsPendingAudit\") \r\nselect \"a\".\"NodeId\",\"b\".\"SiteId\",true from \"PE_ContentManage_Video\" \"a\" inner join \"PE_ContentManage_Node\" \"b\" on \"a\".\"NodeId\" = \"b\".\"NodeId\" where \"a\".\"Status\" = 0;");

            // Content rows use the same Status 0 test and the same join to read the node's SiteId.
            migrationBuilder.Sql(" insert into \"PE_ContentManage_NodeExistsPendingAudit\"   (\"NodeId\",\"SiteId\",\"ExistsPendingAudit\") \r\nselect \"a\".\"NodeId\",\"b\".\"SiteId\",true from \"PE_ContentManage_Content\" \"a\" inner join \"PE_ContentManage_Node\" \"b\" on \"a\".\"NodeId\" = \"b\".\"NodeId\" where \"a\".\"Status\" = 0;");

            migrationBuilder.Sql(" insert into \"PE_ContentManage_NodeExistsPendingAudit\"   (\"NodeId\",\"SiteId\",\"ExistsPendingAudit\") \r\nselect \"a\".\"NodeId\",\"b\".\"SiteId\",true from \"PE_ContentManage_PublicInformation\" \"a\" inner join \"PE_ContentManage_Node\" \"b\" on \"a\".\"NodeId\" = \"b\".\"NodeId\" where \"a\".\"Status\" = 0;");

            // Archive is the last of the six sources. All six must be seeded before the dedupe and
            // the ancestor loop, or pending nodes from a later source would not be carried up to
            // their ancestors.
            migrationBuilder.Sql(" insert into \"PE_ContentManage_NodeExistsPendingAudit\"   (\"NodeId\",\"SiteId\",\"ExistsPendingAudit\") \r\nselect \"a\".\"NodeId\",\"b\".\"SiteId\",true from \"PE_ContentManage_Archive\" \"a\" inner join \"PE_ContentManage_Node\" \"b\" on \"a\".\"NodeId\" = \"b\".\"NodeId\" where \"a\".\"Status\" = 0;");

            // Same dedupe as for comments: the smallest Id per NodeId survives, so the loop below
            // visits each pending node once.
            migrationBuilder.Sql("  delete from \"PE_ContentManage_NodeExistsPendingAudit\" where \"Id\" not in (select \"dt\".\"id\" from (select min(\"Id\") as \"id\" from \"PE_ContentManage_NodeExistsPendingAudit\" group by \"NodeId\") \"dt\");");

            // Same ancestor propagation as the comment block, applied to the content flag table.
            // Nodes whose NodeStatus is 0 are again skipped as ancestors.
            migrationBuilder.Sql(@"DO $$
DECLARE
            	NodeIdVal INTEGER := 0;
            	LeftVal INTEGER := 0;
            	RightVal INTEGER := 0;
            	SiteIdVal INTEGER :=0;
                nodeCursor cursor FOR  SELECT ""NodeId"" FROM ""PE_ContentManage_NodeExistsPendingAudit"" ORDER BY ""NodeId"" ASC;
            BEGIN
                OPEN nodeCursor;
                        LOOP
                  FETCH nodeCursor INTO nodeIdVal;
                  EXIT WHEN NOT FOUND;
                        SELECT ""Left"" INTO LeftVal FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = NodeIdVal LIMIT 1;
                        SELECT ""Right"" INTO RightVal FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = NodeIdVal LIMIT 1;
                        SELECT ""SiteId"" INTO SiteIdVal FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = NodeIdVal LIMIT 1;
                        INSERT INTO ""PE_ContentManage_NodeExistsPendingAudit""(""NodeId"", ""SiteId"", ""ExistsPendingAudit"")
                    	SELECT ""NodeId"", ""SiteId"", TRUE FROM ""PE_ContentManage_Node"" WHERE ""NodeStatus"" != 0 and ""Left"" <= LeftVal and ""Right"" >= RightVal and ""SiteId"" = SiteIdVal;
                    	LeftVal:= 0;
                    	RightVal:= 0;
                    	SiteIdVal:= 0;
                  END loop;
                  CLOSE nodeCursor;
            END;
$$ ");

            // Final dedupe. After it, each NodeId appears at most once in the content flag table.
            migrationBuilder.Sql("  delete from \"PE_ContentManage_NodeExistsPendingAudit\" where \"Id\" not in (select \"dt\".\"id\" from (select min(\"Id\") as \"id\" from \"PE_ContentManage_NodeExistsPendingAudit\" group by \"NodeId\") \"dt\");");

            // Not nullable with default true, so every existing node permits changes to content
            // that has already passed review.
            migrationBuilder.AddColumn<bool>(
                name: "EnableModifyAfterAudit",
                table: "PE_ContentManage_Node",
                nullable: false,
                defaultValue: true,
                comment: "是否允许修改已经审核通过的内容");

            // LastStatus is nullable on all six content tables, and LastNodeStatus is nullable on
            // the node table. Nothing is backfilled, so all of them start as NULL.
            migrationBuilder.AddColumn<int>(
                name: "LastStatus",
                table: "PE_ContentManage_Video",
                nullable: true,
                comment: "节点关闭前审核状态");

            migrationBuilder.AddColumn<int>(
                name: "LastStatus",
                table: "PE_ContentManage_PublicInformation",
                nullable: true,
                comment: "节点关闭前审核状态");

            migrationBuilder.AddColumn<int>(
                name: "LastStatus",
                table: "PE_ContentManage_Photo",
                nullable: true,
                comment: "节点关闭前审核状态");

            // The node table gets its own LastNodeStatus column, added in the same series as the
            // LastStatus columns on content rows.
            migrationBuilder.AddColumn<int>(
                name: "LastNodeStatus",
                table: "PE_ContentManage_Node",
                nullable: true,
                comment: "节点状态");

            migrationBuilder.AddColumn<int>(
                name: "LastStatus",
                table: "PE_ContentManage_Content",
                nullable: true,
                comment: "节点关闭前审核状态");

            migrationBuilder.AddColumn<int>(
                name: "LastStatus",
                table: "PE_ContentManage_Article",
                nullable: true,
                comment: "节点关闭前审核状态");

            migrationBuilder.AddColumn<int>(
                name: "LastStatus",
                table: "PE_ContentManage_Archive",
                nullable: true,
                comment: "节点关闭前审核状态");

            // Single-column indexes are added on every new LastStatus column and on
            // LastNodeStatus.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Video_LastStatus",
                table: "PE_ContentManage_Video",
                column: "LastStatus");

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_PublicInformation_LastStatus",
                table: "PE_ContentManage_PublicInformation",
                column: "LastStatus");

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Photo_LastStatus",
                table: "PE_ContentManage_Photo",
                column: "LastStatus");

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Node_LastNodeStatus",
                table: "PE_ContentManage_Node",
                column: "LastNodeStatus");

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Content_LastStatus",
                table: "PE_ContentManage_Content",
                column: "LastStatus");

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Article_LastStatus",
                table: "PE_ContentManage_Article",
                column: "LastStatus");

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Archive_LastStatus",
                table: "PE_ContentManage_Archive",
                column: "LastStatus");

            // The root and master columns are indexed after the backfill, so the UPDATE statements
            // above ran without maintaining these indexes.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Video_MasterNodeID",
                table: "PE_ContentManage_Video",
                column: "MasterNodeID");

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Video_RootNodeID",
                table: "PE_ContentManage_Video",
                column: "RootNodeID");

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_PublicInformation_MasterNodeID",
                table: "PE_ContentManage_PublicInformation",
                column: "MasterNodeID");

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_PublicInformation_RootNodeID",
                table: "PE_ContentManage_PublicInformation",
                column: "RootNodeID");

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Photo_MasterNodeID",
                table: "PE_ContentManage_Photo",
                column: "MasterNodeID");

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Photo_RootNodeID",
                table: "PE_ContentManage_Photo",
                column: "RootNodeID");

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Content_MasterNodeID",
                table: "PE_ContentManage_Content",
                column: "MasterNodeID");

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Content_RootNodeID",
                table: "PE_ContentManage_Content",
                column: "RootNodeID");

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Article_MasterNodeID",
                table: "PE_ContentManage_Article",
                column: "MasterNodeID");

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Article_RootNodeID",
                table: "PE_ContentManage_Article",
                column: "RootNodeID");

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Archive_MasterNodeID",
                table: "PE_ContentManage_Archive",
                column: "MasterNodeID");

            // Archive RootNodeID completes the twelve hierarchy indexes, two for each of the six
            // content tables.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Archive_RootNodeID",
                table: "PE_ContentManage_Archive",
                column: "RootNodeID");
        }
    }
}
