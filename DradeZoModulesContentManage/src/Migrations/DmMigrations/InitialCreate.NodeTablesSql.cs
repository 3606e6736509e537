/*
 * Creates and removes the SQL Server schema for a content tree through raw SQL batches rather than
 * builder calls. DataItem rows form a hierarchy through ParentId, C_Node rows may point at a
 * DataItem, and IndexPage and SpecialHtml rows each belong to a C_Node. Up builds the tables in
 * dependency order and Down drops them in the reverse order.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace DradeZo.Modules.ContentManage.Migrations.DmMigrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(DradeZo.Modules.ContentManage.Data.ContentManageDmDbContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20210311060335_InitialCreate")]
    public partial class InitialCreate : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <summary>
        /// Runs as one SQL batch, so every table, key and index is created together when the
        /// migration is applied.
        /// </summary>
        protected override void Up (Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Tables are created parent-first (DataItem, C_Node, then the two page tables) so each
            // foreign key names a table that already exists. C_Node.ParentId carries no
            // constraint, unlike DataItem.ParentId. A node can't be deleted while IndexPage rows
            // reference it (NO ACTION), but deleting it removes its SpecialHtml rows (CASCADE).
            // Each foreign key column gets its own index.
            migrationBuilder.Sql(@"
CREATE TABLE [DataItem] (
    [DataItemId] int NOT NULL IDENTITY(1,1),
    [Label] nvarchar(256) NOT NULL,
    [Value] nvarchar(1024) NULL,
    [Description] nvarchar(512) NULL,
    [Sort] int NOT NULL,
    [Deleted] bit NOT NULL,
    [ParentId] int NULL,
    [OrderNo] int NOT NULL,
    [DataItemType] nvarchar(max) NULL,
    CONSTRAINT [PK_DataItem] PRIMARY KEY ([DataItemId]),
    CONSTRAINT [FK_DataItem_DataItem_ParentId] FOREIGN KEY ([ParentId]) REFERENCES [DataItem] ([DataItemId]) ON DELETE NO ACTION
);

CREATE TABLE [C_Node] (
    [NodeId] int NOT NULL IDENTITY(1,1),
    [NodeName] nvarchar(64) NOT NULL,
    [FolderName] nvarchar(256) NOT NULL,
    [NodeDir] nvarchar(256) NULL,
    [PageType] int NOT NULL,
    [PageCount] int NOT NULL,
    [IsPublish] bit NOT NULL,
    [IsFolder] bit NOT NULL,
    [FolderTempId] int NOT NULL,
    [ContentTempId] int NOT NULL,
    [PageTempId] int NOT NULL,
    [Sync] bit NOT NULL,
    [Sort] int NOT NULL,
    [ParentId] int NOT NULL,
    [DataItemId] int NULL,
    [DataItemType] nvarchar(128) NULL,
    [ShowInMenu] bit NOT NULL,
    [OrderNo] int NOT NULL,
    [TreePath] nvarchar(256) NOT NULL,
    [Deleted] bit NOT NULL,
    [Route] nvarchar(128) NOT NULL,
    CONSTRAINT [PK_C_Node] PRIMARY KEY ([NodeId]),
    CONSTRAINT [FK_C_Node_DataItem_DataItemId] FOREIGN KEY ([DataItemId]) REFERENCES [DataItem] ([DataItemId]) ON DELETE NO ACTION
);

CREATE TABLE [IndexPage] (
    [IndexPageId] int NOT NULL IDENTITY(1,1),
    [IndexName] nvarchar(128) NOT NULL,
    [FileName] nvarchar(128) NULL,
    [TemplateId] int NOT NULL,
    [LastUpdateTime] datetimeoffset NOT NULL,
    [HtmlContent] nvarchar(max) NULL,
    [NodeId] int NOT NULL,
    CONSTRAINT [PK_IndexPage] PRIMARY KEY ([IndexPageId]),
    CONSTRAINT [FK_IndexPage_C_Node_NodeId] FOREIGN KEY ([NodeId]) REFERENCES [C_Node] ([NodeId]) ON DELETE NO ACTION
);

CREATE TABLE [SpecialHtml] (
    [SpecialHtmlId] bigint NOT NULL IDENTITY(1,1),
    [SpecialName] nvarchar(32) NOT NULL,
    [Content] nvarchar(max) NULL,
    [NodeId] int NOT NULL,
    CONSTRAINT [PK_SpecialHtml] PRIMARY KEY ([SpecialHtmlId]),
    CONSTRAINT [FK_SpecialHtml_C_Node_NodeId] FOREIGN KEY ([NodeId]) REFERENCES [C_Node] ([NodeId]) ON DELETE CASCADE
);

CREATE INDEX [IX_C_Node_DataItemId] ON [C_Node] ([DataItemId]);

CREATE INDEX [IX_DataItem_ParentId] ON [DataItem] ([ParentId]);

CREATE INDEX [IX_IndexPage_NodeId] ON [IndexPage] ([NodeId]);

CREATE INDEX [IX_SpecialHtml_NodeId] ON [SpecialHtml] ([NodeId]);
");

        }

        protected override void Down (Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Drop order mirrors the keys: IndexPage and SpecialHtml go before C_Node, and C_Node
            // before DataItem. Dropping a referenced table first would fail on its foreign key.
            migrationBuilder.Sql(@"
DROP TABLE [IndexPage];

DROP TABLE [SpecialHtml];

DROP TABLE [C_Node];

DROP TABLE [DataItem];
");

        }
    }
}
