/*
 * Upgrades the Oracle content-management schema in one forward step. It adds reviewer columns to
 * article comments and pending-comment and latest-comment fields to articles. It also adds a
 * field-permission table, root and second-level node columns and last-status columns on the six
 * content tables, and two per-node flag tables for pending audits. Columns and tables are created
 * before the raw SQL that fills them, and the data steps find enclosing nodes from the
 * Left/Right/Depth intervals of PE_ContentManage_Node. Each flag table is filled in four steps:
 * seed, de-duplicate, add enclosing nodes, de-duplicate again.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using DradeZo.Modules.ContentManage.Data;

#nullable disable

namespace DradeZo.Modules.ContentManage.Migrations.OracleMigrations {
    [DbContext( typeof( ContentManageOracleDbContext ) )]
    [Migration( "20220519100156_UpV11000_V12000" )]
    public partial class UpV11000_V12000 : Migration {
        /// <summary>
        /// Steps run in source order, and later SQL depends on columns and tables created earlier,
        /// so they cannot be reordered freely. The raw SQL uses quoted mixed-case identifiers,
        /// which Oracle treats as case-sensitive, so every name there must match the builder names
        /// exactly.
        /// </summary>
        protected override void Up( MigrationBuilder migrationBuilder )
        {
            // 增加文章评论审核信息
            migrationBuilder.AddColumn<int>(
                name: "AdministratorId",
                table: "PE_ContentManage_ArticleComment",
                nullable: true,
                comment: "审核人Id，管理员Id。");

            // Like the other reviewer columns, this one is nullable, so comments that were never
            // reviewed keep NULL. The nickname is stored as text next to the id, up to 100
            // characters.
            migrationBuilder.AddColumn<string>(
                name: "AdministratorNickName",
                table: "PE_ContentManage_ArticleComment",
                maxLength: 100,
                nullable: true,
                comment: "审核人昵称，管理员昵称");

            // 46 characters is enough for the longest textual IPv6 form, which is 45 characters
            // with an embedded IPv4 tail. IPv4 strings fit easily.
            migrationBuilder.AddColumn<string>(
                name: "AuditIP",
                table: "PE_ContentManage_ArticleComment",
                maxLength: 46,
                nullable: true,
                comment: "审核人IP");

            // Existing comments keep NULL here; no later step in this migration back-fills it.
            migrationBuilder.AddColumn<DateTime>(
                name: "AuditTime",
                table: "PE_ContentManage_ArticleComment",
                nullable: true,
                comment: "审核时间");

            // AddColumn makes the column NOT NULL when nullable is not given, and the default of
            // false lets existing articles take it. The SQL below later sets it to 1 for articles
            // with pending comments.
            migrationBuilder.AddColumn<bool>(
                name: "AnyPendingAuditComment",
                table: "PE_ContentManage_Article",
                defaultValue: false,
                comment: "是否有待审核评论");

            // Starts as NULL and is filled later from the newest comment CreateTime, but only for
            // articles whose comments are enabled.
            migrationBuilder.AddColumn<DateTime>(
                name: "LatestCommentTime",
                table: "PE_ContentManage_Article",
                nullable: true,
                comment: "最新评论时间");

            // The index on the reviewer column is created before the foreign key that uses it.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_ArticleComment_AdministratorId",
                table: "PE_ContentManage_ArticleComment",
                column: "AdministratorId");

            // Restrict means an administrator row cannot be deleted while any comment names it as
            // reviewer. A NULL AdministratorId references nothing and is allowed.
            migrationBuilder.AddForeignKey(
                name: "FK_PE_ContentManage_ArticleComment_PE_Common_Administrator_AdministratorId",
                table: "PE_ContentManage_ArticleComment",
                column: "AdministratorId",
                principalTable: "PE_Common_Administrator",
                principalColumn: "AdministratorId",
                onDelete: ReferentialAction.Restrict);

            // 增加用户投稿编辑器类型
            migrationBuilder.AddColumn<int>(
                name: "UserContributeEditorType",
                table: "PE_ContentManage_SiteContentManageConfig",
                defaultValue: 0,
                comment: "用户投稿编辑器类型");

            // Links extend fields to content molds. Id is an Oracle identity column that counts up
            // from 1, set through the provider annotation.
            migrationBuilder.CreateTable(
                name: "PE_ContentManage_FieldUserPermission",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false,comment: "ID").Annotation("Oracle:Identity", "START WITH 1 INCREMENT BY 1"),
                    ExtendFieldId = table.Column<int>(nullable: false),
                    ExtendFieldName = table.Column<string>(nullable: true),
                    MoldId = table.Column<int>(nullable: true)
                },
                constraints: table =>
                {
                    // Id is the only key, so nothing stops two rows with the same ExtendFieldId
                    // and MoldId.
                    table.PrimaryKey("PK_PE_ContentManage_FieldUserPermission", x => x.Id);
                    // ExtendFieldId is required and uses Restrict, so an extend field that still
                    // has permission rows cannot be deleted until those rows are removed first.
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_FieldUserPermission_PE_ContentManage_ContentExtendField_ExtendFieldId",
                        column: x => x.ExtendFieldId,
                        principalTable: "PE_ContentManage_ContentExtendField",
                        principalColumn: "ExtendFieldId",
                        onDelete: ReferentialAction.Restrict);
                    // MoldId is nullable and uses Cascade, so deleting a mold also deletes its
                    // permission rows. Rows with a NULL MoldId are not affected.
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_FieldUserPermission_PE_ContentManage_ContentMold_MoldId",
                        column: x => x.MoldId,
                        principalTable: "PE_ContentManage_ContentMold",
                        principalColumn: "MoldId",
                        onDelete: ReferentialAction.Cascade);
                });

            // Both foreign-key columns are indexed. These indexes serve lookups and the checks the
            // constraints make on delete.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_FieldUserPermission_ExtendFieldId",
                table: "PE_ContentManage_FieldUserPermission",
                column: "ExtendFieldId");

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_FieldUserPermission_MoldId",
                table: "PE_ContentManage_FieldUserPermission",
                column: "MoldId");

            // RootNodeID 和 MasterNodeID
            migrationBuilder.AddColumn<int>(
                name: "MasterNodeID",
                table: "PE_ContentManage_Video",
                nullable: true,
                comment: "二级节点Id");

            // Each of the six content tables gets a nullable RootNodeID and MasterNodeID. They are
            // nullable so existing rows can take them before the fill. Rows the fill does not
            // reach stay NULL.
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

            // All twelve node columns must exist before the PL/SQL block that follows, because it
            // updates each of them by name.
            migrationBuilder.AddColumn<int>(
                name: "MasterNodeID",
                table: "PE_ContentManage_Archive",
                nullable: true,
                comment: "二级节点Id");

            // The following block walks the nodes by ascending NodeId and reads each node's Left,
            // Right, Depth and SiteId. Within the same site it finds the depth-0 and depth-1 nodes
            // whose interval encloses it; a node encloses itself, and a node that is not found
            // gives 0. Content in a depth-0 node gets RootNodeID set to its own NodeId and keeps
            // MasterNodeID NULL, while deeper nodes get both found ids. Example: A(1,10,depth 0)
            // holds B(2,7,depth 1), which holds C(3,4,depth 2), so content in C gets Root A and
            // Master B. Only NULL columns are written.
            migrationBuilder.AddColumn<int>(
                name: "RootNodeID",
                table: "PE_ContentManage_Archive",
                nullable: true,
                comment: "一级节点Id");

            // 2. 完成 一级节点Id 和 二级节点Id 的填充
            migrationBuilder.Sql( @"DECLARE
            	nodeIdVal int := 0;
            	siteIdVal int := 0;
            	leftVal int := 0;
            	rightVal int := 0;
            	depthVal int := 0;
            	rootNodeIDVal int := 0;
            	masterNodeIDVal int := 0;
            	cursor nodeCursor IS SELECT ""NodeId"" FROM ""PE_ContentManage_Node"" ORDER BY ""NodeId"" ASC;
            BEGIN
                  OPEN nodeCursor; --打开游标
                  LOOP
                  FETCH nodeCursor INTO nodeIdVal; --赋值给游标
                  exit when nodeCursor%notfound;
                  		SELECT ""Left"" INTO leftVal FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = nodeIdVal;
            				SELECT ""Right"" INTO rightVal FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = nodeIdVal;
            				SELECT ""Depth"" INTO depthVal FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = nodeIdVal;
            				SELECT ""SiteId"" INTO siteIdVal FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = nodeIdVal;
            				BEGIN
            					SELECT ""NodeId"" INTO rootNodeIDVal FROM ""PE_ContentManage_Node"" WHERE ""Left"" <= leftVal AND ""Right"" >= rightVal AND ""Depth"" = 0 AND ""SiteId"" = siteIdVal;
            					EXCEPTION
            					when no_data_found THEN
            					rootNodeIDVal := 0;
            				END;
            				BEGIN
            				    SELECT ""NodeId"" INTO masterNodeIDVal FROM ""PE_ContentManage_Node"" WHERE ""Left"" <= leftVal AND ""Right"" >= rightVal AND ""Depth"" = 1 AND ""SiteId"" = siteIdVal;
             				EXCEPTION
             				when no_data_found THEN
             				masterNodeIDVal := 0;
            				END;
            				IF depthVal = 0 THEN
            					UPDATE ""PE_ContentManage_Article"" SET ""RootNodeID"" = ""NodeId"" WHERE ""NodeId"" = nodeIdVal AND ""RootNodeID"" IS NULL;
            					UPDATE ""PE_ContentManage_Content"" SET ""RootNodeID"" = ""NodeId"" WHERE ""NodeId"" = nodeIdVal AND ""RootNodeID"" IS NULL;
            					UPDATE ""PE_ContentManage_Photo"" SET ""RootNodeID"" = ""NodeId"" WHERE ""NodeId"" = nodeIdVal AND ""RootNodeID"" IS NULL;
            					UPDATE ""PE_ContentManage_Video"" SET ""RootNodeID"" = ""NodeId"" WHERE ""NodeId"" = nodeIdVal AND ""RootNodeID"" IS NULL;
            					UPDATE ""PE_ContentManage_PublicInformation"" SET ""RootNodeID"" = ""NodeId"" WHERE ""NodeId"" = nodeIdVal AND ""RootNodeID"" IS NULL;
            					UPDATE ""PE_ContentManage_Archive"" SET ""RootNodeID"" = ""NodeId"" WHERE ""NodeId"" = nodeIdVal AND ""RootNodeID"" IS NULL;
            				ELSIF depthVal >= 1 THEN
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
                  END LOOP;
                  CLOSE nodeCursor; --关闭游标
            END;" );

            // Per-node flag table for pending content. It has no foreign key or unique key, so
            // each NodeId ends up with one row only because of the de-duplicating deletes below.
            migrationBuilder.CreateTable(
                name: "PE_ContentManage_NodeExistsPendingAudit",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false,comment: "ID").Annotation("Oracle:Identity", "START WITH 1 INCREMENT BY 1"),
                    NodeId = table.Column<int>(nullable: false),
                    SiteId = table.Column<int>(nullable: false,comment: "所属站点Id"),
                    ExistsPendingAudit = table.Column<bool>(nullable: false,comment: "是否有待审核数据")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PE_ContentManage_NodeExistsPendingAudit", x => x.Id);
                });

            // Same shape as the table above, but it flags nodes whose articles have comments
            // waiting for review.
            migrationBuilder.CreateTable(
                name: "PE_ContentManage_NodeExistsPendingAuditComment",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false,comment: "ID").Annotation("Oracle:Identity", "START WITH 1 INCREMENT BY 1"),
                    NodeId = table.Column<int>(nullable: false),
                    SiteId = table.Column<int>(nullable: false,comment: "所属站点Id"),
                    ExistsPendingAuditComment = table.Column<bool>(nullable: false,comment: "是否有待审核数据")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PE_ContentManage_NodeExistsPendingAuditComment", x => x.Id);
                });

            // These indexes are not unique, because duplicate NodeIds are inserted first and
            // removed afterwards.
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

            // 生成评论和节点待审核
            migrationBuilder.Sql( "update \"PE_ContentManage_Article\" set \"AnyPendingAuditComment\" = 1  where \"EnabledComment\" = 1 and \"ContentId\" in (select \"SourceId\" from \"PE_ContentManage_ArticleComment\" where \"Status\" = 0);" );
            // The statement before this one set AnyPendingAuditComment for articles that have
            // comments enabled and any comment with Status 0. This one sets LatestCommentTime to
            // the largest CreateTime among an article's comments; for example, comments at 10:00
            // and 12:00 give 12:00. The IN filter limits it to commented articles with comments
            // enabled, so all other articles keep NULL.
            migrationBuilder.Sql( "update \"PE_ContentManage_Article\"  set \"LatestCommentTime\" = (SELECT max(\"CreateTime\") FROM \"PE_ContentManage_ArticleComment\" WHERE \"PE_ContentManage_ArticleComment\".\"SourceId\" = \"PE_ContentManage_Article\".\"ContentId\") where \"PE_ContentManage_Article\".\"EnabledComment\" = 1 and \"PE_ContentManage_Article\".\"ContentId\" IN(SELECT \"SourceId\" FROM \"PE_ContentManage_ArticleComment\"); " );
            // Seeds one row per flagged article, with SiteId taken from its node. The inner join
            // drops articles whose NodeId has no node row, and several flagged articles in one
            // node repeat that NodeId.
            migrationBuilder.Sql( @"insert into ""PE_ContentManage_NodeExistsPendingAuditComment""  (""NodeId"", ""SiteId"", ""ExistsPendingAuditComment"")
            select ""a"".""NodeId"", ""b"".""SiteId"", 1 from ""PE_ContentManage_Article"" ""a"" inner join ""PE_ContentManage_Node"" ""b"" on ""a"".""NodeId"" = ""b"".""NodeId"" where ""a"".""AnyPendingAuditComment"" = 1; " );
            // Keeps only the lowest Id for each NodeId; for example, rows 3, 5 and 9 for one node
            // leave only 3. This lets the loop after this line handle each seeded node once. For
            // each seeded node, that loop inserts every node in the same site whose Left/Right
            // interval encloses it and whose NodeStatus is not 0. That set holds its ancestors and
            // can include the node itself.
            migrationBuilder.Sql( "  delete from \"PE_ContentManage_NodeExistsPendingAuditComment\" where \"Id\" not in (select \"dt\".\"id\" from (select min(\"Id\") as \"id\" from \"PE_ContentManage_NodeExistsPendingAuditComment\" group by \"NodeId\") \"dt\");" );

            // 获取上述节点的上级节点
            migrationBuilder.Sql( @"            DECLARE
            	nodeIdVal int := 0;
            	leftVal int := 0;
            	rightVal int := 0;
            	siteIdVal int :=0;
            	cursor nodeCursor is SELECT ""NodeId"" FROM ""PE_ContentManage_NodeExistsPendingAuditComment"" ORDER BY ""NodeId"" ASC;
          BEGIN
                  OPEN nodeCursor; --打开游标
                  LOOP
                  FETCH nodeCursor INTO nodeIdVal; --赋值给游标
                  exit when nodeCursor%notfound;
                       SELECT ""Left"" into leftVal FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = nodeIdVal;
                       SELECT ""Right"" into rightVal FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = nodeIdVal;
                      SELECT ""SiteId"" into siteIdVal FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = nodeIdVal;
                      INSERT INTO ""PE_ContentManage_NodeExistsPendingAuditComment"" (""NodeId"", ""SiteId"", ""ExistsPendingAuditComment"")
                     SELECT ""NodeId"", ""SiteId"", 1 FROM ""PE_ContentManage_Node"" WHERE ""NodeStatus"" != 0 and ""Left"" <= leftVal and ""Right"" >= rightVal and ""SiteId"" = siteIdVal;
                    leftVal:= 0;
                    rightVal:= 0;
                    siteIdVal:= 0;
                  END LOOP;
                  CLOSE nodeCursor; --关闭游标
            END;" );
            // Oracle fixes a cursor's rows at OPEN, so the rows the loop inserted are not visited
            // again. Those rows repeat NodeIds, both for ancestors shared by siblings and for
            // nodes already seeded, and this delete again keeps the lowest Id per node.
            migrationBuilder.Sql( "  delete from \"PE_ContentManage_NodeExistsPendingAuditComment\" where \"Id\" not in (select \"dt\".\"id\" from (select min(\"Id\") as \"id\" from \"PE_ContentManage_NodeExistsPendingAuditComment\" group by \"NodeId\") \"dt\");" );

            // 2. 生成节点表 待审核表。
            migrationBuilder.Sql( @" insert into ""PE_ContentManage_NodeExistsPendingAudit""   (""NodeId"",""SiteId"",""ExistsPendingAudit"")
            select ""a"".""NodeId"",""b"".""SiteId"",1 from ""PE_ContentManage_Article"" ""a"" inner join ""PE_ContentManage_Node"" ""b"" on ""a"".""NodeId"" = ""b"".""NodeId"" where ""a"".""Status"" = 0;" );
            // Each of the six inserts adds one row per content item with Status 0, joined to its
            // node to get SiteId. A node that holds several pending items, in one table or across
            // tables, gets several rows.
            migrationBuilder.Sql( @" insert into ""PE_ContentManage_NodeExistsPendingAudit""   (""NodeId"",""SiteId"",""ExistsPendingAudit"")
            select ""a"".""NodeId"",""b"".""SiteId"",1 from ""PE_ContentManage_Photo"" ""a"" inner join ""PE_ContentManage_Node"" ""b"" on ""a"".""NodeId"" = ""b"".""NodeId"" where ""a"".""Status"" = 0;" );
            // In each of these inserts the inner join drops content rows whose NodeId matches no
            // node.
            migrationBuilder.Sql( @" insert into ""PE_ContentManage_NodeExistsPendingAudit""   (""NodeId"",""SiteId"",""ExistsPendingAudit"")
            select ""a"".""NodeId"",""b"".""SiteId"",1 from ""PE_ContentManage_Video"" ""a"" inner join ""PE_ContentManage_Node"" ""b"" on ""a"".""NodeId"" = ""b"".""NodeId"" where ""a"".""Status"" = 0;" );
            migrationBuilder.Sql( @" insert into ""PE_ContentManage_NodeExistsPendingAudit""   (""NodeId"",""SiteId"",""ExistsPendingAudit"")
            select ""a"".""NodeId"",""b"".""SiteId"",1 from ""PE_ContentManage_Content"" ""a"" inner join ""PE_ContentManage_Node"" ""b"" on ""a"".""NodeId"" = ""b"".""NodeId"" where ""a"".""Status"" = 0;" );
            migrationBuilder.Sql( @" insert into ""PE_ContentManage_NodeExistsPendingAudit""   (""NodeId"",""SiteId"",""ExistsPendingAudit"")
            select ""a"".""NodeId"",""b"".""SiteId"",1 from ""PE_ContentManage_PublicInformation"" ""a"" inner join ""PE_ContentManage_Node"" ""b"" on ""a"".""NodeId"" = ""b"".""NodeId"" where ""a"".""Status"" = 0;" );
            migrationBuilder.Sql( @" insert into ""PE_ContentManage_NodeExistsPendingAudit""   (""NodeId"",""SiteId"",""ExistsPendingAudit"")
            select ""a"".""NodeId"",""b"".""SiteId"",1 from ""PE_ContentManage_Archive"" ""a"" inner join ""PE_ContentManage_Node"" ""b"" on ""a"".""NodeId"" = ""b"".""NodeId"" where ""a"".""Status"" = 0;" );

            // Applies the same pattern as the comment table. It keeps the lowest Id per NodeId,
            // then adds every enclosing node with a NodeStatus other than 0 for each remaining
            // node. A final delete then leaves one row per node.
            migrationBuilder.Sql( "  delete from \"PE_ContentManage_NodeExistsPendingAudit\" where \"Id\" not in (select \"dt\".\"id\" from (select min(\"Id\") as \"id\" from \"PE_ContentManage_NodeExistsPendingAudit\" group by \"NodeId\") \"dt\");" );

            // 获取节点的上级节点。
            migrationBuilder.Sql( @"            DECLARE
            	nodeIdVal int := 0;
            	leftVal int := 0;
            	rightVal int := 0;
            	siteIdVal int :=0;
            	cursor nodeCursor is SELECT ""NodeId"" FROM ""PE_ContentManage_NodeExistsPendingAudit"" ORDER BY ""NodeId"" ASC;
          BEGIN
                  OPEN nodeCursor; --打开游标
                  LOOP
                  FETCH nodeCursor INTO nodeIdVal; --赋值给游标
                  exit when nodeCursor%notfound;
                       SELECT ""Left"" into leftVal FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = nodeIdVal;
                       SELECT ""Right"" into rightVal FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = nodeIdVal;
                      SELECT ""SiteId"" into siteIdVal FROM ""PE_ContentManage_Node"" WHERE ""NodeId"" = nodeIdVal;
                      INSERT INTO ""PE_ContentManage_NodeExistsPendingAudit"" (""NodeId"", ""SiteId"", ""ExistsPendingAudit"")
                     SELECT ""NodeId"", ""SiteId"", 1 FROM ""PE_ContentManage_Node"" WHERE ""NodeStatus"" != 0 and ""Left"" <= leftVal and ""Right"" >= rightVal and ""SiteId"" = siteIdVal;
                    leftVal:= 0;
                    rightVal:= 0;
                    siteIdVal:= 0;
                  END LOOP;
                  CLOSE nodeCursor; --关闭游标
            END;" );

            // 处理重复的id
            migrationBuilder.Sql( "  delete from \"PE_ContentManage_NodeExistsPendingAudit\" where \"Id\" not in (select \"dt\".\"id\" from (select min(\"Id\") as \"id\" from \"PE_ContentManage_NodeExistsPendingAudit\" group by \"NodeId\") \"dt\");" );

            // 节点增加 EnableModifyAfterAudit 审核通过后允许修改。
            migrationBuilder.AddColumn<bool>(
                name: "EnableModifyAfterAudit",
                table: "PE_ContentManage_Node",
                defaultValue: true,
                comment: "是否允许修改已经审核通过的内容");

            // EnableModifyAfterAudit above is NOT NULL with a default of true, so existing nodes
            // allow edits after approval. The LastStatus columns are nullable and stay NULL for
            // existing rows, since nothing in this migration writes them.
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

            // The node table gets its own nullable LastNodeStatus, which is also left unset here.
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

            // These are plain indexes on the new status columns and add no constraint.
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

            //发布数据表 外键非必须
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Video_MasterNodeID",
                table: "PE_ContentManage_Video",
                column: "MasterNodeID");

            // The node columns get indexes but no foreign keys. So when the fill finds no
            // enclosing root or second-level node and stores 0, no constraint rejects it.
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

            // The node-column indexes are created after the fill, so its updates did not have to
            // maintain these indexes row by row.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Archive_RootNodeID",
                table: "PE_ContentManage_Archive",
                column: "RootNodeID");
        }
    }
}
