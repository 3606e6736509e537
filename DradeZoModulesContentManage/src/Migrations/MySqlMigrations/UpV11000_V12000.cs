/*
 * Upgrades the MySQL content-management schema and then fills the new columns and tables from
 * existing data, all in one Up pass. It adds audit fields to article comments, comment-state
 * fields to articles, a per-user field permission table, RootNodeID, MasterNodeID and LastStatus
 * columns on six content tables, and two per-node pending-flag tables. Order matters: each column
 * that a raw SQL step reads or writes is added before that step, and each temporary stored
 * procedure is created, called and then dropped. The pending tables are filled with one row per
 * pending item, widened to the node's ancestors, then trimmed to one row per NodeId.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using DradeZo.Modules.ContentManage.Data;
using System;


namespace DradeZo.Modules.ContentManage.Migrations.MySqlMigrations
{
    /// <summary>
    /// Ties the migration to ContentManageMySqlDbContext, so EF Core applies it only for that
    /// context. The Migration id string sets its place in the ordered chain of migrations, which EF
    /// Core sorts by id.
    /// </summary>
    [DbContext(typeof(ContentManageMySqlDbContext))]
    [Migration("20220519081100_UpV11000_V12000")]
    public class UpV11000_V12000 : Migration
    {
        /// <summary>
        /// Each migrationBuilder call queues an operation, and the operations run in the order
        /// written. The raw SQL further down depends on this, because it uses columns and tables
        /// created by earlier calls.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // All four audit columns are nullable, so existing comment rows get NULL until a
            // comment is audited.
            migrationBuilder.AddColumn<int>(
                name: "AdministratorId",
                table: "PE_ContentManage_ArticleComment",
                nullable: true,
                comment: "审核人Id，管理员Id。");

            // Holds at most 100 characters. It stores the reviewer's nickname next to the
            // AdministratorId key.
            migrationBuilder.AddColumn<string>(
                name: "AdministratorNickName",
                table: "PE_ContentManage_ArticleComment",
                maxLength: 100,
                nullable: true,
                comment: "审核人昵称，管理员昵称");

            // Stores the reviewer's IP as text of up to 46 characters.
            migrationBuilder.AddColumn<string>(
                name: "AuditIP",
                table: "PE_ContentManage_ArticleComment",
                maxLength: 46,
                nullable: true,
                comment: "审核人IP");

            // Stays NULL on existing comments. Nothing in this migration fills it.
            migrationBuilder.AddColumn<DateTime>(
                name: "AuditTime",
                table: "PE_ContentManage_ArticleComment",
                nullable: true,
                comment: "审核时间");

            // Non-nullable with default false, so every existing article starts at false. The
            // UPDATE further down then sets it to true for articles that have a pending comment.
            migrationBuilder.AddColumn<bool>(
                name: "AnyPendingAuditComment",
                table: "PE_ContentManage_Article",
                nullable: false,
                defaultValue: false,
                comment: "是否有待审核评论");

            // Stays NULL for articles without comments. The backfill UPDATE below only touches
            // articles that have comment enabled and at least one comment.
            migrationBuilder.AddColumn<DateTime>(
                name: "LatestCommentTime",
                table: "PE_ContentManage_Article",
                nullable: true,
                comment: "最新评论时间");

            // Indexes AdministratorId so the foreign key below, and lookups of comments by
            // reviewer, can use it.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_ArticleComment_AdministratorId",
                table: "PE_ContentManage_ArticleComment",
                column: "AdministratorId");

            // The name is cut short with ~ so it stays within MySQL's 64-character identifier
            // limit. Restrict means an administrator row cannot be deleted while any comment
            // references it. NULL AdministratorId values are not checked.
            migrationBuilder.AddForeignKey(
                name: "FK_PE_ContentManage_ArticleComment_PE_Common_Administrator_Admi~",
                table: "PE_ContentManage_ArticleComment",
                column: "AdministratorId",
                principalTable: "PE_Common_Administrator",
                principalColumn: "AdministratorId",
                onDelete: ReferentialAction.Restrict);

            // Existing site config rows get 0 because the column is non-nullable with default 0.
            migrationBuilder.AddColumn<int>(
                name: "UserContributeEditorType",
                table: "PE_ContentManage_SiteContentManageConfig",
                nullable: false,
                defaultValue: 0,
                comment: "用户投稿编辑器类型");

            // Each row links a UserId to an extend field and/or a content mold. Both link columns
            // are nullable, so a row may name either one or neither. Id is an auto-increment
            // identity.
            migrationBuilder.CreateTable(
                name: "PE_ContentManage_FieldUserPermission",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false, comment: "ID")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    UserId = table.Column<int>(nullable: false),
                    ExtendFieldId = table.Column<string>(nullable: true),
                    MoldId = table.Column<int>(nullable: true)
                },
                constraints: table =>
                {
                    // Id is the only key. Nothing here makes the UserId, ExtendFieldId and MoldId
                    // combination unique.
                    table.PrimaryKey("PK_PE_ContentManage_FieldUserPermission", x => x.Id);
                    // ExtendFieldId is a string key. With Restrict, an extend field cannot be
                    // deleted while a permission row points at it.
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_FieldUserPermission_PE_ContentManage_Conten~",
                        column: x => x.ExtendFieldId,
                        principalTable: "PE_ContentManage_ContentExtendField",
                        principalColumn: "ExtendFieldId",
                        onDelete: ReferentialAction.Restrict);
                    // Ends in ~1 so it stays distinct from the truncated name above. With Cascade,
                    // deleting a content mold also deletes its permission rows.
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_FieldUserPermission_PE_ContentManage_Conte~1",
                        column: x => x.MoldId,
                        principalTable: "PE_ContentManage_ContentMold",
                        principalColumn: "MoldId",
                        onDelete: ReferentialAction.Cascade);
                });

            // Indexes the two foreign-key columns so the constraint checks and joins on them don't
            // scan the table.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_FieldUserPermission_ExtendFieldId",
                table: "PE_ContentManage_FieldUserPermission",
                column: "ExtendFieldId");

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_FieldUserPermission_MoldId",
                table: "PE_ContentManage_FieldUserPermission",
                column: "MoldId");

            // RootNodeID and MasterNodeID are nullable int on all six content tables. They must
            // exist before the SetRootNodeID procedure below is created and called, because it
            // updates them in every one of those tables.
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

            // Article gets the same pair. The procedure below updates it together with the other
            // five tables.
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

            // Last of the twelve node columns. The raw SQL that follows can now write to all of
            // them.
            migrationBuilder.AddColumn<int>(
                name: "RootNodeID",
                table: "PE_ContentManage_Archive",
                nullable: true,
                comment: "一级节点Id");
            // Fills RootNodeID and MasterNodeID for the six content tables from the nested-set
            // Left/Right/Depth of PE_ContentManage_Node. It walks every SiteId from 1 up to the
            // largest and every NodeId up to that site's largest. Missing ids are skipped through
            // the "> 0" checks. A SELECT ... INTO that finds no row leaves the variable as it was.
            // That is why currentSiteId, currentNodeId and the other per-node values are reset to
            // 0 at the end of each pass. Without the reset, a missing id would reuse the previous
            // node's values. A node at depth 0 is its own root, and its items get no MasterNodeID.
            // The node counter starts again at 1 for each site.
            // For deeper nodes, the ancestor lookup uses Left <= node Left and Right >= node
            // Right. The node itself matches too, so a depth-1 node finds itself as the depth-1
            // ancestor. Example: root (Left 1, Right 10) and child (Left 2, Right 5) are both
            // ancestors of a node with Left 3, Right 4. The whole body is sent as one command, so
            // no DELIMITER change is needed.
            migrationBuilder.Sql("CREATE PROCEDURE SetRootNodeID()\r\n    BEGIN\r\n        DECLARE siteIdVal int default 1; -- 站点id\r\n        DECLARE maxSiteId int default 0; -- 最大站点id\r\n        DECLARE currentSiteId int default 0; -- 当前站点id\r\n        DECLARE nodeIdVal int default 1; -- 当前节点\r\n        DECLARE maxNodeId int default 0; -- 最大节点id\r\n        DECLARE currentNodeId int default 0; -- 当前节点id\r\n        DECLARE leftVal int default 0; -- 当前节点左值\r\n        DECLARE rightVal int default 0; -- 当前节点右值\r\n        DECLARE depthVal int default 0; -- 当前节点深度\r\n        DECLARE rootNodeID int default 0; -- 当前节点一级节点字段RootNodeID\r\n        DECLARE masterNodeID int default 0; -- 当前节点二级节点字段MasterNodeID\r\n        SELECT MAX(SiteId) INTO maxSiteId FROM PE_Common_Site LIMIT 1;\r\n        -- 循环所有站点\r\n        WHILE siteIdVal <= maxSiteId DO\r\n            SELECT SiteId INTO currentSiteId FROM PE_Common_Site WHERE SiteId = siteIdVal LIMIT 1; -- 赋值当前站点id\r\n            -- 判断是否存在该站点\r\n            IF currentSiteId > 0 THEN\r\n                SELECT MAX(NodeId) INTO maxNodeId FROM PE_ContentManage_Node WHERE SiteId = siteIdVal LIMIT 1;\r\n                WHILE nodeIdVal <= maxNodeId DO\r\n                    SELECT NodeId INTO currentNodeId FROM PE_ContentManage_Node WHERE NodeId = nodeIdVal AND SiteId = siteIdVal LIMIT 1; -- 赋值当前节点id\r\n                    -- 判断是否存在节点\r\n                    IF currentNodeId > 0 THEN\r\n                        -- 当前节点左值右值深度赋值\r\n                        SELECT `Left` INTO leftVal FROM PE_ContentManage_Node WHERE NodeId = nodeIdVal AND SiteId = siteIdVal LIMIT 1;\r\n                        SELECT `Right` INTO rightVal FROM PE_ContentManage_Node WHERE NodeId = nodeIdVal AND SiteId = siteIdVal LIMIT 1;\r\n                        SELECT `Depth` INTO depthVal FROM PE_ContentManage_Node WHERE NodeId = nodeIdVal AND SiteId = siteIdVal LIMIT 1;\r\n                        -- 文章节点为一级节点，需要设置一级节点字段RootNodeID\r\n                        IF depthVal = 0 THEN\r\n                            -- 当前节点一级节点字段RootNodeID修改\r\n                            UPDATE PE_ContentManage_Article SET RootNodeID = `NodeId` WHERE NodeId = nodeIdVal;\r\n                            UPDATE PE_ContentManage_Content SET RootNodeID = `NodeId` WHERE NodeId = nodeIdVal;\r\n                            UPDATE PE_ContentManage_Photo SET RootNodeID = `NodeId` WHERE NodeId = nodeIdVal;\r\n                            UPDATE PE_ContentManage_Video SET RootNodeID = `NodeId` WHERE NodeId = nodeIdVal;\r\n                            UPDATE PE_ContentManage_PublicInformation SET RootNodeID = `NodeId` WHERE NodeId = nodeIdVal;\r\n                            UPDATE PE_ContentManage_Archive SET RootNodeID = NodeId WHERE NodeId = nodeIdVal;\r\n                        -- 文章节点为二级节点，需要设置一级节点字段RootNodeID\r\n                        ELSEIF depthVal >= 1 THEN\r\n                            -- 文章节点为三级以上节点，需要设置一级节点字段RootNodeID和二级节点字段MasterNodeID\r\n                            SELECT NodeId INTO rootNodeID FROM PE_ContentManage_Node WHERE `Left` <= leftVal AND `Right` >= rightVal AND Depth = 0 AND SiteId = siteIdVal LIMIT 1;\r\n                            SELECT NodeId INTO masterNodeID FROM PE_ContentManage_Node WHERE `Left` <= leftVal AND `Right` >= rightVal AND Depth = 1 AND SiteId = siteIdVal LIMIT 1;\r\n                            -- 当前节点一级节点字段RootNodeID修改\r\n                            UPDATE PE_ContentManage_Article SET RootNodeID = rootNodeID WHERE NodeId = nodeIdVal;\r\n                            UPDATE PE_ContentManage_Content SET RootNodeID = rootNodeID WHERE NodeId = nodeIdVal;\r\n                            UPDATE PE_ContentManage_Photo SET RootNodeID = rootNodeID WHERE NodeId = nodeIdVal;\r\n                            UPDATE PE_ContentManage_Video SET RootNodeID = rootNodeID WHERE NodeId = nodeIdVal;\r\n                            UPDATE PE_ContentManage_PublicInformation SET RootNodeID = rootNodeID WHERE NodeId = nodeIdVal;\r\n                            UPDATE PE_ContentManage_Archive SET RootNodeID = rootNodeID WHERE NodeId = nodeIdVal;\r\n\r\n                            -- 当前节点二级节点字段MasterNodeID修改\r\n                            UPDATE PE_ContentManage_Article SET MasterNodeID = masterNodeID WHERE NodeId = nodeIdVal;\r\n                            UPDATE PE_ContentManage_Content SET MasterNodeID = masterNodeID WHERE NodeId = nodeIdVal;\r\n                            UPDATE PE_ContentManage_Photo SET MasterNodeID = masterNodeID WHERE NodeId = nodeIdVal;\r\n                            UPDATE PE_ContentManage_Video SET MasterNodeID = masterNodeID WHERE NodeId = nodeIdVal;\r\n                            UPDATE PE_ContentManage_PublicInformation SET MasterNodeID = masterNodeID WHERE NodeId = nodeIdVal;\r\n                            UPDATE PE_ContentManage_Archive SET MasterNodeID = masterNodeID WHERE NodeId = nodeIdVal;\r\n                        END IF;\r\n                    END IF;\r\n                    SET nodeIdVal = nodeIdVal +1;\r\n                    SET leftVal = 0;\r\n                    SET rightVal = 0;\r\n                    SET depthVal = 0;\r\n                    SET rootNodeID = 0;\r\n                    SET masterNodeID = 0;\r\n                    SET currentNodeId = 0;\r\n                END WHILE;\r\n            END IF;\r\n                SET siteIdVal = siteIdVal +1;\r\n                SET currentSiteId = 0;\r\n                SET nodeIdVal = 1;\r\n        END WHILE;\r\n    END;");
            // The procedure is first created on the server and then invoked by name. It must be
            // called only after both columns exist on every table it updates. Items whose NodeId
            // matches no node in PE_ContentManage_Node, or whose node has no depth-0 or depth-1
            // ancestor in its site, keep NULL in the corresponding column.
            migrationBuilder.Sql("CALL SetRootNodeID();");
            // Removes the helper once it has run, so it does not stay in the database. IF EXISTS
            // keeps the drop from failing if the procedure is already gone.
            migrationBuilder.Sql("DROP PROCEDURE IF EXISTS SetRootNodeID;");

            // Holds one flag row per node that has content awaiting audit. No unique constraint
            // exists on NodeId. One row per node is kept only by the min(Id) DELETE statements
            // further down.
            migrationBuilder.CreateTable(
                name: "PE_ContentManage_NodeExistsPendingAudit",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false, comment: "ID")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    NodeId = table.Column<int>(nullable: false),
                    SiteId = table.Column<int>(nullable: false, comment: "所属站点Id"),
                    ExistsPendingAudit = table.Column<bool>(nullable: false, comment: "是否有待审核数据")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PE_ContentManage_NodeExistsPendingAudit", x => x.Id);
                });

            // Same layout as the table above, but it flags nodes that have article comments
            // awaiting audit.
            migrationBuilder.CreateTable(
                name: "PE_ContentManage_NodeExistsPendingAuditComment",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false, comment: "ID")
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    NodeId = table.Column<int>(nullable: false),
                    SiteId = table.Column<int>(nullable: false, comment: "所属站点Id"),
                    ExistsPendingAuditComment = table.Column<bool>(nullable: false, comment: "是否有待审核数据")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PE_ContentManage_NodeExistsPendingAuditComment", x => x.Id);
                });

            // Non-unique indexes on NodeId and SiteId, used to look up flag rows by node or by
            // site.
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
            // Marks an article when comments are enabled and at least one of its comments has
            // Status 0. Example: article 7 with comments of Status 0 and 1 gets
            // AnyPendingAuditComment = 1. Articles with comments disabled stay false even if they
            // have pending comments.
            migrationBuilder.Sql("update PE_ContentManage_Article set AnyPendingAuditComment = 1  where EnabledComment = 1 and ContentId in (select SourceId from PE_ContentManage_ArticleComment where Status = 0)");
            // Sets LatestCommentTime to the newest CreateTime among the article's comments,
            // counting every status. The IN filter limits the update to articles with at least one
            // comment, so the others keep NULL instead of having it rewritten.
            migrationBuilder.Sql("update PE_ContentManage_Article  set LatestCommentTime = (SELECT max(CreateTime) FROM PE_ContentManage_ArticleComment WHERE PE_ContentManage_ArticleComment.SourceId = PE_ContentManage_Article.ContentId) where PE_ContentManage_Article.EnabledComment = 1 and PE_ContentManage_Article.ContentId IN(SELECT SourceId FROM PE_ContentManage_ArticleComment); ");
            // Inserts one row per flagged article, so a node with three such articles gets three
            // rows. The inner join drops articles whose NodeId has no node, and SiteId is taken
            // from the node.
            migrationBuilder.Sql("insert into PE_ContentManage_NodeExistsPendingAuditComment  (NodeId, SiteId, ExistsPendingAuditComment)  select a.NodeId, b.SiteId, 1 from PE_ContentManage_Article a inner join PE_ContentManage_Node b on a.NodeId = b.NodeId where a.AnyPendingAuditComment = 1; ");
            // Keeps only the lowest Id per NodeId. MySQL rejects a DELETE whose subquery reads the
            // same table directly, and the derived table dt lets it run. Deduplicating here lets
            // the procedure below walk each node once.
            migrationBuilder.Sql("  delete from PE_ContentManage_NodeExistsPendingAuditComment where Id not in (select dt.id from (select min(Id) as id from PE_ContentManage_NodeExistsPendingAuditComment group by NodeId) dt);");

            // Walks Id from 1 to the maximum read before the loop, so the rows it inserts, which
            // get higher Ids, are not walked again. For each row it looks up the node's Left and
            // Right values. It then inserts a row for every node in the same site whose range
            // contains them and whose NodeStatus is not 0, the node itself included. Example: a
            // pending node at Left 3, Right 4 under nodes at (2,5) and (1,10) adds three rows.
            // nodeIdVal is reset to 0 so that Id gaps left by the DELETE are skipped.
            migrationBuilder.Sql("CREATE PROCEDURE SetNodeExistsPendingAuditComment()\r\n    BEGIN\r\n        DECLARE siteIdVal int default 1;\r\n        DECLARE maxId int default 0;\r\n        DECLARE currentId int default 1;\r\n        DECLARE nodeIdVal int default 1;\r\n        DECLARE currentNodeId int default 0;\r\n        DECLARE leftVal int default 0;\r\n        DECLARE rightVal int default 0;\r\n\t\t\t\tSELECT MAX(Id) INTO maxId FROM PE_ContentManage_NodeExistsPendingAuditComment LIMIT 1;\r\n\t\t\t\tWHILE currentId <= maxId DO\r\n\t\t\t\tSELECT NodeId INTO nodeIdVal FROM PE_ContentManage_NodeExistsPendingAuditComment WHERE Id = currentId LIMIT 1;\r\n\t\t\t\tSELECT SiteId INTO siteIdVal FROM PE_ContentManage_NodeExistsPendingAuditComment WHERE Id = currentId LIMIT 1;\r\n            IF nodeIdVal > 0 THEN\r\n                        SELECT `Left` INTO leftVal FROM PE_ContentManage_Node WHERE NodeId = nodeIdVal AND SiteId = siteIdVal LIMIT 1;\r\n                        SELECT `Right` INTO rightVal FROM PE_ContentManage_Node WHERE NodeId = nodeIdVal AND SiteId = siteIdVal LIMIT 1;\r\n\t\t\t\t\t\t\t\t\t\t\t\tINSERT INTO PE_ContentManage_NodeExistsPendingAuditComment (NodeId,SiteId,ExistsPendingAuditComment)\r\n\t\t\t\t\t\t\t\t\t\t\t\tSELECT NodeId,SiteId,1 FROM PE_ContentManage_Node WHERE NodeStatus != 0 and `Left` <= leftVal and `Right` >= rightVal and SiteId = siteIdVal;\r\n            END IF;\r\n                SET currentId = currentId +1;\r\n                SET nodeIdVal = 0;\r\n        END WHILE;\r\nEND;");
            // Must follow the CREATE and must run after the deduplication above, so that each
            // starting node is expanded only once.
            migrationBuilder.Sql("CALL SetNodeExistsPendingAuditComment();");
            // The helper is only needed for this one pass.
            migrationBuilder.Sql("DROP PROCEDURE IF EXISTS SetNodeExistsPendingAuditComment;");
            // Ancestors shared by several pending nodes, and each node's own re-inserted row, now
            // appear more than once. This keeps the lowest Id per NodeId. Example: siblings (3,4)
            // and (5,6) under (2,7) each add (2,7), and only the first of those rows survives.
            migrationBuilder.Sql("  delete from PE_ContentManage_NodeExistsPendingAuditComment where Id not in (select dt.id from (select min(Id) as id from PE_ContentManage_NodeExistsPendingAuditComment group by NodeId) dt);");

            // Seeds the pending-content flags with one row for each Article item whose Status is
            // 0. The next five statements do the same for the other content tables. All of them
            // share one flag table, so a node may appear several times until the DELETE after
            // them.
            migrationBuilder.Sql(" insert into PE_ContentManage_NodeExistsPendingAudit   (NodeId,SiteId,ExistsPendingAudit) \r\nselect a.NodeId,b.SiteId,1 from PE_ContentManage_Article a inner join PE_ContentManage_Node b on a.NodeId = b.NodeId where a.Status = 0;");
            migrationBuilder.Sql(" insert into PE_ContentManage_NodeExistsPendingAudit   (NodeId,SiteId,ExistsPendingAudit) \r\nselect a.NodeId,b.SiteId,1 from PE_ContentManage_Photo a inner join PE_ContentManage_Node b on a.NodeId = b.NodeId where a.Status = 0;");
            migrationBuilder.Sql(" insert into PE_ContentManage_NodeExistsPendingAudit   (NodeId,SiteId,ExistsPendingAudit) \r\nselect a.NodeId,b.SiteId,1 from PE_ContentManage_Video a inner join PE_ContentManage_Node b on a.NodeId = b.NodeId where a.Status = 0;");
            migrationBuilder.Sql(" insert into PE_ContentManage_NodeExistsPendingAudit   (NodeId,SiteId,ExistsPendingAudit) \r\nselect a.NodeId,b.SiteId,1 from PE_ContentManage_Content a inner join PE_ContentManage_Node b on a.NodeId = b.NodeId where a.Status = 0;");
            migrationBuilder.Sql(" insert into PE_ContentManage_NodeExistsPendingAudit   (NodeId,SiteId,ExistsPendingAudit) \r\nselect a.NodeId,b.SiteId,1 from PE_ContentManage_PublicInformation a inner join PE_ContentManage_Node b on a.NodeId = b.NodeId where a.Status = 0;");
            // Archive is the last of the six tables. From here on, the table holds every node that
            // directly has pending content.
            migrationBuilder.Sql(" insert into PE_ContentManage_NodeExistsPendingAudit   (NodeId,SiteId,ExistsPendingAudit) \r\nselect a.NodeId,b.SiteId,1 from PE_ContentManage_Archive a inner join PE_ContentManage_Node b on a.NodeId = b.NodeId where a.Status = 0;");
            // Reduces the seeded rows to one per NodeId before the walk, using the same min(Id)
            // pattern as for comments.
            migrationBuilder.Sql("  delete from PE_ContentManage_NodeExistsPendingAudit where Id not in (select dt.id from (select min(Id) as id from PE_ContentManage_NodeExistsPendingAudit group by NodeId) dt);");
            // Same ancestor expansion as SetNodeExistsPendingAuditComment, applied to the
            // pending-content flag table. It reads the row maximum once before the loop and skips
            // Id gaps by resetting nodeIdVal.
            migrationBuilder.Sql("CREATE PROCEDURE SetNodeExistsPendingAudit()\r\n    BEGIN\r\n        DECLARE siteIdVal int default 1;\r\n        DECLARE maxId int default 0;\r\n        DECLARE currentId int default 1;\r\n        DECLARE nodeIdVal int default 1;\r\n        DECLARE currentNodeId int default 0;\r\n        DECLARE leftVal int default 0;\r\n        DECLARE rightVal int default 0;\r\n\t\t\t\tSELECT MAX(Id) INTO maxId FROM PE_ContentManage_NodeExistsPendingAudit LIMIT 1;\r\n\t\t\t\tWHILE currentId <= maxId DO\r\n\t\t\t\tSELECT NodeId INTO nodeIdVal FROM PE_ContentManage_NodeExistsPendingAudit WHERE Id = currentId LIMIT 1;\r\n\t\t\t\tSELECT SiteId INTO siteIdVal FROM PE_ContentManage_NodeExistsPendingAudit WHERE Id = currentId LIMIT 1;\r\n            IF nodeIdVal > 0 THEN\r\n                        SELECT `Left` INTO leftVal FROM PE_ContentManage_Node WHERE NodeId = nodeIdVal AND SiteId = siteIdVal LIMIT 1;\r\n                        SELECT `Right` INTO rightVal FROM PE_ContentManage_Node WHERE NodeId = nodeIdVal AND SiteId = siteIdVal LIMIT 1;\r\n\t\t\t\t\t\t\t\t\t\t\t\tINSERT INTO PE_ContentManage_NodeExistsPendingAudit (NodeId,SiteId,ExistsPendingAudit)\r\n\t\t\t\t\t\t\t\t\t\t\t\tSELECT NodeId,SiteId,1 FROM PE_ContentManage_Node WHERE NodeStatus != 0 and `Left` <= leftVal and `Right` >= rightVal and SiteId = siteIdVal;\r\n            END IF;\r\n                SET currentId = currentId +1;\r\n                SET nodeIdVal = 0;\r\n        END WHILE;\r\nEND;");
            // Runs the expansion once, after the seed rows have been deduplicated.
            migrationBuilder.Sql("CALL SetNodeExistsPendingAudit();");
            // Drops the helper right after its single call.
            migrationBuilder.Sql("DROP PROCEDURE IF EXISTS SetNodeExistsPendingAudit;");
            // Removes the duplicates created by the expansion, leaving one flag row per NodeId.
            migrationBuilder.Sql("  delete from PE_ContentManage_NodeExistsPendingAudit where Id not in (select dt.id from (select min(Id) as id from PE_ContentManage_NodeExistsPendingAudit group by NodeId) dt);");
            // Non-nullable with default true, so every existing node allows edits to content that
            // has already passed audit.
            migrationBuilder.AddColumn<bool>(
                name: "EnableModifyAfterAudit",
                table: "PE_ContentManage_Node",
                nullable: false,
                defaultValue: true,
                comment: "是否允许修改已经审核通过的内容");

            // LastStatus is nullable on all six content tables, so existing items start with NULL.
            // Nothing in this migration fills it.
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

            // LastNodeStatus on PE_ContentManage_Node is nullable, so existing nodes start with
            // NULL.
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

            // Adds a non-unique index on LastStatus for each content table and on LastNodeStatus
            // for nodes, so rows can be filtered by these columns without a full scan.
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

            // Indexes RootNodeID and MasterNodeID on each content table. They are created after
            // the backfill. The procedure's UPDATE statements filter on NodeId, not on these
            // columns.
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

            // Last index. Up ends with every new column backfilled and indexed.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Archive_RootNodeID",
                table: "PE_ContentManage_Archive",
                column: "RootNodeID");
        }
    }
}
