-- The site's database (SQL Server 2005), run by the installer batch by batch at the GO lines.
-- Each module adds its tables and procedures below.

-- Paging of one table or join: @PageSize rows from row @StartRows (counted from 0), sorted by @SortColumn
-- (@Sorts: ASC or DESC), where @Filter holds (when not empty); @Total is the count of all rows where it holds.
-- Rows of equal @SortColumn (of type @SortColumnDbType) follow @PrimaryColumn, the key that tells them apart.
CREATE PROCEDURE [dbo].[PR_Common_GetListBySortColumn]
    @StartRows int,
    @PageSize int,
    @SortColumn nvarchar(100),
    @PrimaryColumn nvarchar(100),
    @SortColumnDbType nvarchar(20),
    @StrColumn nvarchar(1000),
    @Sorts nvarchar(10),
    @TableName nvarchar(1000),
    @Filter nvarchar(4000) = '',
    @Total int OUTPUT
AS
DECLARE @Where nvarchar(4000)
DECLARE @Order nvarchar(300)
DECLARE @Sql nvarchar(4000)
SET @Where = ''
IF ISNULL(@Filter, '') <> ''
    SET @Where = ' WHERE (' + @Filter + ')'
SET @Order = ' ORDER BY ' + @SortColumn + ' ' + @Sorts
    + CASE WHEN @PrimaryColumn = @SortColumn THEN '' ELSE ', ' + @PrimaryColumn + ' ' + @Sorts END
SET @Sql = 'SELECT @Total = COUNT(*) FROM ' + @TableName + @Where
EXEC sp_executesql @Sql, N'@Total int OUTPUT', @Total OUTPUT
SET @Sql = 'SELECT TOP ' + CAST(@PageSize AS nvarchar(10)) + ' ' + @StrColumn + ' FROM ' + @TableName
    + CASE WHEN @Where = '' THEN ' WHERE ' ELSE @Where + ' AND ' END
    + @PrimaryColumn + ' NOT IN (SELECT TOP ' + CAST(@StartRows AS nvarchar(10)) + ' ' + @PrimaryColumn + ' FROM ' + @TableName + @Where
    + @Order + ')' + @Order
EXEC (@Sql)
GO

-- As PR_Common_GetListBySortColumn, for a sort column that is itself the key.
CREATE PROCEDURE [dbo].[PR_Common_GetList]
    @StartRows int,
    @PageSize int,
    @SortColumn nvarchar(100),
    @StrColumn nvarchar(1000),
    @Sorts nvarchar(10),
    @TableName nvarchar(1000),
    @Filter nvarchar(4000) = '',
    @Total int OUTPUT
AS
EXEC PR_Common_GetListBySortColumn @StartRows, @PageSize, @SortColumn, @SortColumn, N'', @StrColumn, @Sorts, @TableName, @Filter, @Total OUTPUT
GO

-- Paging of a whole query (@StrSql, with its ORDER BY): page @CurrentPage (counted from 1) of @PageSize rows.
-- Through a server cursor: the first result holds only the columns, the second the rows of the page;
-- @Total is the count of all rows of the query.
CREATE PROCEDURE [dbo].[PR_CommonPage]
    @StrSql nvarchar(max),
    @CurrentPage int,
    @PageSize int,
    @Total int OUTPUT
AS
DECLARE @Cursor int
DECLARE @FirstRow int
EXEC sp_cursoropen @Cursor OUTPUT, @StrSql, 1, 1, @Total OUTPUT
SET @FirstRow = (@CurrentPage - 1) * @PageSize + 1
EXEC sp_cursorfetch @Cursor, 16, @FirstRow, @PageSize
EXEC sp_cursorclose @Cursor
GO

CREATE TABLE [dbo].[PE_Admin] (
    [AdminID] [int] NOT NULL,
    [AdminName] [nvarchar](50) NOT NULL,
    [AdminPassword] [nvarchar](50) NOT NULL,
    [UserName] [nvarchar](50) NULL,
    [EnableMultiLogin] [bit] NOT NULL DEFAULT (0),
    [RndPassword] [nvarchar](50) NULL,
    [LoginTimes] [int] NOT NULL DEFAULT (0),
    [LastLoginIP] [nvarchar](50) NULL,
    [LastLoginTime] [datetime] NULL,
    [LastLogoutTime] [datetime] NULL,
    [LastModifyPasswordTime] [datetime] NULL,
    [IsLock] [bit] NOT NULL DEFAULT (0),
    [EnableModifyPassword] [bit] NOT NULL DEFAULT (1),
    [Hash] [nvarchar](255) NULL,
    CONSTRAINT [PK_PE_Admin] PRIMARY KEY ([AdminID])
)
GO

-- The administrator that the installer renames and gives its password (MD5, as lower-case hex).
INSERT INTO [dbo].[PE_Admin] ([AdminID], [AdminName], [AdminPassword], [UserName], [LastModifyPasswordTime])
VALUES (1, N'admin', N'21232f297a57a5a743894a0e4a801fc3', N'admin', GETDATE())
GO
