/*
 * Schema and data migration for SQL Server that drops seven unique ContentId/NodeId indexes on the
 * content tables and then rewrites stored data. The indexes can only go after the foreign keys
 * referencing those columns are removed, so Up saves each key's definition in a temp table, drops
 * the keys, drops the indexes, and re-adds the keys from the saved rows. Up then runs a text
 * replacement on six content tables and recomputes the pending-audit flag per node. Down recreates
 * the seven indexes as unique.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using DradeZo.Modules.ContentManage.Data;

namespace DradeZo.Modules.ContentManage.Migrations.SqlServerMigrations
{
    [DbContext(typeof(ContentManageDbContext))]
    [Migration("20220714060211_UpV12100_V12200")]
    public partial class UpV12100_V12200 : Migration
    {
        /// <summary>
        /// Runs three steps in order: the key-and-index batch, the text replacements, then the flag
        /// recompute, each passed to the database as raw SQL.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // ROW_NUMBER gives the saved keys contiguous RowIds 1..n, so stepping @rowId by one
            // visits each row. For example, three matching keys give RowIds 1, 2 and 3. If no key
            // matches, Min and Max are NULL, the WHILE test is not true, and both loops are
            // skipped. Keys are dropped before the indexes because SQL Server refuses to drop an
            // index a foreign key depends on. When keys are re-added, REPLACE turns the catalog's
            // action names into constraint syntax, so NO_ACTION becomes NO ACTION and SET_NULL
            // becomes SET NULL. Each index drop is guarded by a sys.indexes lookup, so a missing
            // index is skipped.
            migrationBuilder.Sql(@"
				IF OBJECT_ID('tempdb.dbo.#fkTempTable','U') IS NOT NULL DROP TABLE dbo.#fkTempTable;
				GO
				--外键信息
				SELECT ROW_NUMBER() OVER (ORDER BY references_table_column) as RowId,* 
					INTO #fkTempTable
					FROM
					(
						select fk.name AS foreign_key_name,
							  oSub.name AS table_name,
							  SubCol.name AS table_column,
							  oMain.name AS references_table_name,
							  MainCol.name AS references_table_column,
							  fk.delete_referential_action_desc, -- 删除级联关系
							  fk.update_referential_action_desc -- 更新级联关系
						FROM      sys.foreign_keys fk
						JOIN      sys.all_objects oSub ON(fk.parent_object_id = oSub.object_id)
						JOIN      sys.all_objects oMain ON(fk.referenced_object_id = oMain.object_id)
						JOIN      sys.foreign_key_columns fkCols ON(fk.object_id = fkCols.constraint_object_id)
						JOIN      sys.columns SubCol ON(oSub.object_id = SubCol.object_id AND fkCols.parent_column_id = SubCol.column_id)
						JOIN      sys.columns MainCol ON(oMain.object_id = MainCol.object_id AND fkCols.referenced_column_id = MainCol.column_id)
				
					) AS fktb 
				WHERE
					-- 要去掉外键的筛选条件
					fktb.references_table_column LIKE 'ContentId'
					OR fktb.references_table_column LIKE 'NodeId';
					
				 SELECT	* FROM	#fkTempTable;
					
					-- 去除外键
					DECLARE 
					@rowId as int, -- 行Id
					@maxId as int, -- 最大行Id
					@fkName as nvarchar(300), --外键名称
					@tableName as nvarchar(300), -- 表名
					@tableColumn as nvarchar(300), -- 字段名
					@refTableName as nvarchar(300), -- 引用的表名
					@refCol as nvarchar(300), -- 引用的字段名
					@deleteReferentialAction as nvarchar(300), --删除关系
					@updateReferentialAction as nvarchar(300), --更新关系
					@execSql as nvarchar(2000); -- sql。
					set @rowId = (SELECT Min(RowId) FROM #fkTempTable);
					set @maxId = (SELECT Max(RowId) FROM #fkTempTable);
					
					WHILE @rowId <=@maxId BEGIN
						set @tableName = (select table_name from #fkTempTable where RowId = @rowId);
						set @fkName = (select foreign_key_name from #fkTempTable where RowId =@rowId);
				
						-- 删除外键
						set @execSql = 'alter table '+ @tableName+ ' drop constraint '+ @fkName;
						exec sp_executesql  @execSql;
						print(@execSql);
						set @rowId = @rowid +1;
					END
					-- 除去外键之后的逻辑
					if exists(SELECT 1 FROM sys.indexes WHERE object_id=OBJECT_ID('PE_ContentManage_Archive', N'U') and NAME='IX_PE_ContentManage_Archive_ContentId')
					begin
						drop index IX_PE_ContentManage_Archive_ContentId on [dbo].[PE_ContentManage_Archive];
					end
				
					if exists(SELECT 1 FROM sys.indexes WHERE object_id=OBJECT_ID('PE_ContentManage_Article', N'U') and NAME='IX_PE_ContentManage_Article_ContentId')
					begin
						drop index IX_PE_ContentManage_Article_ContentId on [dbo].[PE_ContentManage_Article];
					end
				
					if exists(SELECT 1 FROM sys.indexes WHERE object_id=OBJECT_ID('PE_ContentManage_Content', N'U') and NAME='IX_PE_ContentManage_Content_ContentId')
					begin
						drop index IX_PE_ContentManage_Content_ContentId on [dbo].[PE_ContentManage_Content];
					end
				
					if exists(SELECT 1 FROM sys.indexes WHERE object_id=OBJECT_ID('PE_ContentManage_Photo', N'U') and NAME='IX_PE_ContentManage_Photo_ContentId')
					begin
						drop index IX_PE_ContentManage_Photo_ContentId on [dbo].[PE_ContentManage_Photo];
					end
				
					if exists(SELECT 1 FROM sys.indexes WHERE object_id=OBJECT_ID('PE_ContentManage_PublicInformation', N'U') and NAME='IX_PE_ContentManage_PublicInformation_ContentId')
					begin
						drop index IX_PE_ContentManage_PublicInformation_ContentId on [dbo].[PE_ContentManage_PublicInformation];
					end
				
					if exists(SELECT 1 FROM sys.indexes WHERE object_id=OBJECT_ID('PE_ContentManage_Video', N'U') and NAME='IX_PE_ContentManage_Video_ContentId')
					begin
						drop index IX_PE_ContentManage_Video_ContentId on [dbo].[PE_ContentManage_Video];
					end
				
					if exists(SELECT 1 FROM sys.indexes WHERE object_id=OBJECT_ID('PE_ContentManage_Node', N'U') and NAME='IX_PE_ContentManage_Node_NodeId')
					begin
						drop index IX_PE_ContentManage_Node_NodeId on [dbo].[PE_ContentManage_Node];
					end
				
					-- 除去外键之后的逻辑
				
					-- 添加外键
					set @rowId = (SELECT Min(RowId) FROM #fkTempTable);
					print('--恢复外键')
					WHILE @rowId <=@maxId BEGIN
						set @tableName = (select table_name from #fkTempTable where RowId = @rowId);
						set @fkName = (select foreign_key_name from #fkTempTable where RowId =@rowId);
						set @tableColumn = (select table_column from #fkTempTable where RowId =@rowId);
						set @refTableName = (select references_table_name from #fkTempTable where RowId =@rowId);
						set @refCol = (select references_table_column from #fkTempTable where RowId =@rowId);
						set @deleteReferentialAction = (select delete_referential_action_desc from #fkTempTable where RowId =@rowId);
						set @updateReferentialAction =(select update_referential_action_desc from #fkTempTable where RowId =@rowId);
						print(@updateReferentialAction);
						-- 删除外键
						set @execSql= 'alter table '+@tableName+' add constraint '+@fkName+
						' foreign key (['+@tableColumn+']) '+
						' references  '+@refTableName+'(['+@refCol+']) ON UPDATE  '+REPLACE( @updateReferentialAction,'_',' ') +' ON DELETE ' +  REPLACE( @deleteReferentialAction,'_',' ') +';';
						print(@execSql);
						exec sp_executesql  @execSql;
						set @rowId = @rowid +1;
					END
            ");
            
            // Only rows with a NULL SiteInterfaceId are rewritten. replace changes every
            // occurrence of the first literal in the column to the second and leaves other text
            // unchanged.
            migrationBuilder.Sql("UPDATE PE_ContentManage_Archive SET SentToTargetNodeDirectory = replace(SentToTargetNodeDirectory, '选择站群', '本站群') WHERE SiteInterfaceId IS NULL;");
            // Article table, same replacement and filter as the Archive statement.
            migrationBuilder.Sql("UPDATE PE_ContentManage_Article SET SentToTargetNodeDirectory = replace(SentToTargetNodeDirectory, '选择站群', '本站群') WHERE SiteInterfaceId IS NULL;");
            // Content table, same replacement and filter as the Archive statement.
            migrationBuilder.Sql("UPDATE PE_ContentManage_Content SET SentToTargetNodeDirectory = replace(SentToTargetNodeDirectory, '选择站群', '本站群') WHERE SiteInterfaceId IS NULL;");
            // Video table, same replacement and filter as the Archive statement.
            migrationBuilder.Sql("UPDATE PE_ContentManage_Video SET SentToTargetNodeDirectory = replace(SentToTargetNodeDirectory, '选择站群', '本站群') WHERE SiteInterfaceId IS NULL;");
            // Photo table, same replacement and filter as the Archive statement.
            migrationBuilder.Sql("UPDATE PE_ContentManage_Photo SET SentToTargetNodeDirectory = replace(SentToTargetNodeDirectory, '选择站群', '本站群') WHERE SiteInterfaceId IS NULL;");
            // PublicInformation table, same replacement and filter as the Archive statement. The
            // Node table has no such statement.
            migrationBuilder.Sql("UPDATE PE_ContentManage_PublicInformation SET SentToTargetNodeDirectory = replace(SentToTargetNodeDirectory, '选择站群', '本站群') WHERE SiteInterfaceId IS NULL;");

            // Resets every flag to 0 first, so a node with no Status = 0 row in any of the six
            // tables ends at 0. The second update then sets 1 for each node appearing in the
            // union. UNION removes duplicate NodeIds, and a NULL NodeId matches nothing under IN.
            // Nodes with no row in PE_ContentManage_NodeExistsPendingAudit get no row, because
            // both statements only update existing rows.
            migrationBuilder.Sql(@"UPDATE PE_ContentManage_NodeExistsPendingAudit SET ExistsPendingAudit = 0;
  UPDATE PE_ContentManage_NodeExistsPendingAudit SET ExistsPendingAudit = 1
	WHERE NodeId IN (
		SELECT NodeId FROM PE_ContentManage_Archive WHERE Status = 0 UNION
		SELECT NodeId FROM PE_ContentManage_Article WHERE Status = 0 UNION
		SELECT NodeId FROM PE_ContentManage_Content WHERE Status = 0 UNION
		SELECT NodeId FROM PE_ContentManage_Photo WHERE Status = 0 UNION
		SELECT NodeId FROM PE_ContentManage_PublicInformation WHERE Status = 0 UNION
		SELECT NodeId FROM PE_ContentManage_Video WHERE Status = 0 
	);");
        }

        /// <summary>
        /// Recreates the seven indexes that Up dropped, each as a unique index on one column. It
        /// does not touch the foreign keys or the data updated by Up.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Creating a unique index fails if ContentId already holds duplicate values in this
            // table, and the same holds for each index below.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Video_ContentId",
                table: "PE_ContentManage_Video",
                column: "ContentId",
                unique: true);

            // Same unique ContentId index restored on PE_ContentManage_PublicInformation.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_PublicInformation_ContentId",
                table: "PE_ContentManage_PublicInformation",
                column: "ContentId",
                unique: true);


            // Same unique ContentId index restored on PE_ContentManage_Photo.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Photo_ContentId",
                table: "PE_ContentManage_Photo",
                column: "ContentId",
                unique: true);


            // The only index restored on NodeId rather than ContentId, matching the Node index
            // that Up drops.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Node_NodeId",
                table: "PE_ContentManage_Node",
                column: "NodeId",
                unique: true);


            // Same unique ContentId index restored on PE_ContentManage_Content.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Content_ContentId",
                table: "PE_ContentManage_Content",
                column: "ContentId",
                unique: true);


            // Same unique ContentId index restored on PE_ContentManage_Article.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Article_ContentId",
                table: "PE_ContentManage_Article",
                column: "ContentId",
                unique: true);


            // Last of the seven indexes, restoring the Archive index that Up drops first.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Archive_ContentId",
                table: "PE_ContentManage_Archive",
                column: "ContentId",
                unique: true);
        }
    }

}
