-- Test data of UpgradeTests: a site's database at version 2.0.0.0, the tables that the upgrade to 2.9.0.0 reads and
-- changes as they were before it, with a few rows; PE_Advertisement is left for the test to add.
CREATE TABLE [dbo].[PE_Version] (
    [VersionID] [int] IDENTITY (1, 1) NOT NULL PRIMARY KEY,
    [Major] [int] NOT NULL,
    [Minor] [int] NOT NULL,
    [Build] [int] NOT NULL,
    [Revision] [int] NOT NULL,
    [CreatedDate] [datetime] NULL
)
GO
INSERT INTO [dbo].[PE_Version] ([Major], [Minor], [Build], [Revision], [CreatedDate]) VALUES (2, 0, 0, 0, '2008-01-01')
GO
CREATE TABLE [dbo].[PE_Dictionary] (
    [FieldID] [int] IDENTITY (1, 1) NOT NULL PRIMARY KEY,
    [Title] [nvarchar](50) NOT NULL,
    [TableName] [nvarchar](50) NOT NULL,
    [FieldName] [nvarchar](50) NOT NULL,
    [FieldValue] [ntext] NULL
)
GO
CREATE TABLE [dbo].[PE_Client] ([ClientID] [int] NOT NULL PRIMARY KEY, [ClientName] [nvarchar](200) NULL, [CreateTime] [datetime] NULL)
GO
INSERT INTO [dbo].[PE_Client] ([ClientID], [ClientName], [CreateTime]) VALUES (1, N'老客户', '2008-05-01')
GO
CREATE PROCEDURE [dbo].[PR_Crm_Client_Add]
    @ClientID int,
    @ClientName nvarchar(200)
AS
INSERT INTO [dbo].[PE_Client] ([ClientID], [ClientName], [CreateTime]) VALUES (@ClientID, @ClientName, GETDATE())
GO
CREATE TABLE [dbo].[PE_Nodes] ([NodeID] [int] NOT NULL PRIMARY KEY)
GO
CREATE TABLE [dbo].[PE_Orders] ([OrderID] [int] NOT NULL PRIMARY KEY)
GO
CREATE TABLE [dbo].[PE_Present] ([PresentID] [int] NOT NULL PRIMARY KEY)
GO
CREATE TABLE [dbo].[PE_OrderItem] ([ItemID] [int] NOT NULL PRIMARY KEY, [OrderID] [int] NULL, [Amount] [int] NULL, [SubTotal] [money] NULL)
GO
CREATE TABLE [dbo].[PE_UserExpLog] (
    [LogID] [int] NOT NULL PRIMARY KEY,
    [UserName] [nvarchar](50) NOT NULL,
    [ExpNum] [int] NOT NULL,
    [IncomePayout] [int] NOT NULL,
    [LogTime] [datetime] NULL
)
GO
INSERT INTO [dbo].[PE_UserExpLog] ([LogID], [UserName], [ExpNum], [IncomePayout], [LogTime]) VALUES (1, N'member', 50, 1, '2008-06-01')
INSERT INTO [dbo].[PE_UserExpLog] ([LogID], [UserName], [ExpNum], [IncomePayout], [LogTime]) VALUES (2, N'member', 20, 2, '2008-06-02')
GO
