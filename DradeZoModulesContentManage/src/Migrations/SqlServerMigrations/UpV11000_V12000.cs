/*
 * Upgrades the content-management schema on SQL Server and then fills the new data with raw T-SQL.
 * It adds comment-audit columns, per-item RootNodeID/MasterNodeID and LastStatus columns, two
 * per-node flag tables and a field permission table. Up runs strictly in order: each column is
 * added before the script that fills it, and the RootNodeID/MasterNodeID indexes are created after
 * their backfill. The node scripts rely on the nested-set Left/Right/Depth values in
 * PE_ContentManage_Node, where node A encloses node B when A.Left <= B.Left and A.Right >=
 * B.Right. Both flag tables are filled the same way: insert, reduce to one row per NodeId,
 * propagate to enclosing nodes, then reduce again.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using DradeZo.Modules.ContentManage.Data;

namespace DradeZo.Modules.ContentManage.Migrations.SqlServerMigrations
{
    [DbContext(typeof(ContentManageDbContext))]
    [Migration("20220519024102_UpV11000_V12000")]
    public partial class UpV11000_V12000 : Migration
    {
        /// <summary>
        /// Steps depend on earlier ones. The SQL backfills read and write columns added above them,
        /// and the node-propagation loops need the first-pass rows and the first dedupe to have
        /// run. Moving a Sql call before the AddColumn it touches would fail on a missing column.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing comments start with no reviewer. The index and foreign key
            // below tie this column to PE_Common_Administrator.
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

            // 46 characters is enough for the longest textual IPv6 address, which is 45
            // characters.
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

            // Non-nullable with a false default, so every existing article gets 0 here. The update
            // further down then sets 1 where a comment is waiting for review.
            migrationBuilder.AddColumn<bool>(
                name: "AnyPendingAuditComment",
                table: "PE_ContentManage_Article",
                nullable: false,
                defaultValue: false,
                comment: "是否有待审核评论");

            // Left NULL for existing rows until the backfill below copies in the newest comment
            // time. Articles with no comments, or with comments disabled, stay NULL.
            migrationBuilder.AddColumn<DateTime>(
                name: "LatestCommentTime",
                table: "PE_ContentManage_Article",
                nullable: true,
                comment: "最新评论时间");

            // The index on AdministratorId is created before the foreign key that uses the same
            // column.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_ArticleComment_AdministratorId",
                table: "PE_ContentManage_ArticleComment",
                column: "AdministratorId");

            // Restrict means an administrator row that is still referenced by any comment's
            // AdministratorId cannot be deleted. Comments with a NULL AdministratorId are not
            // constrained.
            migrationBuilder.AddForeignKey(
                name: "FK_PE_ContentManage_ArticleComment_PE_Common_Administrator_AdministratorId",
                table: "PE_ContentManage_ArticleComment",
                column: "AdministratorId",
                principalTable: "PE_Common_Administrator",
                principalColumn: "AdministratorId",
                onDelete: ReferentialAction.Restrict);

            // Existing configuration rows receive 0 through the default, because the column is
            // non-nullable.
            migrationBuilder.AddColumn<int>(
                name: "UserContributeEditorType",
                table: "PE_ContentManage_SiteContentManageConfig",
                nullable: false,
                defaultValue: 0,
                comment: "用户投稿编辑器类型");

            // Links a content mold, and optionally one of its extend fields, to a UserGroupIds
            // string. No rows are inserted here.
            migrationBuilder.CreateTable(
                name: "PE_ContentManage_FieldUserPermission",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false, comment: "ID")
                        .Annotation("SqlServer:Identity", "1, 1"),
                    MoldId = table.Column<int>(nullable: false),
                    UserGroupIds = table.Column<string>(nullable: true),
                    ExtendFieldId = table.Column<int>(nullable: true)
                },
                constraints: table =>
                {
                    // Id is an identity starting at 1 with step 1, so generated keys are never 0.
                    table.PrimaryKey("PK_PE_ContentManage_FieldUserPermission", x => x.Id);
                    // ExtendFieldId is nullable and uses Restrict, so an extend field cannot be
                    // deleted while permission rows point to it.
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_FieldUserPermission_PE_ContentManage_ContentExtendField_ExtendFieldId",
                        column: x => x.ExtendFieldId,
                        principalTable: "PE_ContentManage_ContentExtendField",
                        principalColumn: "ExtendFieldId",
                        onDelete: ReferentialAction.Restrict);
                    // Cascade: deleting a content mold also deletes every permission row for that
                    // mold.
                    table.ForeignKey(
                        name: "FK_PE_ContentManage_FieldUserPermission_PE_ContentManage_ContentMold_MoldId",
                        column: x => x.MoldId,
                        principalTable: "PE_ContentManage_ContentMold",
                        principalColumn: "MoldId",
                        onDelete: ReferentialAction.Cascade);
                });

            // Indexes on both foreign key columns support joins and the referential checks made on
            // deletes.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_FieldUserPermission_ExtendFieldId",
                table: "PE_ContentManage_FieldUserPermission",
                column: "ExtendFieldId");

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_FieldUserPermission_MoldId",
                table: "PE_ContentManage_FieldUserPermission",
                column: "MoldId");

            // This and the following eleven AddColumn calls give six content tables (Video,
            // PublicInformation, Photo, Content, Article, Archive) a nullable RootNodeID and
            // MasterNodeID. Rows stay NULL until the script below fills them. Rows whose NodeId
            // matches no node are never updated.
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

            // Fills RootNodeID and MasterNodeID by stepping through every integer site id and node
            // id from 0 to the maximum, skipping ids that do not exist. A depth-0 node is its own
            // root. A depth-1 node is its own master, and its root is the depth-0 node that
            // encloses it. Deeper nodes look up both. Example: root L=1,R=20, depth-1 L=2,R=10,
            // depth-2 node L=3,R=8 takes its root from the first and its master from the second.
            // Variables are reset after each node because a SELECT that matches no row leaves the
            // old value in place. A NULL MAX stops the loop from running.
            migrationBuilder.Sql(@"DECLARE @siteId INT -- 当前站点id
DECLARE @maxSiteId INT -- 最大站点id
SET @siteId = 0
SET @maxSiteId = (SELECT MAX(siteid) FROM PE_Common_Site)
WHILE @siteId <= @maxSiteId --循环所有站点
BEGIN
	IF EXISTS(SELECT SiteId FROM PE_Common_Site WHERE SiteId = @siteId) --判断是否存在站点
	BEGIN
		DECLARE @nodeId INT -- 当前节点
		DECLARE @maxNodeId INT -- 最大节点id
		DECLARE @left INT -- 当前节点左值
		DECLARE @right INT -- 当前节点右值
		DECLARE @depth INT -- 当前节点深度
		DECLARE @rootNodeID INT -- 当前节点一级节点字段RootNodeID
		DECLARE @masterNodeID INT -- 当前节点二级节点字段MasterNodeID
		SET @nodeId = 0
		SET @maxNodeId = (SELECT MAX(NodeId) FROM PE_ContentManage_Node WHERE SiteId = @siteId)
		WHILE @nodeId <= @maxNodeId --循环本站点下所有节点
		BEGIN
			IF EXISTS(SELECT NodeId FROM PE_ContentManage_Node WHERE NodeId = @nodeId AND SiteId = @siteId) --判断是否存在节点
			BEGIN
				SELECT @left = [left],@right = [right],@depth = depth FROM PE_ContentManage_Node WHERE NodeId = @nodeId AND SiteId = @siteId
				IF @depth = 0 --文章节点为一级节点，需要设置一级节点字段RootNodeID为文章所属节点
				BEGIN
					UPDATE PE_ContentManage_Article SET RootNodeID = NodeId WHERE NodeId = @nodeId
					UPDATE PE_ContentManage_Content SET RootNodeID = NodeId WHERE NodeId = @nodeId
					UPDATE PE_ContentManage_Photo SET RootNodeID = NodeId WHERE NodeId = @nodeId
					UPDATE PE_ContentManage_Video SET RootNodeID = NodeId WHERE NodeId = @nodeId
					UPDATE PE_ContentManage_PublicInformation SET RootNodeID = NodeId WHERE NodeId = @nodeId
					UPDATE PE_ContentManage_Archive SET RootNodeID = NodeId WHERE NodeId = @nodeId
				END
				ELSE IF @depth = 1 --文章节点为二级节点，需要设置一级节点字段RootNodeID
				BEGIN
					SELECT @rootNodeID = NodeId FROM PE_ContentManage_Node WHERE [Left] <= @left AND [Right] >= @right AND Depth = 0 AND SiteId = @siteId
					UPDATE PE_ContentManage_Article SET RootNodeID = @rootNodeID WHERE NodeId = @nodeId
					UPDATE PE_ContentManage_Content SET RootNodeID = @rootNodeID WHERE NodeId = @nodeId
					UPDATE PE_ContentManage_Photo SET RootNodeID = @rootNodeID WHERE NodeId = @nodeId
					UPDATE PE_ContentManage_Video SET RootNodeID = @rootNodeID WHERE NodeId = @nodeId
					UPDATE PE_ContentManage_PublicInformation SET RootNodeID = @rootNodeID WHERE NodeId = @nodeId
					UPDATE PE_ContentManage_Archive SET RootNodeID = @rootNodeID WHERE NodeId = @nodeId
					--文章节点为二级节点，需要设置二级节点字段MasterNodeID为文章所属节点
					UPDATE PE_ContentManage_Article SET MasterNodeID = NodeId WHERE NodeId = @nodeId
					UPDATE PE_ContentManage_Content SET MasterNodeID = NodeId WHERE NodeId = @nodeId
					UPDATE PE_ContentManage_Photo SET MasterNodeID = NodeId WHERE NodeId = @nodeId
					UPDATE PE_ContentManage_Video SET MasterNodeID = NodeId WHERE NodeId = @nodeId
					UPDATE PE_ContentManage_PublicInformation SET MasterNodeID = NodeId WHERE NodeId = @nodeId
					UPDATE PE_ContentManage_Archive SET MasterNodeID = NodeId WHERE NodeId = @nodeId
				END
				ELSE IF @depth >= 2 --文章节点为三级以上节点，需要设置一级节点字段RootNodeID和二级节点字段MasterNodeID
				BEGIN
					SELECT @rootNodeID = NodeId FROM PE_ContentManage_Node WHERE [Left] <= @left AND [Right] >= @right AND Depth = 0 AND SiteId = @siteId
					SELECT @masterNodeID = NodeId FROM PE_ContentManage_Node WHERE [Left] <= @left AND [Right] >= @right AND Depth = 1 AND SiteId = @siteId
					UPDATE PE_ContentManage_Article SET RootNodeID = @rootNodeID WHERE NodeId = @nodeId
					UPDATE PE_ContentManage_Content SET RootNodeID = @rootNodeID WHERE NodeId = @nodeId
					UPDATE PE_ContentManage_Photo SET RootNodeID = @rootNodeID WHERE NodeId = @nodeId
					UPDATE PE_ContentManage_Video SET RootNodeID = @rootNodeID WHERE NodeId = @nodeId
					UPDATE PE_ContentManage_PublicInformation SET RootNodeID = @rootNodeID WHERE NodeId = @nodeId
					UPDATE PE_ContentManage_Archive SET RootNodeID = @rootNodeID WHERE NodeId = @nodeId

					UPDATE PE_ContentManage_Article SET MasterNodeID = @masterNodeID WHERE NodeId = @nodeId
					UPDATE PE_ContentManage_Content SET MasterNodeID = @masterNodeID WHERE NodeId = @nodeId
					UPDATE PE_ContentManage_Photo SET MasterNodeID = @masterNodeID WHERE NodeId = @nodeId
					UPDATE PE_ContentManage_Video SET MasterNodeID = @masterNodeID WHERE NodeId = @nodeId
					UPDATE PE_ContentManage_PublicInformation SET MasterNodeID = @masterNodeID WHERE NodeId = @nodeId
					UPDATE PE_ContentManage_Archive SET MasterNodeID = @masterNodeID WHERE NodeId = @nodeId
				END
			END
			SET @nodeId = @nodeId +1
			SET @left = 0
			SET @right = 0
			SET @depth = 0
			SET @rootNodeID = 0
			SET @masterNodeID = 0
		END
	END
    SET @siteId = @siteId +1
END");

            // One row per node that has pending content, with SiteId copied in. There is no
            // foreign key to the node table. Uniqueness per NodeId is kept only by the delete
            // statements further down, not by a constraint.
            migrationBuilder.CreateTable(
                name: "PE_ContentManage_NodeExistsPendingAudit",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false, comment: "ID")
                        .Annotation("SqlServer:Identity", "1, 1"),
                    NodeId = table.Column<int>(nullable: false),
                    SiteId = table.Column<int>(nullable: false, comment: "所属站点Id"),
                    ExistsPendingAudit = table.Column<bool>(nullable: false, comment: "是否有待审核数据")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PE_ContentManage_NodeExistsPendingAudit", x => x.Id);
                });

            // Same layout as the table above, but it flags nodes that hold articles with comments
            // pending review.
            migrationBuilder.CreateTable(
                name: "PE_ContentManage_NodeExistsPendingAuditComment",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false, comment: "ID")
                        .Annotation("SqlServer:Identity", "1, 1"),
                    NodeId = table.Column<int>(nullable: false),
                    SiteId = table.Column<int>(nullable: false, comment: "所属站点Id"),
                    ExistsPendingAuditComment = table.Column<bool>(nullable: false, comment: "是否有待审核数据")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PE_ContentManage_NodeExistsPendingAuditComment", x => x.Id);
                });

            // Non-unique indexes on NodeId and SiteId for both flag tables. The NodeId index also
            // serves the dedupe grouping.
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

            // Sets the flag for comment-enabled articles whose ContentId appears as SourceId on
            // any comment with Status 0. This needs the column added above, and all other articles
            // keep the default of 0.
            migrationBuilder.Sql("update PE_ContentManage_Article set AnyPendingAuditComment = 1  where EnabledComment = 1 and ContentId in (select SourceId from PE_ContentManage_ArticleComment where Status = 0)");

            // Groups comments by SourceId and takes the latest CreateTime per group. For example,
            // comments on source 7 created at 09:00 and 11:30 set that article's LatestCommentTime
            // to 11:30. Only articles with EnabledComment = 1 are updated.
            migrationBuilder.Sql("update PE_ContentManage_Article  set LatestCommentTime = t.CreateTime from ( select SourceId,max(CreateTime) as CreateTime from PE_ContentManage_ArticleComment group by SourceId ) t where PE_ContentManage_Article.EnabledComment = 1 and PE_ContentManage_Article.ContentId = t.SourceId ");

            // First pass. Inserts one row for every flagged article, so a node with three such
            // articles gets three identical rows here. The dedupe that follows collapses them.
            migrationBuilder.Sql(@" insert into PE_ContentManage_NodeExistsPendingAuditComment            
([NodeId]
,[SiteId]
,[ExistsPendingAuditComment])
select a.[NodeId],b.[SiteId],1 from PE_ContentManage_Article a inner join PE_ContentManage_Node b on a.NodeId = b.NodeId
where a.AnyPendingAuditComment = 1
");

            // Keeps only the lowest Id per NodeId and deletes the rest. The propagation loop that
            // follows depends on this, because it visits each remaining row and would otherwise
            // insert the same ancestors once per duplicate.
            migrationBuilder.Sql("  delete from PE_ContentManage_NodeExistsPendingAuditComment where id not in (select dt.id from (select min(id) as id from PE_ContentManage_NodeExistsPendingAuditComment group by NodeId) dt)");

            // 是否存在待审核评论字段升级sql脚本
            migrationBuilder.Sql(@"DECLARE @Id INT -- 当前id
DECLARE @maxId INT -- 最大id
SET @Id = 0
SET @maxId = (SELECT MAX(Id) FROM PE_ContentManage_NodeExistsPendingAuditComment)
WHILE @Id <= @maxId --循环所有id
BEGIN
	IF EXISTS(SELECT NodeId FROM PE_ContentManage_NodeExistsPendingAuditComment WHERE Id = @Id) --判断是否存在
	BEGIN
		DECLARE @nodeId INT -- 当前节点
		DECLARE @left INT -- 当前节点左值
		DECLARE @right INT -- 当前节点右值
		DECLARE @siteId INT -- 当前站点id
		SELECT @nodeId = NodeId,@siteId = SiteId  FROM PE_ContentManage_NodeExistsPendingAuditComment WHERE Id = @Id
		SELECT @left = [left],@right = [right], @siteId = SiteId FROM PE_ContentManage_Node WHERE NodeId = @nodeId and SiteId = @siteId
		INSERT INTO PE_ContentManage_NodeExistsPendingAuditComment ([NodeId],[SiteId],[ExistsPendingAuditComment])
		SELECT NodeId,SiteId,1 FROM PE_ContentManage_Node WHERE NodeStatus != 0 and [Left] <=@left and [Right] >= @right and SiteId = @siteId
	END
    SET @Id = @Id +1
END");

            // The propagation loop above reads @maxId once before it starts, so rows it inserts
            // beyond that Id are not visited again. It also inserts the starting node itself and
            // ancestors that already have rows when their NodeStatus is not 0. This second dedupe
            // leaves one row per NodeId again, keeping the lowest Id.
            migrationBuilder.Sql("  delete from PE_ContentManage_NodeExistsPendingAuditComment where id not in (select dt.id from (select min(id) as id from PE_ContentManage_NodeExistsPendingAuditComment group by NodeId) dt)");

            // 是否存在待审核数据字段升级sql脚本
            migrationBuilder.Sql(@" insert into PE_ContentManage_NodeExistsPendingAudit            
([NodeId]
,[SiteId]
,[ExistsPendingAudit])
select a.[NodeId],b.[SiteId],1 from PE_ContentManage_Article a inner join PE_ContentManage_Node b on a.NodeId = b.NodeId
where a.Status = 0");
            // The same first-pass insert repeats for Photo, Video, Content, PublicInformation and
            // Archive. Each of them flags the node of every item with Status 0, so a node can
            // collect rows from several tables at once.
            migrationBuilder.Sql(@" insert into PE_ContentManage_NodeExistsPendingAudit            
([NodeId]
,[SiteId]
,[ExistsPendingAudit])
select a.[NodeId],b.[SiteId],1 from PE_ContentManage_Photo a inner join PE_ContentManage_Node b on a.NodeId = b.NodeId
where a.Status = 0");
            migrationBuilder.Sql(@" insert into PE_ContentManage_NodeExistsPendingAudit            
([NodeId]
,[SiteId]
,[ExistsPendingAudit])
select a.[NodeId],b.[SiteId],1 from PE_ContentManage_Video a inner join PE_ContentManage_Node b on a.NodeId = b.NodeId
where a.Status = 0");
            migrationBuilder.Sql(@" insert into PE_ContentManage_NodeExistsPendingAudit            
([NodeId]
,[SiteId]
,[ExistsPendingAudit])
select a.[NodeId],b.[SiteId],1 from PE_ContentManage_Content a inner join PE_ContentManage_Node b on a.NodeId = b.NodeId
where a.Status = 0");
            migrationBuilder.Sql(@" insert into PE_ContentManage_NodeExistsPendingAudit            
([NodeId]
,[SiteId]
,[ExistsPendingAudit])
select a.[NodeId],b.[SiteId],1 from PE_ContentManage_PublicInformation a inner join PE_ContentManage_Node b on a.NodeId = b.NodeId
where a.Status = 0");
            migrationBuilder.Sql(@" insert into PE_ContentManage_NodeExistsPendingAudit            
([NodeId]
,[SiteId]
,[ExistsPendingAudit])
select a.[NodeId],b.[SiteId],1 from PE_ContentManage_Archive a inner join PE_ContentManage_Node b on a.NodeId = b.NodeId
where a.Status = 0");

            // Collapses the rows from all six content tables to one per NodeId before propagation,
            // so each node is expanded only once.
            migrationBuilder.Sql("  delete from PE_ContentManage_NodeExistsPendingAudit where id not in (select dt.id from (select min(id) as id from PE_ContentManage_NodeExistsPendingAudit group by NodeId) dt)");

            // For each surviving row, looks up the node's Left/Right within the row's site. It
            // then inserts every node of that site with NodeStatus other than 0 that encloses it,
            // the node itself included, so a pending item flags the whole ancestor chain. Ids are
            // walked from 0 to the maximum read before the loop starts.
            migrationBuilder.Sql(@"DECLARE @Id INT -- 当前id
DECLARE @maxId INT -- 最大id
SET @Id = 0
SET @maxId = (SELECT MAX(Id) FROM PE_ContentManage_NodeExistsPendingAudit)
WHILE @Id <= @maxId --循环所有id
BEGIN
	IF EXISTS(SELECT NodeId FROM PE_ContentManage_NodeExistsPendingAudit WHERE Id = @Id) --判断是否存在
	BEGIN
		DECLARE @nodeId INT -- 当前节点
		DECLARE @left INT -- 当前节点左值
		DECLARE @right INT -- 当前节点右值
		DECLARE @siteId INT -- 当前站点id
		SELECT @nodeId = NodeId,@siteId = SiteId  FROM PE_ContentManage_NodeExistsPendingAudit WHERE Id = @Id
		SELECT @left = [left],@right = [right] FROM PE_ContentManage_Node WHERE NodeId = @nodeId and SiteId = @siteId
		INSERT INTO PE_ContentManage_NodeExistsPendingAudit ([NodeId],[SiteId],[ExistsPendingAudit])
		SELECT NodeId,SiteId,1 FROM PE_ContentManage_Node WHERE NodeStatus != 0 and [Left] <=@left and [Right] >= @right and SiteId = @siteId
	END
    SET @Id = @Id +1
END");

            // Final dedupe. Propagation from sibling nodes inserts the same ancestors more than
            // once, so this keeps the lowest Id for each NodeId.
            migrationBuilder.Sql("  delete from PE_ContentManage_NodeExistsPendingAudit where id not in (select dt.id from (select min(id) as id from PE_ContentManage_NodeExistsPendingAudit group by NodeId) dt)");

            // Non-nullable with a true default, so every existing node starts out allowing edits
            // to approved content.
            migrationBuilder.AddColumn<bool>(
                name: "EnableModifyAfterAudit",
                table: "PE_ContentManage_Node",
                nullable: false,
                defaultValue: true,
                comment: "是否允许修改已经审核通过的内容");

            // This and the following LastStatus columns, including LastNodeStatus on the node
            // table, are nullable and get no backfill here. Existing rows start as NULL.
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

            // Indexes on the LastStatus and LastNodeStatus columns of the six content tables and
            // the node table.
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

            // These RootNodeID and MasterNodeID indexes are created after the backfill script, so
            // they are built once over the filled data and are not maintained row by row during
            // the updates.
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
