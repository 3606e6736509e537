/*
 * Upgrades the content-management schema in one ordered Up step. It adds audit fields to article
 * comments and comment-tracking fields to articles. It creates a field-permission table, adds root
 * and second-level node columns to six content tables, creates per-node pending-audit marker
 * tables and adds pre-close status columns. Within each region, schema changes run first and raw
 * SQL then backfills the new columns and tables from existing rows. The node backfills treat the
 * Left and Right columns of PE_ContentManage_Node as nested-set bounds, where a node's ancestors
 * are the rows whose range encloses its own.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using DradeZo.Modules.ContentManage.Data;

#nullable disable

namespace DradeZo.Modules.ContentManage.Migrations.DmMigrations
{
    [DbContext(typeof(ContentManageDmDbContext))]
    [Migration("20220519055550_UpV11000_V12000")]
    public partial class UpV11000_V12000 : Migration
    {
        /// <summary>
        /// Runs every step in the listed order. The Sql backfills rely on that order, because each
        /// one reads or writes columns and tables created earlier in this same method.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing comments, which have no auditor, stay valid. The foreign key
            // added below ties this column to PE_Common_Administrator.
            migrationBuilder.AddColumn<int>(
                name: "AdministratorId",
                table: "PE_ContentManage_ArticleComment",
                nullable: true,
                comment: "审核人Id，管理员Id。");

            // Holds the auditor's nickname on the comment row next to AdministratorId. It allows
            // up to 100 characters and is null on all existing rows after this step.
            migrationBuilder.AddColumn<string>(
                name: "AdministratorNickName",
                table: "PE_ContentManage_ArticleComment",
                maxLength: 100,
                nullable: true,
                comment: "审核人昵称，管理员昵称");

            // Nullable, with a 46-character limit; existing comment rows get null.
            migrationBuilder.AddColumn<string>(
                name: "AuditIP",
                table: "PE_ContentManage_ArticleComment",
                maxLength: 46,
                nullable: true,
                comment: "审核人IP");

            // No default is given, so existing comments get a null audit time.
            migrationBuilder.AddColumn<DateTime>(
                name: "AuditTime",
                table: "PE_ContentManage_ArticleComment",
                nullable: true,
                comment: "审核时间");

            // Not null with a false default, so every existing article starts as false. A Sql step
            // in the pending-audit region later sets it to 1 for articles that have comments in
            // Status 0.
            migrationBuilder.AddColumn<bool>(
                name: "AnyPendingAuditComment",
                table: "PE_ContentManage_Article",
                nullable: false,
                defaultValue: false,
                comment: "是否有待审核评论");

            // Starts null; filled later from the newest comment CreateTime for articles that allow
            // comments, and left null for articles without comments.
            migrationBuilder.AddColumn<DateTime>(
                name: "LatestCommentTime",
                table: "PE_ContentManage_Article",
                nullable: true,
                comment: "最新评论时间");

            // Indexes AdministratorId before the foreign key on the same column is added.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_ArticleComment_AdministratorId",
                table: "PE_ContentManage_ArticleComment",
                column: "AdministratorId");

            // Restrict means an administrator row cannot be deleted while any comment still
            // references it. Comments whose AdministratorId is null are not tied to any
            // administrator.
            migrationBuilder.AddForeignKey(
                name: "FK_PE_ContentManage_ArticleComment_PE_Common_Administrator_AdministratorId",
                table: "PE_ContentManage_ArticleComment",
                column: "AdministratorId",
                principalTable: "PE_Common_Administrator",
                principalColumn: "AdministratorId",
                onDelete: ReferentialAction.Restrict);

            // Not null with default 0, so existing config rows take editor type 0.
            migrationBuilder.AddColumn<int>(
                name: "UserContributeEditorType",
                table: "PE_ContentManage_SiteContentManageConfig",
                nullable: false,
                defaultValue: 0,
                comment: "用户投稿编辑器类型");

            // The identity Id starts at 1 and steps by 1 under the "Dm:Identity" annotation.
            // ExtendFieldId is required, while MoldId may be null.
            migrationBuilder.CreateTable(
                name: "PE_ContentManage_FieldUserPermission",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false, comment: "ID")
                        .Annotation("Dm:Identity", "1, 1"),
                    ExtendFieldId = table.Column<int>(nullable: false),
                    UserGroupIds = table.Column<string>(nullable: true),
                    MoldId = table.Column<int>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PE_ContentManage_FieldUserPermission", x => x.Id);
                    // Restrict blocks deleting an extended field while any permission row still
                    // references it.
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_FieldUserPermission_PE_ContentManage_ContentExtendField_ExtendFieldId",
                        column: x => x.ExtendFieldId,
                        principalTable: "PE_ContentManage_ContentExtendField",
                        principalColumn: "ExtendFieldId",
                        onDelete: ReferentialAction.Restrict);
                    // Cascade removes a mold's permission rows when that mold is deleted; rows
                    // with a null MoldId are unaffected.
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_FieldUserPermission_PE_ContentManage_ContentMold_MoldId",
                        column: x => x.MoldId,
                        principalTable: "PE_ContentManage_ContentMold",
                        principalColumn: "MoldId",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each foreign-key column of the new table gets its own non-unique index.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_FieldUserPermission_ExtendFieldId",
                table: "PE_ContentManage_FieldUserPermission",
                column: "ExtendFieldId");

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_FieldUserPermission_MoldId",
                table: "PE_ContentManage_FieldUserPermission",
                column: "MoldId");

            #region 节点树结构更改

            // Adds MasterNodeID and RootNodeID to Video, PublicInformation, Photo, Content,
            // Article and Archive. All are nullable, so existing rows start null, which is the
            // state the backfill below checks before writing.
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

            // Last of the twelve node columns. The block that follows updates all six tables and
            // needs every one of these columns in place.
            migrationBuilder.AddColumn<int>(
                name: "RootNodeID",
                table: "PE_ContentManage_Archive",
                nullable: true,
                comment: "一级节点Id");
            // For each node in NodeId order, reads Left, Right, Depth and SiteId, then finds
            // enclosing same-site nodes (itself included) with Left <= its Left and Right >= its
            // Right. The Depth 0 match is the root and the Depth 1 match is the master. Example:
            // root (1,10), child (2,5) at depth 1, grandchild (3,4): the grandchild's content rows
            // get RootNodeID root and MasterNodeID child. A Depth 0 node uses its own NodeId and
            // leaves MasterNodeID null. Only null columns are written, and variables reset after
            // each node.
            migrationBuilder.Sql(@"DECLARE
	nodeIdVal int := 0;
	leftVal int := 0;
	rightVal int := 0;
	depthVal int := 0;
	rootNodeIDVal int := 0;
	masterNodeIDVal int := 0;
	siteIdVal int := 0;
	cursor nodeCursor is SELECT NodeId FROM PE_ContentManage_Node ORDER BY NodeId ASC;
BEGIN
	open nodeCursor;
	loop
		fetch nodeCursor into nodeIdVal;
		exit when nodeCursor%notfound;
				leftVal := (SELECT Left FROM PE_ContentManage_Node WHERE NodeId = nodeIdVal LIMIT 1);
				rightVal := (SELECT Right FROM PE_ContentManage_Node WHERE NodeId = nodeIdVal LIMIT 1);
				depthVal := (SELECT Depth  FROM PE_ContentManage_Node WHERE NodeId = nodeIdVal LIMIT 1);
				siteIdVal := (SELECT SiteId FROM PE_ContentManage_Node WHERE NodeId = nodeIdVal LIMIT 1);
				rootNodeIDVal := (SELECT NodeId  FROM PE_ContentManage_Node WHERE Left <= leftVal AND Right >= rightVal AND Depth = 0 AND SiteId = siteIdVal LIMIT 1);
				IF EXISTS(SELECT NodeId FROM PE_ContentManage_Node WHERE Left <= leftVal AND Right >= rightVal AND Depth = 1 AND SiteId = siteIdVal LIMIT 1) THEN
					masterNodeIDVal := (SELECT NodeId FROM PE_ContentManage_Node WHERE Left <= leftVal AND Right >= rightVal AND Depth = 1 AND SiteId = siteIdVal LIMIT 1);
				END IF;
				IF depthVal = 0 THEN
					UPDATE PE_ContentManage_Article SET RootNodeID = NodeId WHERE NodeId = nodeIdVal AND RootNodeID IS NULL;
					UPDATE PE_ContentManage_Content SET RootNodeID = NodeId WHERE NodeId = nodeIdVal AND RootNodeID IS NULL;
					UPDATE PE_ContentManage_Photo SET RootNodeID = NodeId WHERE NodeId = nodeIdVal AND RootNodeID IS NULL;
					UPDATE PE_ContentManage_Video SET RootNodeID = NodeId WHERE NodeId = nodeIdVal AND RootNodeID IS NULL;
					UPDATE PE_ContentManage_PublicInformation SET RootNodeID = NodeId WHERE NodeId = nodeIdVal AND RootNodeID IS NULL;
					UPDATE PE_ContentManage_Archive SET RootNodeID = NodeId WHERE NodeId = nodeIdVal AND RootNodeID IS NULL;
				ELSEIF depthVal >= 1 THEN
					UPDATE PE_ContentManage_Article SET RootNodeID = rootNodeIDVal WHERE NodeId = nodeIdVal AND RootNodeID IS NULL;
					UPDATE PE_ContentManage_Content SET RootNodeID = rootNodeIDVal WHERE NodeId = nodeIdVal AND RootNodeID IS NULL;
					UPDATE PE_ContentManage_Photo SET RootNodeID = rootNodeIDVal WHERE NodeId = nodeIdVal AND RootNodeID IS NULL;
					UPDATE PE_ContentManage_Video SET RootNodeID = rootNodeIDVal WHERE NodeId = nodeIdVal AND RootNodeID IS NULL;
					UPDATE PE_ContentManage_PublicInformation SET RootNodeID = rootNodeIDVal WHERE NodeId = nodeIdVal AND RootNodeID IS NULL;
					UPDATE PE_ContentManage_Archive SET RootNodeID = rootNodeIDVal WHERE NodeId = nodeIdVal AND RootNodeID IS NULL;
					UPDATE PE_ContentManage_Article SET MasterNodeID = masterNodeIDVal WHERE NodeId = nodeIdVal AND MasterNodeID IS NULL;
					UPDATE PE_ContentManage_Content SET MasterNodeID = masterNodeIDVal WHERE NodeId = nodeIdVal AND MasterNodeID IS NULL;
					UPDATE PE_ContentManage_Photo SET MasterNodeID = masterNodeIDVal WHERE NodeId = nodeIdVal AND MasterNodeID IS NULL;
					UPDATE PE_ContentManage_Video SET MasterNodeID = masterNodeIDVal WHERE NodeId = nodeIdVal AND MasterNodeID IS NULL;
					UPDATE PE_ContentManage_PublicInformation SET MasterNodeID = masterNodeIDVal WHERE NodeId = nodeIdVal AND MasterNodeID IS NULL;
					UPDATE PE_ContentManage_Archive SET MasterNodeID = masterNodeIDVal WHERE NodeId = nodeIdVal AND MasterNodeID IS NULL;
				END IF;
			SET leftVal := 0;
			SET rightVal := 0;
			SET depthVal := 0;
			SET rootNodeIDVal := 0;
			SET masterNodeIDVal := 0;
	end loop;
	close nodeCursor;
END;", suppressTransaction: false);
            #endregion

            #region 节点首页是否含有待审核内容

            // The schema puts no unique constraint on NodeId. The Sql steps below insert
            // duplicates freely and then delete all but the lowest Id for each NodeId.
            migrationBuilder.CreateTable(
                name: "PE_ContentManage_NodeExistsPendingAudit",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false, comment: "ID")
                        .Annotation("Dm:Identity", "1, 1"),
                    NodeId = table.Column<int>(nullable: false),
                    SiteId = table.Column<int>(nullable: false, comment: "所属站点Id"),
                    ExistsPendingAudit = table.Column<bool>(nullable: false, comment: "是否有待审核数据")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PE_ContentManage_NodeExistsPendingAudit", x => x.Id);
                });

            // Same layout as the table above, with ExistsPendingAuditComment as the flag. It is
            // filled from articles that have unaudited comments.
            migrationBuilder.CreateTable(
                name: "PE_ContentManage_NodeExistsPendingAuditComment",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false, comment: "ID")
                        .Annotation("Dm:Identity", "1, 1"),
                    NodeId = table.Column<int>(nullable: false),
                    SiteId = table.Column<int>(nullable: false, comment: "所属站点Id"),
                    ExistsPendingAuditComment = table.Column<bool>(nullable: false, comment: "是否有待审核数据")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PE_ContentManage_NodeExistsPendingAuditComment", x => x.Id);
                });

            // Both marker tables get separate, non-unique indexes on NodeId and SiteId.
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
            // Must run before the insert two steps below, which reads AnyPendingAuditComment. An
            // article is flagged only if EnabledComment is 1 and a comment whose SourceId equals
            // its ContentId has Status 0. Articles with comments disabled stay false even when
            // they have pending comments.
            migrationBuilder.Sql(@"update ""PE_ContentManage_Article"" set ""AnyPendingAuditComment"" = 1  where ""EnabledComment"" = 1 and ""ContentId"" in (select ""SourceId"" from ""PE_ContentManage_ArticleComment"" where ""Status"" = 0);", suppressTransaction: false);
// Joins each article to the latest CreateTime among comments whose SourceId matches its ContentId.
// For example, comments at 10:00 and 11:30 give LatestCommentTime 11:30. Articles whose
// EnabledComment is not 1, or that have no comments, keep null.
migrationBuilder.Sql(@"update ""PE_ContentManage_Article""  set ""LatestCommentTime"" = t.CreateTime from ( select ""SourceId"", max(""CreateTime"") as CreateTime from ""PE_ContentManage_ArticleComment"" group by ""SourceId"" ) t where ""PE_ContentManage_Article"".""EnabledComment"" = 1 and ""PE_ContentManage_Article"".""ContentId"" = t.SourceId ;", suppressTransaction: false);
            // Inserts one row per flagged article, so a node holding three such articles gets
            // three rows. SiteId comes from the node row, and the inner join drops articles whose
            // NodeId has no matching node.
            migrationBuilder.Sql(@"insert into ""PE_ContentManage_NodeExistsPendingAuditComment""  (""NodeId"", ""SiteId"", ""ExistsPendingAuditComment"")  select a.NodeId,b.SiteId,1 from ""PE_ContentManage_Article"" a inner join ""PE_ContentManage_Node"" b on a.NodeId = b.NodeId where a.AnyPendingAuditComment = 1;", suppressTransaction: false);
            // Keeps only the lowest Id for each NodeId; for example, rows 4, 7 and 9 for the same
            // node leave only row 4. This runs before the walk below, so its cursor starts from
            // one row per marked node.
            migrationBuilder.Sql(@"  delete from ""PE_ContentManage_NodeExistsPendingAuditComment"" where ""Id"" not in (select dt.id from (select min(""Id"") as id from ""PE_ContentManage_NodeExistsPendingAuditComment"" group by ""NodeId"") dt);", suppressTransaction: false);
            // For each marked node, reads its Left, Right and SiteId, then inserts a flag row for
            // each same-site node whose range encloses it (itself and its ancestors) if that
            // node's NodeStatus is not 0. Example: a marked grandchild (3,4) under child (2,5) and
            // root (1,10) adds rows for all three, so the flag reaches the top of the tree. A
            // shared ancestor is inserted once for every marked descendant.
            migrationBuilder.Sql(@"DECLARE
	nodeIdVal int := 0;
	leftVal int := 0;
	rightVal int := 0;
	siteIdVal int :=0;
	cursor nodeCursor is SELECT ""NodeId"" FROM ""PE_ContentManage_NodeExistsPendingAuditComment"" ORDER BY ""NodeId"" ASC;
BEGIN

    open nodeCursor;
            loop
                fetch nodeCursor into nodeIdVal;
            exit when nodeCursor % notfound;
        leftVal:= (SELECT ""Left"" FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = nodeIdVal LIMIT 1);
        rightVal:= (SELECT ""Right"" FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = nodeIdVal LIMIT 1);
        siteIdVal:= (SELECT ""SiteId"" FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = nodeIdVal LIMIT 1);
            INSERT INTO ""PE_ContentManage_NodeExistsPendingAuditComment"" (""NodeId"", ""SiteId"", ""ExistsPendingAuditComment"")
                SELECT ""NodeId"", ""SiteId"", 1 FROM ""PE_ContentManage_Node"" WHERE ""NodeStatus"" != 0 and ""Left"" <= leftVal and ""Right"" >= rightVal and ""SiteId"" = siteIdVal;
            SET leftVal := 0;
            SET rightVal := 0;
            SET siteIdVal := 0;
            end loop;
            close nodeCursor;
            END; ", suppressTransaction: false);
            // Collapses the duplicates produced by the walk above, again keeping the lowest Id per
            // NodeId, so each node ends with at most one flag row.
            migrationBuilder.Sql(@"  delete from ""PE_ContentManage_NodeExistsPendingAuditComment"" where ""Id"" not in (select dt.id from (select min(""Id"") as id from ""PE_ContentManage_NodeExistsPendingAuditComment"" group by ""NodeId"") dt);", suppressTransaction: false);
            // Flags every node holding an Article in Status 0. The next five statements do the
            // same for Photo, Video, Content, PublicInformation and Archive, and all six may add
            // rows for the same node.
            migrationBuilder.Sql(@" insert into ""PE_ContentManage_NodeExistsPendingAudit""   (""NodeId"",""SiteId"",""ExistsPendingAudit"") 
select a.NodeId,b.SiteId,1 from ""PE_ContentManage_Article"" a inner join ""PE_ContentManage_Node"" b on a.NodeId = b.NodeId where a.Status = 0;", suppressTransaction: false);
            migrationBuilder.Sql(@" insert into ""PE_ContentManage_NodeExistsPendingAudit""   (""NodeId"",""SiteId"",""ExistsPendingAudit"") 
select a.NodeId,b.SiteId,1 from ""PE_ContentManage_Photo"" a inner join ""PE_ContentManage_Node"" b on a.NodeId = b.NodeId where a.Status = 0;", suppressTransaction: false);
            migrationBuilder.Sql(@" insert into ""PE_ContentManage_NodeExistsPendingAudit""   (""NodeId"",""SiteId"",""ExistsPendingAudit"") 
select a.NodeId,b.SiteId,1 from ""PE_ContentManage_Video"" a inner join ""PE_ContentManage_Node"" b on a.NodeId = b.NodeId where a.Status = 0;", suppressTransaction: false);
            migrationBuilder.Sql(@" insert into ""PE_ContentManage_NodeExistsPendingAudit""   (""NodeId"",""SiteId"",""ExistsPendingAudit"") 
select a.NodeId,b.SiteId,1 from ""PE_ContentManage_Content"" a inner join ""PE_ContentManage_Node"" b on a.NodeId = b.NodeId where a.Status = 0;", suppressTransaction: false);
            migrationBuilder.Sql(@" insert into ""PE_ContentManage_NodeExistsPendingAudit""   (""NodeId"",""SiteId"",""ExistsPendingAudit"") 
select a.NodeId,b.SiteId,1 from ""PE_ContentManage_PublicInformation"" a inner join ""PE_ContentManage_Node"" b on a.NodeId = b.NodeId where a.Status = 0;", suppressTransaction: false);
            // Last of the six content sources. Rows from all six sources are deduplicated together
            // by the delete that follows.
            migrationBuilder.Sql(@" insert into ""PE_ContentManage_NodeExistsPendingAudit""   (""NodeId"",""SiteId"",""ExistsPendingAudit"") 
select a.NodeId,b.SiteId,1 from ""PE_ContentManage_Archive"" a inner join ""PE_ContentManage_Node"" b on a.NodeId = b.NodeId where a.Status = 0;", suppressTransaction: false);
            // Leaves one row per NodeId before the ancestor walk, using the same lowest-Id rule as
            // for the comment table.
            migrationBuilder.Sql(@"  delete from ""PE_ContentManage_NodeExistsPendingAudit"" where ""Id"" not in (select dt.id from (select min(""Id"") as id from ""PE_ContentManage_NodeExistsPendingAudit"" group by ""NodeId"") dt);", suppressTransaction: false);
            // Spreads the pending-audit flag upward in the same way as the comment walk. Each
            // enclosing same-site node whose NodeStatus is not 0 gets a row, including the marked
            // node itself.
            migrationBuilder.Sql(@"DECLARE
	nodeIdVal int := 0;
	leftVal int := 0;
	rightVal int := 0;
	siteIdVal int :=0;
	cursor nodeCursor is SELECT ""NodeId"" FROM ""PE_ContentManage_NodeExistsPendingAudit"" ORDER BY ""NodeId"" ASC;
BEGIN

    open nodeCursor;
            loop
                fetch nodeCursor into nodeIdVal;
            exit when nodeCursor % notfound;
        leftVal:= (SELECT ""Left"" FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = nodeIdVal LIMIT 1);
        rightVal:= (SELECT ""Right"" FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = nodeIdVal LIMIT 1);
        siteIdVal:= (SELECT ""SiteId"" FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = nodeIdVal LIMIT 1);
            INSERT INTO ""PE_ContentManage_NodeExistsPendingAudit"" (""NodeId"", ""SiteId"", ""ExistsPendingAudit"")
                SELECT ""NodeId"", ""SiteId"", 1 FROM ""PE_ContentManage_Node"" WHERE ""NodeStatus"" != 0 and ""Left"" <= leftVal and ""Right"" >= rightVal and ""SiteId"" = siteIdVal;
            SET leftVal := 0;
            SET rightVal := 0;
            SET siteIdVal := 0;
            end loop;
            close nodeCursor;
            END; ", suppressTransaction: false);
            // Final dedupe: afterwards each node appears at most once in
            // PE_ContentManage_NodeExistsPendingAudit.
            migrationBuilder.Sql(@"  delete from ""PE_ContentManage_NodeExistsPendingAudit"" where ""Id"" not in (select dt.id from (select min(""Id"") as id from ""PE_ContentManage_NodeExistsPendingAudit"" group by ""NodeId"") dt);", suppressTransaction: false);
            #endregion

            #region 节点关闭后是否允许修改已经发布的内容

            // Default true, so every existing node allows changes to audited content after this
            // upgrade.
            migrationBuilder.AddColumn<bool>(
                name: "EnableModifyAfterAudit",
                table: "PE_ContentManage_Node",
                nullable: false,
                defaultValue: true,
                comment: "是否允许修改已经审核通过的内容");

            // Nullable with no default, so existing Video rows get null. The same column is added
            // to the five other content tables below.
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

            // On the node table the matching column is LastNodeStatus, which is also nullable and
            // starts as null.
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


            // Each LastStatus column and LastNodeStatus gets a plain, non-unique index.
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

            #endregion

            #region 创建索引

            // The node columns are indexed only here, after the node-tree backfill has written
            // them. Each of the six tables gets one index on MasterNodeID and one on RootNodeID.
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

            // Archive is the last of the six tables. Up ends after this index, with no further
            // data changes.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Archive_RootNodeID",
                table: "PE_ContentManage_Archive",
                column: "RootNodeID");

            #endregion
        }
    }
}
