/*
 * Upgrades the content module's Kingbase schema by one step and then fills the new columns and
 * tables from existing data with raw SQL. It adds audit columns to article comments, and
 * comment-tracking and tree-position columns to the content tables. It also creates a per-field
 * permission table and two per-node pending-audit tables. Order matters: every column and table
 * must exist before the SQL that fills it, each node-tree DO block reads the nested-set Left,
 * Right, Depth and SiteId columns of PE_ContentManage_Node, and each insert into a pending-audit
 * table is followed by a delete that removes duplicates. The indexes on the new status and node
 * columns are created last, after the data is in place.
 */
using System;
using Kdbndp.EntityFrameworkCore.KingbaseES.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DradeZo.Modules.ContentManage.Migrations.KingbaseMigrations
{
    /// <summary>
    /// The DbContext attribute ties this migration to the Kingbase context. The Migration id is the
    /// key Entity Framework records in its history table, and migrations are applied in the sort
    /// order of these ids.
    /// </summary>
    [DbContext(typeof(Data.ContentManageKingbaseDbContext))]
    [Migration("20220519072159_UpV11000_V12000")]
    public class UpV11000_V12000 : Migration
    {
        /// <summary>
        /// The steps run in the order written. The SQL blocks further down depend on earlier steps:
        /// the DO block needs RootNodeID and MasterNodeID, and the comment backfill needs
        /// AnyPendingAuditComment and LatestCommentTime.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The four comment audit columns are nullable, so existing comments get NULL in all of
            // them and need no default value.
            migrationBuilder.AddColumn<int>(
                name: "AdministratorId",
                table: "PE_ContentManage_ArticleComment",
                nullable: true,
                comment: "审核人Id，管理员Id。");

            migrationBuilder.AddColumn<string>(
                name: "AdministratorNickName",
                table: "PE_ContentManage_ArticleComment",
                maxLength: 100,
                nullable: true,
                comment: "审核人昵称，管理员昵称");

            migrationBuilder.AddColumn<string>(
                name: "AuditIP",
                table: "PE_ContentManage_ArticleComment",
                maxLength: 46,
                nullable: true,
                comment: "审核人IP");

            migrationBuilder.AddColumn<DateTime>(
                name: "AuditTime",
                table: "PE_ContentManage_ArticleComment",
                nullable: true,
                comment: "审核时间");

            // Existing articles start at false here. The SQL update further down then sets this to
            // true only for articles that have comments enabled and have a comment whose Status is
            // 0.
            migrationBuilder.AddColumn<bool>(
                name: "AnyPendingAuditComment",
                table: "PE_ContentManage_Article",
                nullable: false,
                defaultValue: false,
                comment: "是否有待审核评论");

            // LatestCommentTime stays NULL for articles that have no comments or have comments
            // disabled, because the backfill update below only matches those with comments
            // enabled.
            migrationBuilder.AddColumn<DateTime>(
                name: "LatestCommentTime",
                table: "PE_ContentManage_Article",
                nullable: true,
                comment: "最新评论时间");

            // The index on AdministratorId supports the foreign key added next and lookups of
            // comments by administrator.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_ArticleComment_AdministratorId",
                table: "PE_ContentManage_ArticleComment",
                column: "AdministratorId");

            // With Restrict, an administrator row cannot be deleted while any comment still
            // references it. Comments whose AdministratorId is NULL are not constrained.
            migrationBuilder.AddForeignKey(
                name: "FK_PE_ContentManage_ArticleComment_PE_Common_Administrator_Adm~",
                table: "PE_ContentManage_ArticleComment",
                column: "AdministratorId",
                principalTable: "PE_Common_Administrator",
                principalColumn: "AdministratorId",
                onDelete: ReferentialAction.Restrict);

            // The non-null column with default 0 gives every existing site config row the value 0.
            migrationBuilder.AddColumn<int>(
                name: "UserContributeEditorType",
                table: "PE_ContentManage_SiteContentManageConfig",
                nullable: false,
                defaultValue: 0,
                comment: "用户投稿编辑器类型");

            // Each permission row links a content mold to an optional extend field and stores
            // VisibleUserGroup as free text. Id is an identity-by-default column, so the database
            // generates it unless an insert supplies a value.
            migrationBuilder.CreateTable(
                name: "PE_ContentManage_FieldUserPermission",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false, comment: "ID")
                        .Annotation("Kdbndp:ValueGenerationStrategy", KdbndpValueGenerationStrategy.IdentityByDefaultColumn),
                    MoldId = table.Column<int>(nullable: false),
                    VisibleUserGroup = table.Column<string>(nullable: true),
                    ExtendFieldId = table.Column<int>(nullable: true)
                },
                constraints: table =>
                {
                    // The Id column alone is the primary key. Nothing here stops two rows from
                    // having the same MoldId and ExtendFieldId.
                    table.PrimaryKey("PK_PE_ContentManage_FieldUserPermission", x => x.Id);
                    // ExtendFieldId is nullable, so a permission row may point to no field at all.
                    // Restrict blocks deleting an extend field while a permission row still
                    // references it.
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_FieldUserPermission_PE_ContentManage_Conte~",
                        column: x => x.ExtendFieldId,
                        principalTable: "PE_ContentManage_ContentExtendField",
                        principalColumn: "ExtendFieldId",
                        onDelete: ReferentialAction.Restrict);
                    // Cascade on MoldId means deleting a content mold also deletes all of its
                    // permission rows.
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_FieldUserPermission_PE_ContentManage_Cont~1",
                        column: x => x.MoldId,
                        principalTable: "PE_ContentManage_ContentMold",
                        principalColumn: "MoldId",
                        onDelete: ReferentialAction.Cascade);
                });

            // These two indexes cover the two foreign-key columns, so joins and the cascade delete
            // on MoldId can find rows without a full scan.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_FieldUserPermission_ExtendFieldId",
                table: "PE_ContentManage_FieldUserPermission",
                column: "ExtendFieldId");

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_FieldUserPermission_MoldId",
                table: "PE_ContentManage_FieldUserPermission",
                column: "MoldId");

            // RootNodeID and MasterNodeID are added as nullable ints to all six content tables
            // (Video, PublicInformation, Photo, Content, Article, Archive) before the DO block
            // below fills them.
            migrationBuilder.AddColumn<int>(
                name: "MasterNodeID",
                table: "PE_ContentManage_Video",
                nullable: true,
                comment: "二级节点Id");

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

            // The cursor walks every node by ascending NodeId. For each node it finds the
            // ancestors in the same site with the nested-set test Left <= own Left and Right >=
            // own Right, which includes the node itself. It keeps the one at Depth 0 as the root
            // and the one at Depth 1 as the master, then writes them into the content rows of that
            // node. Example: a node with Left 5, Right 8 and Depth 2 under a root (1, 20, Depth 0)
            // and a master (2, 9, Depth 1) gets the root's id as RootNodeID and the master's id as
            // MasterNodeID. A Depth-0 node uses its own NodeId as RootNodeID, and MasterNodeID is
            // not set for it. Only rows where the value is NULL or 0 are updated, so nonzero
            // values already present are never overwritten. The locals are set back to 0 at the
            // end of each pass.
            migrationBuilder.Sql(
                @"DO $$
DECLARE
        LeftVal INTEGER := 0;
      	RightVal INTEGER := 0;
      	DepthVal INTEGER := 0;
      	RootNodeIdVal INTEGER := 0;
      	MasterNodeIdVal INTEGER := 0;
      	SiteIdVal INTEGER := 0;
      	CURSOR NodeCursor IS SELECT ""NodeId"" FROM ""PE_ContentManage_Node"" ORDER BY ""NodeId"" ASC;
      	NodeIdVal INTEGER := 0;
      BEGIN
      	OPEN NodeCursor;
      	LOOP
      		FETCH NodeCursor INTO NodeIdVal;
      		EXIT WHEN NodeCursor%NOTFOUND;
            		SELECT ""Left"" INTO LeftVal FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = NodeIdVal LIMIT 1;
      			SELECT ""Right"" INTO RightVal FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = NodeIdVal LIMIT 1;
      			SELECT ""Depth"" INTO DepthVal  FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = NodeIdVal LIMIT 1;
      			SELECT ""SiteId"" INTO SiteIdVal FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = NodeIdVal LIMIT 1;
      			SELECT ""NodeId"" INTO RootNodeIdVal FROM ""PE_ContentManage_Node"" WHERE ""Left"" <= LeftVal AND ""Right"" >= RightVal AND ""Depth"" = 0 AND ""SiteId"" = SiteIdVal LIMIT 1;
      				IF EXISTS(SELECT ""NodeId"" FROM ""PE_ContentManage_Node"" WHERE ""Left"" <= LeftVal AND ""Right"" >= RightVal AND ""Depth"" = 1 AND ""SiteId"" = SiteIdVal LIMIT 1) THEN
      					SELECT ""NodeId"" INTO MasterNodeIdVal FROM ""PE_ContentManage_Node"" WHERE ""Left"" <= LeftVal AND ""Right"" >= RightVal AND ""Depth"" = 1 AND ""SiteId"" = SiteIdVal LIMIT 1;
      				END IF;
      				IF DepthVal = 0 THEN
      					UPDATE ""PE_ContentManage_Article"" SET ""RootNodeID"" = ""NodeId"" WHERE ""NodeId"" = NodeIdVal AND (""RootNodeID"" IS NULL OR ""RootNodeID"" = 0);
      					UPDATE ""PE_ContentManage_Content"" SET ""RootNodeID"" = ""NodeId"" WHERE ""NodeId"" = NodeIdVal AND (""RootNodeID"" IS NULL OR ""RootNodeID"" = 0);
      					UPDATE ""PE_ContentManage_Photo"" SET ""RootNodeID"" = ""NodeId"" WHERE ""NodeId"" = NodeIdVal AND (""RootNodeID"" IS NULL OR ""RootNodeID"" = 0);
      					UPDATE ""PE_ContentManage_Video"" SET ""RootNodeID"" = ""NodeId"" WHERE ""NodeId"" = NodeIdVal AND (""RootNodeID"" IS NULL OR ""RootNodeID"" = 0);
      					UPDATE ""PE_ContentManage_PublicInformation"" SET ""RootNodeID"" = ""NodeId"" WHERE ""NodeId"" = NodeIdVal AND (""RootNodeID"" IS NULL OR ""RootNodeID"" = 0);
      					UPDATE ""PE_ContentManage_Archive"" SET ""RootNodeID"" = ""NodeId"" WHERE ""NodeId"" = NodeIdVal AND (""RootNodeID"" IS NULL OR ""RootNodeID"" = 0);
      				ELSEIF DepthVal >= 1 THEN
      					UPDATE ""PE_ContentManage_Article"" SET ""RootNodeID"" = RootNodeIdVal WHERE ""NodeId"" = NodeIdVal AND (""RootNodeID"" IS NULL OR ""RootNodeID"" = 0);
      					UPDATE ""PE_ContentManage_Content"" SET ""RootNodeID"" = RootNodeIdVal WHERE ""NodeId"" = NodeIdVal AND (""RootNodeID"" IS NULL OR ""RootNodeID"" = 0);
      					UPDATE ""PE_ContentManage_Photo"" SET ""RootNodeID"" = RootNodeIdVal WHERE ""NodeId"" = NodeIdVal AND (""RootNodeID"" IS NULL OR ""RootNodeID"" = 0);
      					UPDATE ""PE_ContentManage_Video"" SET ""RootNodeID"" = RootNodeIdVal WHERE ""NodeId"" = NodeIdVal AND (""RootNodeID"" IS NULL OR ""RootNodeID"" = 0);
      					UPDATE ""PE_ContentManage_PublicInformation"" SET ""RootNodeID"" = RootNodeIdVal WHERE ""NodeId"" = NodeIdVal AND (""RootNodeID"" IS NULL OR ""RootNodeID"" = 0);
      					UPDATE ""PE_ContentManage_Archive"" SET ""RootNodeID"" = RootNodeIdVal WHERE ""NodeId"" = NodeIdVal AND (""RootNodeID"" IS NULL OR ""RootNodeID"" = 0);
      					UPDATE ""PE_ContentManage_Article"" SET ""MasterNodeID"" = MasterNodeIdVal WHERE ""NodeId"" = NodeIdVal AND (""MasterNodeID"" IS NULL OR ""MasterNodeID"" = 0);
      					UPDATE ""PE_ContentManage_Content"" SET ""MasterNodeID"" = MasterNodeIdVal WHERE ""NodeId"" = NodeIdVal AND (""MasterNodeID"" IS NULL OR ""MasterNodeID"" = 0);
      					UPDATE ""PE_ContentManage_Photo"" SET ""MasterNodeID"" = MasterNodeIdVal WHERE ""NodeId"" = NodeIdVal AND (""MasterNodeID"" IS NULL OR ""MasterNodeID"" = 0);
      					UPDATE ""PE_ContentManage_Video"" SET ""MasterNodeID"" = MasterNodeIdVal WHERE ""NodeId"" = NodeIdVal AND (""MasterNodeID"" IS NULL OR ""MasterNodeID"" = 0);
      					UPDATE ""PE_ContentManage_PublicInformation"" SET ""MasterNodeID"" = MasterNodeIdVal WHERE ""NodeId"" = NodeIdVal AND (""MasterNodeID"" IS NULL OR ""MasterNodeID"" = 0);
      					UPDATE ""PE_ContentManage_Archive"" SET ""MasterNodeID"" = MasterNodeIdVal WHERE ""NodeId"" = NodeIdVal AND (""MasterNodeID"" IS NULL OR ""MasterNodeID"" = 0);
      				END IF;
      			LeftVal := 0;
      			RightVal := 0;
      			DepthVal := 0;
      			RootNodeIdVal := 0;
      			MasterNodeIdVal := 0;
      		END LOOP;
      	  CLOSE NodeCursor;
      END;
$$");

            // The table keeps one flag row per node that has pending-audit content. There is no
            // foreign key to the node table, so nothing removes these rows when a node is deleted.
            migrationBuilder.CreateTable(
                name: "PE_ContentManage_NodeExistsPendingAudit",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false, comment: "ID")
                        .Annotation("Kdbndp:ValueGenerationStrategy", KdbndpValueGenerationStrategy.IdentityByDefaultColumn),
                    NodeId = table.Column<int>(nullable: false),
                    SiteId = table.Column<int>(nullable: false, comment: "所属站点Id"),
                    ExistsPendingAudit = table.Column<bool>(nullable: false, comment: "是否有待审核数据")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PE_ContentManage_NodeExistsPendingAudit", x => x.Id);
                });

            // This is the comment-side counterpart of the table above, filled the same way from
            // articles that have pending comments.
            migrationBuilder.CreateTable(
                name: "PE_ContentManage_NodeExistsPendingAuditComment",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false, comment: "ID")
                        .Annotation("Kdbndp:ValueGenerationStrategy", KdbndpValueGenerationStrategy.IdentityByDefaultColumn),
                    NodeId = table.Column<int>(nullable: false),
                    SiteId = table.Column<int>(nullable: false, comment: "所属站点Id"),
                    ExistsPendingAuditComment = table.Column<bool>(nullable: false, comment: "是否有待审核数据")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PE_ContentManage_NodeExistsPendingAuditComment", x => x.Id);
                });

            // NodeId and SiteId are indexed on both pending tables for lookups by node and by
            // site. The indexes are not unique, so the dedup deletes below are what leave one row
            // per node.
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

            // An article is flagged only if comments are enabled on it and its ContentId appears
            // as the SourceId of a comment with Status 0.
            migrationBuilder.Sql(
                "update \"PE_ContentManage_Article\" set \"AnyPendingAuditComment\" = true  where \"EnabledComment\" = true and \"ContentId\" in (select \"SourceId\" from \"PE_ContentManage_ArticleComment\" where \"Status\" = 0);");

            // The derived table takes the latest CreateTime per SourceId over comments of every
            // status. Example: comments created at 10:00 and 12:00 on one article set its
            // LatestCommentTime to 12:00.
            migrationBuilder.Sql(
                "update \"PE_ContentManage_Article\"  set \"LatestCommentTime\" = \"t\".\"CreateTime\" from ( select \"SourceId\", max(\"CreateTime\") as \"CreateTime\" from \"PE_ContentManage_ArticleComment\" group by \"SourceId\" ) \"t\" where \"PE_ContentManage_Article\".\"EnabledComment\" = true and \"PE_ContentManage_Article\".\"ContentId\" = \"t\".\"SourceId\" ;");

            // One row is inserted per flagged article, not per node. A node holding three flagged
            // articles gets three identical rows until the delete below removes the extras.
            migrationBuilder.Sql(
                @"insert into ""PE_ContentManage_NodeExistsPendingAuditComment""  (""NodeId"", ""SiteId"", ""ExistsPendingAuditComment"")  select ""a"".""NodeId"",""b"".""SiteId"",true from ""PE_ContentManage_Article"" ""a"" inner join ""PE_ContentManage_Node"" ""b"" on ""a"".""NodeId"" = ""b"".""NodeId"" where ""a"".""AnyPendingAuditComment"" = true;");

            // Keeps only the row with the smallest Id for each NodeId. In the three-row example
            // the rows with Ids 4, 5 and 6 shrink to the one with Id 4.
            migrationBuilder.Sql(
                "  delete from \"PE_ContentManage_NodeExistsPendingAuditComment\" where \"Id\" not in (select \"dt\".\"id\" from (select min(\"Id\") as \"id\" from \"PE_ContentManage_NodeExistsPendingAuditComment\" group by \"NodeId\") \"dt\");");

            // For each node already flagged, inserts a flag row for every node in the same site
            // that encloses it in the nested set (ancestors plus the node itself) and whose
            // NodeStatus is not 0. Parents of a node with pending comments are flagged too. Rows
            // inserted by the earlier statement for nodes whose NodeStatus is 0 are not removed
            // here.
            migrationBuilder.Sql(
                @" DO $$
DECLARE
	NodeIdVal INTEGER := 0;
	LeftVal INTEGER := 0;
	RightVal INTEGER := 0;
	SiteIdVal INTEGER :=0;
	cursor NodeCursor is SELECT ""NodeId"" FROM ""PE_ContentManage_NodeExistsPendingAuditComment"" ORDER BY ""NodeId"" ASC;
BEGIN
    OPEN NodeCursor;
            LOOP
            FETCH NodeCursor INTO NodeIdVal;
            EXIT WHEN NodeCursor % NOTFOUND;
            SELECT ""Left"" INTO LeftVal FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = NodeIdVal LIMIT 1;
            SELECT ""Right"" INTO RightVal FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = NodeIdVal LIMIT 1;
            SELECT ""SiteId"" INTO SiteIdVal FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = NodeIdVal LIMIT 1;
            INSERT INTO ""PE_ContentManage_NodeExistsPendingAuditComment""(""NodeId"", ""SiteId"", ""ExistsPendingAuditComment"")
        SELECT ""NodeId"", ""SiteId"", TRUE FROM ""PE_ContentManage_Node"" WHERE ""NodeStatus"" != 0 and ""Left"" <= LeftVal and ""Right"" >= RightVal and ""SiteId"" = SiteIdVal;
        LeftVal:= 0;
        RightVal:= 0;
        SiteIdVal:= 0;
            END LOOP;
            CLOSE NodeCursor;
            END; 
$$");

            // The ancestor pass inserts rows again for nodes that were already flagged and for
            // ancestors shared by several flagged nodes. This second dedup brings the table back
            // to one row per NodeId.
            migrationBuilder.Sql(
                "  delete from \"PE_ContentManage_NodeExistsPendingAuditComment\" where \"Id\" not in (select \"dt\".\"id\" from (select min(\"Id\") as \"id\" from \"PE_ContentManage_NodeExistsPendingAuditComment\" group by \"NodeId\") \"dt\");");

            // These six inserts flag the node of every row with Status 0 in each of the six
            // content tables. A node with pending items in several tables gets several rows at
            // this point.
            migrationBuilder.Sql(
                @" insert into ""PE_ContentManage_NodeExistsPendingAudit""   (""NodeId"",""SiteId"",""ExistsPendingAudit"") 
select ""a"".""NodeId"",""b"".""SiteId"",true from ""PE_ContentManage_Article"" ""a"" inner join ""PE_ContentManage_Node"" ""b"" on ""a"".""NodeId"" = ""b"".""NodeId"" where ""a"".""Status"" = 0;");

            migrationBuilder.Sql(
                @" insert into ""PE_ContentManage_NodeExistsPendingAudit""   (""NodeId"",""SiteId"",""ExistsPendingAudit"") 
select ""a"".""NodeId"",""b"".""SiteId"",true from ""PE_ContentManage_Photo"" ""a"" inner join ""PE_ContentManage_Node"" ""b"" on ""a"".""NodeId"" = ""b"".""NodeId"" where ""a"".""Status"" = 0;");

            migrationBuilder.Sql(
                @" insert into ""PE_ContentManage_NodeExistsPendingAudit""   (""NodeId"",""SiteId"",""ExistsPendingAudit"") 
select ""a"".""NodeId"",""b"".""SiteId"",true from ""PE_ContentManage_Video"" ""a"" inner join ""PE_ContentManage_Node"" ""b"" on ""a"".""NodeId"" = ""b"".""NodeId"" where ""a"".""Status"" = 0;");

            migrationBuilder.Sql(
                @" insert into ""PE_ContentManage_NodeExistsPendingAudit""   (""NodeId"",""SiteId"",""ExistsPendingAudit"") 
select ""a"".""NodeId"",""b"".""SiteId"",true from ""PE_ContentManage_Content"" ""a"" inner join ""PE_ContentManage_Node"" ""b"" on ""a"".""NodeId"" = ""b"".""NodeId"" where ""a"".""Status"" = 0;");

            migrationBuilder.Sql(
                @" insert into ""PE_ContentManage_NodeExistsPendingAudit""   (""NodeId"",""SiteId"",""ExistsPendingAudit"") 
select ""a"".""NodeId"",""b"".""SiteId"",true from ""PE_ContentManage_PublicInformation"" ""a"" inner join ""PE_ContentManage_Node"" ""b"" on ""a"".""NodeId"" = ""b"".""NodeId"" where ""a"".""Status"" = 0;");

            migrationBuilder.Sql(
                @" insert into ""PE_ContentManage_NodeExistsPendingAudit""   (""NodeId"",""SiteId"",""ExistsPendingAudit"") 
select ""a"".""NodeId"",""b"".""SiteId"",true from ""PE_ContentManage_Archive"" ""a"" inner join ""PE_ContentManage_Node"" ""b"" on ""a"".""NodeId"" = ""b"".""NodeId"" where ""a"".""Status"" = 0;");

            // Cuts the rows collected from the six tables down to one per NodeId by keeping the
            // smallest Id, before the ancestor pass reads them.
            migrationBuilder.Sql(
                "  delete from \"PE_ContentManage_NodeExistsPendingAudit\" where \"Id\" not in (select \"dt\".\"id\" from (select min(\"Id\") as \"id\" from \"PE_ContentManage_NodeExistsPendingAudit\" group by \"NodeId\") \"dt\");");

            // This is the same ancestor expansion as for comments, but for pending content. Every
            // enclosing node in the same site with NodeStatus not 0 is flagged.
            migrationBuilder.Sql(
                @" DO $$
DECLARE
	NodeIdVal INTEGER := 0;
	LeftVal INTEGER := 0;
	RightVal INTEGER := 0;
	SiteIdVal INTEGER :=0;
	cursor NodeCursor is SELECT ""NodeId"" FROM ""PE_ContentManage_NodeExistsPendingAudit"" ORDER BY ""NodeId"" ASC;
BEGIN
    OPEN NodeCursor;
            LOOP
            FETCH NodeCursor INTO NodeIdVal;
            EXIT WHEN NodeCursor % NOTFOUND;
            SELECT ""Left"" INTO LeftVal FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = NodeIdVal LIMIT 1;
            SELECT ""Right"" INTO RightVal FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = NodeIdVal LIMIT 1;
            SELECT ""SiteId"" INTO SiteIdVal FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = NodeIdVal LIMIT 1;
            INSERT INTO ""PE_ContentManage_NodeExistsPendingAudit""(""NodeId"", ""SiteId"", ""ExistsPendingAudit"")
        SELECT ""NodeId"", ""SiteId"", TRUE FROM ""PE_ContentManage_Node"" WHERE ""NodeStatus"" != 0 and ""Left"" <= LeftVal and ""Right"" >= RightVal and ""SiteId"" = SiteIdVal;
        LeftVal:= 0;
        RightVal:= 0;
        SiteIdVal:= 0;
            END LOOP;
            CLOSE NodeCursor;
            END; 
$$");

            // The final dedup leaves at most one pending-audit row per NodeId after the ancestor
            // inserts.
            migrationBuilder.Sql(
                "  delete from \"PE_ContentManage_NodeExistsPendingAudit\" where \"Id\" not in (select \"dt\".\"id\" from (select min(\"Id\") as \"id\" from \"PE_ContentManage_NodeExistsPendingAudit\" group by \"NodeId\") \"dt\");");

            // The default of true gives every existing node the value true for this flag.
            migrationBuilder.AddColumn<bool>(
                name: "EnableModifyAfterAudit",
                table: "PE_ContentManage_Node",
                nullable: false,
                defaultValue: true,
                comment: "是否允许修改已经审核通过的内容");

            // LastStatus is a nullable int added to all six content tables, and LastNodeStatus to
            // the node table. They are left NULL for existing rows, since no SQL here fills them.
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

            // The node table gets LastNodeStatus rather than LastStatus. Its index follows with
            // the others below.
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

            // The LastStatus and LastNodeStatus indexes are created after the columns exist and
            // after the backfill, one per table.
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

            // RootNodeID and MasterNodeID are indexed on each of the six content tables, after the
            // DO block above has filled them.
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

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Archive_RootNodeID",
                table: "PE_ContentManage_Archive",
                column: "RootNodeID");
        }
    }
}
