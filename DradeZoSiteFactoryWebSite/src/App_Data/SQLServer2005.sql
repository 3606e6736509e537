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

-- 管理员所属的角色。角色 0 为超级管理员，它的成员通过所有权限检查。
CREATE TABLE [dbo].[PE_RoleMembers] (
    [RoleID] [int] NOT NULL,
    [AdminID] [int] NOT NULL,
    CONSTRAINT [PK_PE_RoleMembers] PRIMARY KEY ([RoleID], [AdminID])
)
GO

INSERT INTO [dbo].[PE_RoleMembers] ([RoleID], [AdminID]) VALUES (0, 1)
GO

-- 角色的操作权限：OperateCode 为操作码（OperateCode 枚举等）的名称。
CREATE TABLE [dbo].[PE_RolePermissions] (
    [RoleID] [int] NOT NULL,
    [OperateCode] [nvarchar](100) NOT NULL,
    CONSTRAINT [PK_PE_RolePermissions] PRIMARY KEY ([RoleID], [OperateCode])
)
GO

-- 栏目权限：RoleID 按 IdType 为会员（0）、会员组（1）或管理员角色（2）的ID；NodeID -1 为所有栏目。
CREATE TABLE [dbo].[PE_RoleNodePermissions] (
    [RoleID] [int] NOT NULL,
    [IdType] [int] NOT NULL,
    [NodeID] [int] NOT NULL,
    [OperateCode] [nvarchar](100) NOT NULL,
    CONSTRAINT [PK_PE_RoleNodePermissions] PRIMARY KEY ([RoleID], [IdType], [NodeID], [OperateCode])
)
GO

-- 字段权限：RoleID 按 IdType 为会员（0）或会员组（1）的ID，可以操作模型 ModelID 的字段 FieldName。
CREATE TABLE [dbo].[PE_RoleFieldPermissions] (
    [RoleID] [int] NOT NULL,
    [IdType] [int] NOT NULL,
    [ModelID] [int] NOT NULL,
    [FieldName] [nvarchar](50) NOT NULL,
    [OperateCode] [nvarchar](100) NOT NULL,
    CONSTRAINT [PK_PE_RoleFieldPermissions] PRIMARY KEY ([RoleID], [IdType], [ModelID], [FieldName], [OperateCode])
)
GO

-- 专题权限：RoleID 按 IdType 为会员（0）、会员组（1）或管理员角色（2）的ID；SpecialID -1 为所有专题。
CREATE TABLE [dbo].[PE_RoleSpecialPermissions] (
    [RoleID] [int] NOT NULL,
    [IdType] [int] NOT NULL,
    [SpecialID] [int] NOT NULL,
    [OperateCode] [nvarchar](100) NOT NULL,
    CONSTRAINT [PK_PE_RoleSpecialPermissions] PRIMARY KEY ([RoleID], [IdType], [SpecialID], [OperateCode])
)
GO

-- 会员组：GroupType 为会员组类型（GroupType 枚举：0 注册会员组，1 代理商组，2 系统组），
-- GroupSetting 为会员组的权限设置（UserPurviewInfo 的 XML 序列化）。
CREATE TABLE [dbo].[PE_UserGroups] (
    [GroupID] [int] NOT NULL,
    [GroupName] [nvarchar](50) NOT NULL,
    [GroupType] [int] NOT NULL DEFAULT (0),
    [GroupSetting] [ntext] NULL,
    CONSTRAINT [PK_PE_UserGroups] PRIMARY KEY ([GroupID])
)
GO

-- 会员：升级程序（UsersTable）写入的列，以及会员自己的权限设置 UserSetting（不继承会员组权限时用）。
CREATE TABLE [dbo].[PE_Users] (
    [UserID] [int] NOT NULL,
    [GroupID] [int] NOT NULL DEFAULT (0),
    [CompanyID] [int] NULL,
    [ClientID] [int] NULL,
    [UserType] [int] NULL,
    [UserName] [nvarchar](50) NOT NULL,
    [UserPassword] [nvarchar](50) NULL,
    [LastPassword] [nvarchar](50) NULL,
    [Question] [nvarchar](50) NULL,
    [Answer] [nvarchar](50) NULL,
    [Email] [nvarchar](100) NULL,
    [Sex] [int] NULL,
    [RegTime] [datetime] NULL,
    [JoinTime] [datetime] NULL,
    [LoginTimes] [int] NULL,
    [LastLoginTime] [datetime] NULL,
    [LastPresentTime] [datetime] NULL,
    [LastLoginIP] [nvarchar](50) NULL,
    [LastPasswordChangedTime] [datetime] NULL,
    [LastLockoutTime] [datetime] NULL,
    [FailedPasswordAttemptCount] [int] NULL,
    [FirstFailedPasswordAttempTime] [datetime] NULL,
    [FailedPasswordAnswerAttempCount] [int] NULL,
    [FirstFailedPasswordAnswerAttempTime] [datetime] NULL,
    [Status] [int] NULL,
    [CheckNum] [nvarchar](50) NULL,
    [EnableResetPassword] [bit] NULL,
    [UserFace] [nvarchar](255) NULL,
    [FaceWidth] [int] NULL,
    [FaceHeight] [int] NULL,
    [Sign] [ntext] NULL,
    [PrivacySetting] [int] NULL,
    [Balance] [money] NULL,
    [UserPoint] [int] NULL,
    [UserExp] [int] NULL,
    [QAPoint] [int] NULL,
    [ConsumeMoney] [money] NULL,
    [ConsumePoint] [int] NULL,
    [ConsumeExp] [int] NULL,
    [PostItems] [int] NULL,
    [PassedItems] [int] NULL,
    [RejectItems] [int] NULL,
    [DelItems] [int] NULL,
    [EndTime] [datetime] NULL,
    [IsInheritGroupRole] [bit] NOT NULL DEFAULT (1),
    [UserFriendGroup] [ntext] NULL,
    [UserSetting] [ntext] NULL,
    CONSTRAINT [PK_PE_Users] PRIMARY KEY ([UserID])
)
GO

-- 会员积分记录：IncomePayout 1 为收入，2 为支出；OrderID 为购物所涉及的订单。
CREATE TABLE [dbo].[PE_UserExpLog] (
    [LogID] [int] NOT NULL,
    [UserName] [nvarchar](50) NOT NULL,
    [ExpNum] [int] NOT NULL DEFAULT (0),
    [IncomePayout] [int] NOT NULL DEFAULT (1),
    [LogTime] [datetime] NULL,
    [Remark] [nvarchar](255) NULL,
    [IP] [nvarchar](50) NULL,
    [OrderID] [int] NOT NULL DEFAULT (0),
    [Inputer] [nvarchar](50) NULL,
    [Memo] [ntext] NULL,
    [IsConsume] [bit] NOT NULL DEFAULT (0),
    CONSTRAINT [PK_PE_UserExpLog] PRIMARY KEY ([LogID])
)
GO

-- 学校管理（Admin/Ssms）的表和存储过程，列与参数取自 010 SqlServerDal/Ssms。
-- 各表的编号由数据访问层取最大值加一后传入，故不用标识列。

CREATE TABLE [PE_SS_School] (
    [SchoolId] int NOT NULL PRIMARY KEY,
    [SchoolName] nvarchar(100) NULL,
    [Description] nvarchar(max) NULL,
    [SchoolCode] nvarchar(50) NULL,
    [OrderId] int NULL,
    [Disabled] bit NULL
)
GO

CREATE TABLE [PE_SS_Grade] (
    [GradeId] int NOT NULL PRIMARY KEY,
    [SchoolId] int NULL,
    [GradeName] nvarchar(100) NULL,
    [GradeCode] nvarchar(50) NULL,
    [EnrollYear] datetime NULL,
    [OrderId] int NULL,
    [Status] int NULL
)
GO

CREATE TABLE [PE_SS_StudentClass] (
    [ClassId] int NOT NULL PRIMARY KEY,
    [GradeId] int NULL,
    [ClassName] nvarchar(100) NULL,
    [ClassCode] nvarchar(50) NULL,
    [Classnumberprefix] nvarchar(50) NULL,
    [MasterTeacherId] int NULL,
    [OrderId] int NULL
)
GO

CREATE TABLE [PE_SS_Student] (
    [StudentId] int NOT NULL PRIMARY KEY,
    [NodeId] int NULL,
    [SchoolId] int NULL,
    [GradeId] int NULL,
    [ClassId] int NULL,
    [StudentName] nvarchar(50) NULL,
    [StudentNumber] nvarchar(50) NULL,
    [Sex] nvarchar(10) NULL,
    [Folk] nvarchar(50) NULL,
    [Place] nvarchar(100) NULL,
    [Birthday] datetime NULL,
    [Housemaster] nvarchar(50) NULL,
    [HouseAddress] nvarchar(255) NULL,
    [Politics] nvarchar(50) NULL,
    [TelNum] nvarchar(50) NULL,
    [Enrollment] datetime NULL,
    [Remark] nvarchar(max) NULL,
    [UserName] nvarchar(50) NULL
)
GO

CREATE TABLE [PE_SS_Teacher] (
    [TeacherId] int NOT NULL PRIMARY KEY,
    [TeacherName] nvarchar(50) NULL,
    [SchoolId] int NULL,
    [AdminName] nvarchar(50) NULL
)
GO

CREATE TABLE [PE_SS_Subject] (
    [SubjectId] int NOT NULL PRIMARY KEY,
    [SubjectName] nvarchar(50) NULL,
    [Status] int NULL
)
GO

CREATE TABLE [PE_SS_TeacherSubject] (
    [TeacherSubjectId] int NOT NULL PRIMARY KEY,
    [SchoolId] int NULL,
    [TeacherId] int NULL,
    [SubjectId] int NULL
)
GO

CREATE TABLE [PE_SS_TeacherClassSubject] (
    [TeacherClassSubjectId] int NOT NULL PRIMARY KEY,
    [ClassId] int NULL,
    [TeacherId] int NULL,
    [SubjectId] int NULL
)
GO

CREATE TABLE [PE_SS_Examination] (
    [ExaminationId] int NOT NULL PRIMARY KEY,
    [ExaminationName] nvarchar(100) NULL,
    [Description] nvarchar(max) NULL,
    [Locked] bit NULL
)
GO

CREATE TABLE [PE_SS_ExaminationSubject] (
    [ExaminationSubjectId] int NOT NULL PRIMARY KEY,
    [ExaminationId] int NULL,
    [SubjectId] int NULL,
    [FullScore] int NULL,
    [ExcellenceScore] int NULL,
    [WellSorce] int NULL,
    [PassSorce] int NULL
)
GO

CREATE TABLE [PE_SS_Score] (
    [ScoreId] int NOT NULL PRIMARY KEY,
    [NodeId] int NULL,
    [SchoolId] int NULL,
    [GradeId] int NULL,
    [ClassId] int NULL,
    [StudentId] int NULL,
    [TestId] int NULL,
    [SubjectId] int NULL,
    [Score] real NULL,
    [ScoreStatus] int NULL,
    [TargetScore] int NULL,
    [TargetScoreStatus] int NULL
)
GO

CREATE TABLE [PE_SS_TargetScore] (
    [TargetScoreId] int NOT NULL PRIMARY KEY,
    [StudentId] int NULL,
    [SubjectId] int NULL,
    [TargetScore] real NULL
)
GO

CREATE TABLE [PE_SS_Purview] (
    [PurviewId] int NOT NULL PRIMARY KEY,
    [AdminName] nvarchar(50) NULL,
    [SsmsId] int NULL,
    [IdType] int NULL
)
GO

CREATE TABLE [PE_SS_Terms] (
    [TermID] int NOT NULL PRIMARY KEY,
    [TermName] nvarchar(100) NULL,
    [BeginDate] datetime NULL,
    [EndDate] datetime NULL,
    [ActivitiesStatus] bit NULL,
    [Remark] nvarchar(max) NULL
)
GO

CREATE TABLE [PE_SS_PartTime] (
    [PartID] int NOT NULL PRIMARY KEY,
    [PartName] nvarchar(50) NULL,
    [BeginTime] nvarchar(50) NULL,
    [EndTime] nvarchar(50) NULL
)
GO

CREATE TABLE [PE_SS_Schedule] (
    [ScheduleId] int NOT NULL PRIMARY KEY,
    [ClassId] int NULL,
    [Weekday] nvarchar(20) NULL,
    [PartID] int NULL,
    [SubjectID] int NULL,
    [TeacherID] int NULL,
    [TermId] int NULL,
    [Remark] nvarchar(max) NULL
)
GO

CREATE TABLE [PE_SS_TemporarySchedule] (
    [TemporaryScheduleID] int NOT NULL PRIMARY KEY,
    [ClassId] int NULL,
    [Weekday] nvarchar(20) NULL,
    [PartID] int NULL,
    [SubjectID] int NULL,
    [TeacherID] int NULL,
    [TermId] int NULL,
    [Remark] nvarchar(max) NULL,
    [BeginTime] datetime NULL,
    [EndTime] datetime NULL
)
GO

CREATE TABLE [PE_SS_Course] (
    [CourseID] int NOT NULL PRIMARY KEY,
    [CourseName] nvarchar(100) NULL,
    [BeginTime] datetime NULL,
    [EndTime] datetime NULL,
    [Description] nvarchar(max) NULL
)
GO

CREATE TABLE [PE_SS_SignUp] (
    [SignUpID] int NOT NULL PRIMARY KEY,
    [CourseID] int NULL,
    [StudentName] nvarchar(50) NULL,
    [Sex] int NULL,
    [Birthday] datetime NULL,
    [Address] nvarchar(255) NULL,
    [Folk] nvarchar(50) NULL,
    [Politics] nvarchar(50) NULL,
    [Telephone] nvarchar(50) NULL,
    [MobileTelphone] nvarchar(50) NULL,
    [Email] nvarchar(100) NULL,
    [SignupTime] datetime NULL,
    [Remark] nvarchar(max) NULL,
    [Status] int NULL,
    [Housemaster] nvarchar(50) NULL
)
GO

CREATE TABLE [PE_SS_ScoreSelect] (
    [SelectID] int NOT NULL PRIMARY KEY,
    [SelectName] nvarchar(100) NULL,
    [SelectCondition] nvarchar(max) NULL,
    [Owner] nvarchar(50) NULL
)
GO

CREATE TABLE [PE_NodeOfSchool] (
    [NodeId] int NOT NULL PRIMARY KEY,
    [NodeName] nvarchar(100) NULL,
    [Description] nvarchar(max) NULL,
    [ParentId] int NULL,
    [NodeCode] int NULL,
    [OrderId] int NULL
)
GO

-- 学校

CREATE PROCEDURE [PR_Ssms_School_Add]
    @SchoolId int,
    @SchoolName nvarchar(100),
    @Description nvarchar(max),
    @SchoolCode nvarchar(50),
    @OrderId int,
    @Disabled bit
AS
INSERT INTO [PE_SS_School] ([SchoolId], [SchoolName], [Description], [SchoolCode], [OrderId], [Disabled])
VALUES (@SchoolId, @SchoolName, @Description, @SchoolCode, @OrderId, @Disabled)
GO

CREATE PROCEDURE [PR_Ssms_School_Update]
    @SchoolId int,
    @SchoolName nvarchar(100),
    @Description nvarchar(max),
    @SchoolCode nvarchar(50),
    @OrderId int,
    @Disabled bit
AS
UPDATE [PE_SS_School] SET [SchoolName] = @SchoolName, [Description] = @Description, [SchoolCode] = @SchoolCode,
    [OrderId] = @OrderId, [Disabled] = @Disabled
WHERE [SchoolId] = @SchoolId
GO

CREATE PROCEDURE [PR_Ssms_School_SetOrderId]
    @SchoolId int,
    @OrderId int
AS
UPDATE [PE_SS_School] SET [OrderId] = @OrderId WHERE [SchoolId] = @SchoolId
GO

-- School.DisableSchool 以此名调用
CREATE PROCEDURE [PR_Ssms_School_DisablePayPlatform]
    @SchoolId int,
    @IsDisabled bit
AS
UPDATE [PE_SS_School] SET [Disabled] = @IsDisabled WHERE [SchoolId] = @SchoolId
GO

-- 年级

CREATE PROCEDURE [PR_Ssms_Grade_Add]
    @GradeId int,
    @SchoolId int,
    @GradeName nvarchar(100),
    @GradeCode nvarchar(50),
    @EnrollYear datetime,
    @OrderId int,
    @Status int
AS
INSERT INTO [PE_SS_Grade] ([GradeId], [SchoolId], [GradeName], [GradeCode], [EnrollYear], [OrderId], [Status])
VALUES (@GradeId, @SchoolId, @GradeName, @GradeCode, @EnrollYear, @OrderId, @Status)
GO

CREATE PROCEDURE [PR_Ssms_Grade_Update]
    @GradeId int,
    @SchoolId int,
    @GradeName nvarchar(100),
    @GradeCode nvarchar(50),
    @EnrollYear datetime,
    @OrderId int,
    @Status int
AS
UPDATE [PE_SS_Grade] SET [SchoolId] = @SchoolId, [GradeName] = @GradeName, [GradeCode] = @GradeCode,
    [EnrollYear] = @EnrollYear, [OrderId] = @OrderId, [Status] = @Status
WHERE [GradeId] = @GradeId
GO

CREATE PROCEDURE [PR_Ssms_Grade_SetOrderId]
    @GradeId int,
    @OrderId int
AS
UPDATE [PE_SS_Grade] SET [OrderId] = @OrderId WHERE [GradeId] = @GradeId
GO

-- 班级

CREATE PROCEDURE [PR_Ssms_StudentClass_Add]
    @ClassId int,
    @GradeId int,
    @ClassName nvarchar(100),
    @ClassCode nvarchar(50),
    @Classnumberprefix nvarchar(50),
    @MasterTeacherId int,
    @OrderId int
AS
INSERT INTO [PE_SS_StudentClass] ([ClassId], [GradeId], [ClassName], [ClassCode], [Classnumberprefix], [MasterTeacherId], [OrderId])
VALUES (@ClassId, @GradeId, @ClassName, @ClassCode, @Classnumberprefix, @MasterTeacherId, @OrderId)
GO

CREATE PROCEDURE [PR_Ssms_StudentClass_Update]
    @ClassId int,
    @GradeId int,
    @ClassName nvarchar(100),
    @ClassCode nvarchar(50),
    @Classnumberprefix nvarchar(50),
    @MasterTeacherId int,
    @OrderId int
AS
UPDATE [PE_SS_StudentClass] SET [GradeId] = @GradeId, [ClassName] = @ClassName, [ClassCode] = @ClassCode,
    [Classnumberprefix] = @Classnumberprefix, [MasterTeacherId] = @MasterTeacherId, [OrderId] = @OrderId
WHERE [ClassId] = @ClassId
GO

-- StudentClass.SetOrderId 以此名调用
CREATE PROCEDURE [PR_Ssms_Class_SetOrderId]
    @ClassId int,
    @OrderId int
AS
UPDATE [PE_SS_StudentClass] SET [OrderId] = @OrderId WHERE [ClassId] = @ClassId
GO

-- 学生

CREATE PROCEDURE [PR_Ssms_Student_Add]
    @StudentId int,
    @NodeId int,
    @SchoolId int,
    @GradeId int,
    @ClassId int,
    @StudentName nvarchar(50),
    @StudentNumber nvarchar(50),
    @Sex nvarchar(10),
    @Folk nvarchar(50),
    @Place nvarchar(100),
    @Birthday datetime,
    @Housemaster nvarchar(50),
    @HouseAddress nvarchar(255),
    @Politics nvarchar(50),
    @TelNum nvarchar(50),
    @Enrollment datetime,
    @Remark nvarchar(max),
    @UserName nvarchar(50)
AS
INSERT INTO [PE_SS_Student] ([StudentId], [NodeId], [SchoolId], [GradeId], [ClassId], [StudentName], [StudentNumber], [Sex], [Folk],
    [Place], [Birthday], [Housemaster], [HouseAddress], [Politics], [TelNum], [Enrollment], [Remark], [UserName])
VALUES (@StudentId, @NodeId, @SchoolId, @GradeId, @ClassId, @StudentName, @StudentNumber, @Sex, @Folk,
    @Place, @Birthday, @Housemaster, @HouseAddress, @Politics, @TelNum, @Enrollment, @Remark, @UserName)
GO

CREATE PROCEDURE [PR_Ssms_Student_Update]
    @StudentId int,
    @NodeId int,
    @SchoolId int,
    @GradeId int,
    @ClassId int,
    @StudentName nvarchar(50),
    @StudentNumber nvarchar(50),
    @Sex nvarchar(10),
    @Folk nvarchar(50),
    @Place nvarchar(100),
    @Birthday datetime,
    @Housemaster nvarchar(50),
    @HouseAddress nvarchar(255),
    @Politics nvarchar(50),
    @TelNum nvarchar(50),
    @Enrollment datetime,
    @Remark nvarchar(max),
    @UserName nvarchar(50)
AS
UPDATE [PE_SS_Student] SET [NodeId] = @NodeId, [SchoolId] = @SchoolId, [GradeId] = @GradeId, [ClassId] = @ClassId,
    [StudentName] = @StudentName, [StudentNumber] = @StudentNumber, [Sex] = @Sex, [Folk] = @Folk, [Place] = @Place,
    [Birthday] = @Birthday, [Housemaster] = @Housemaster, [HouseAddress] = @HouseAddress, [Politics] = @Politics,
    [TelNum] = @TelNum, [Enrollment] = @Enrollment, [Remark] = @Remark, [UserName] = @UserName
WHERE [StudentId] = @StudentId
GO

-- 教师

CREATE PROCEDURE [PR_Ssms_Teacher_Add]
    @TeacherId int,
    @TeacherName nvarchar(50),
    @SchoolId int,
    @AdminName nvarchar(50)
AS
INSERT INTO [PE_SS_Teacher] ([TeacherId], [TeacherName], [SchoolId], [AdminName])
VALUES (@TeacherId, @TeacherName, @SchoolId, @AdminName)
GO

CREATE PROCEDURE [PR_Ssms_Teacher_Update]
    @TeacherId int,
    @TeacherName nvarchar(50),
    @SchoolId int,
    @AdminName nvarchar(50)
AS
UPDATE [PE_SS_Teacher] SET [TeacherName] = @TeacherName, [SchoolId] = @SchoolId, [AdminName] = @AdminName
WHERE [TeacherId] = @TeacherId
GO

-- 科目

CREATE PROCEDURE [PR_Ssms_Subject_Add]
    @SubjectId int,
    @SubjectName nvarchar(50),
    @Status int
AS
INSERT INTO [PE_SS_Subject] ([SubjectId], [SubjectName], [Status]) VALUES (@SubjectId, @SubjectName, @Status)
GO

CREATE PROCEDURE [PR_Ssms_Subject_Update]
    @SubjectId int,
    @SubjectName nvarchar(50),
    @Status int
AS
UPDATE [PE_SS_Subject] SET [SubjectName] = @SubjectName, [Status] = @Status WHERE [SubjectId] = @SubjectId
GO

-- Subject.LockedSubject 以此名调用
CREATE PROCEDURE [PR_Ssms_Subjects_LockedSubjects]
    @SubjectId int,
    @Status int
AS
UPDATE [PE_SS_Subject] SET [Status] = @Status WHERE [SubjectId] = @SubjectId
GO

-- 教师-科目

CREATE PROCEDURE [PR_Ssms_TeacherSubject_Add]
    @TeacherSubjectId int,
    @SchoolId int,
    @TeacherId int,
    @SubjectId int
AS
INSERT INTO [PE_SS_TeacherSubject] ([TeacherSubjectId], [SchoolId], [TeacherId], [SubjectId])
VALUES (@TeacherSubjectId, @SchoolId, @TeacherId, @SubjectId)
GO

CREATE PROCEDURE [PR_Ssms_TeacherSubject_Update]
    @TeacherSubjectId int,
    @SchoolId int,
    @TeacherId int,
    @SubjectId int
AS
UPDATE [PE_SS_TeacherSubject] SET [SchoolId] = @SchoolId, [TeacherId] = @TeacherId, [SubjectId] = @SubjectId
WHERE [TeacherSubjectId] = @TeacherSubjectId
GO

-- 教师带班科目

CREATE PROCEDURE [PR_Ssms_TeacherClassSubject_Add]
    @TeacherClassSubjectId int,
    @ClassId int,
    @TeacherId int,
    @SubjectId int
AS
INSERT INTO [PE_SS_TeacherClassSubject] ([TeacherClassSubjectId], [ClassId], [TeacherId], [SubjectId])
VALUES (@TeacherClassSubjectId, @ClassId, @TeacherId, @SubjectId)
GO

CREATE PROCEDURE [PR_Ssms_TeacherClassSubject_Update]
    @TeacherClassSubjectId int,
    @ClassId int,
    @TeacherId int,
    @SubjectId int
AS
UPDATE [PE_SS_TeacherClassSubject] SET [ClassId] = @ClassId, [TeacherId] = @TeacherId, [SubjectId] = @SubjectId
WHERE [TeacherClassSubjectId] = @TeacherClassSubjectId
GO

-- 统一考试

CREATE PROCEDURE [PR_Ssms_Examination_Add]
    @ExaminationId int,
    @ExaminationName nvarchar(100),
    @Description nvarchar(max),
    @Locked bit
AS
INSERT INTO [PE_SS_Examination] ([ExaminationId], [ExaminationName], [Description], [Locked])
VALUES (@ExaminationId, @ExaminationName, @Description, @Locked)
GO

CREATE PROCEDURE [PR_Ssms_Examination_Update]
    @ExaminationId int,
    @ExaminationName nvarchar(100),
    @Description nvarchar(max),
    @Locked bit
AS
UPDATE [PE_SS_Examination] SET [ExaminationName] = @ExaminationName, [Description] = @Description, [Locked] = @Locked
WHERE [ExaminationId] = @ExaminationId
GO

-- Examination.LockedTest 以受影响行数判断成败
CREATE PROCEDURE [PR_Ssms_Examination_LockedTest]
    @ExaminationId int,
    @Locked bit
AS
UPDATE [PE_SS_Examination] SET [Locked] = @Locked WHERE [ExaminationId] = @ExaminationId
GO

-- 统一考试科目

CREATE PROCEDURE [PR_Ssms_ExaminationSubject_Add]
    @ExaminationSubjectId int,
    @ExaminationId int,
    @SubjectId int,
    @FullScore int,
    @ExcellenceScore int,
    @WellSorce int,
    @PassSorce int
AS
INSERT INTO [PE_SS_ExaminationSubject] ([ExaminationSubjectId], [ExaminationId], [SubjectId], [FullScore], [ExcellenceScore], [WellSorce], [PassSorce])
VALUES (@ExaminationSubjectId, @ExaminationId, @SubjectId, @FullScore, @ExcellenceScore, @WellSorce, @PassSorce)
GO

CREATE PROCEDURE [PR_Ssms_ExaminationSubject_Update]
    @ExaminationSubjectId int,
    @ExaminationId int,
    @SubjectId int,
    @FullScore int,
    @ExcellenceScore int,
    @WellSorce int,
    @PassSorce int
AS
UPDATE [PE_SS_ExaminationSubject] SET [ExaminationId] = @ExaminationId, [SubjectId] = @SubjectId, [FullScore] = @FullScore,
    [ExcellenceScore] = @ExcellenceScore, [WellSorce] = @WellSorce, [PassSorce] = @PassSorce
WHERE [ExaminationSubjectId] = @ExaminationSubjectId
GO

-- 成绩

CREATE PROCEDURE [PR_Ssms_Score_Add]
    @ScoreId int,
    @NodeId int,
    @SchoolId int,
    @GradeId int,
    @ClassId int,
    @StudentId int,
    @TestId int,
    @SubjectId int,
    @Score real,
    @ScoreStatus int,
    @TargetScore int,
    @TargetScoreStatus int
AS
INSERT INTO [PE_SS_Score] ([ScoreId], [NodeId], [SchoolId], [GradeId], [ClassId], [StudentId], [TestId], [SubjectId],
    [Score], [ScoreStatus], [TargetScore], [TargetScoreStatus])
VALUES (@ScoreId, @NodeId, @SchoolId, @GradeId, @ClassId, @StudentId, @TestId, @SubjectId,
    @Score, @ScoreStatus, @TargetScore, @TargetScoreStatus)
GO

CREATE PROCEDURE [PR_Ssms_Score_Update]
    @ScoreId int,
    @NodeId int,
    @SchoolId int,
    @GradeId int,
    @ClassId int,
    @StudentId int,
    @TestId int,
    @SubjectId int,
    @Score real,
    @ScoreStatus int,
    @TargetScore int,
    @TargetScoreStatus int
AS
UPDATE [PE_SS_Score] SET [NodeId] = @NodeId, [SchoolId] = @SchoolId, [GradeId] = @GradeId, [ClassId] = @ClassId,
    [StudentId] = @StudentId, [TestId] = @TestId, [SubjectId] = @SubjectId, [Score] = @Score, [ScoreStatus] = @ScoreStatus,
    [TargetScoreStatus] = @TargetScoreStatus
WHERE [ScoreId] = @ScoreId
GO

-- 目标分数

CREATE PROCEDURE [PR_Ssms_TargetScore_Add]
    @TargetScoreId int,
    @StudentId int,
    @SubjectId int,
    @TargetScore real
AS
INSERT INTO [PE_SS_TargetScore] ([TargetScoreId], [StudentId], [SubjectId], [TargetScore])
VALUES (@TargetScoreId, @StudentId, @SubjectId, @TargetScore)
GO

CREATE PROCEDURE [PR_Ssms_TargetScore_Update]
    @TargetScoreId int,
    @StudentId int,
    @SubjectId int,
    @TargetScore real
AS
UPDATE [PE_SS_TargetScore] SET [StudentId] = @StudentId, [SubjectId] = @SubjectId, [TargetScore] = @TargetScore
WHERE [TargetScoreId] = @TargetScoreId
GO

-- 权限

CREATE PROCEDURE [PR_Ssms_Purview_Add]
    @PurviewId int,
    @AdminName nvarchar(50),
    @SsmsId int,
    @IdType int
AS
INSERT INTO [PE_SS_Purview] ([PurviewId], [AdminName], [SsmsId], [IdType]) VALUES (@PurviewId, @AdminName, @SsmsId, @IdType)
GO

-- 学期

CREATE PROCEDURE [PR_Ssms_Term_Add]
    @TermID int,
    @TermName nvarchar(100),
    @BeginDate datetime,
    @EndDate datetime,
    @ActivitiesStatus bit,
    @Remark nvarchar(max)
AS
INSERT INTO [PE_SS_Terms] ([TermID], [TermName], [BeginDate], [EndDate], [ActivitiesStatus], [Remark])
VALUES (@TermID, @TermName, @BeginDate, @EndDate, @ActivitiesStatus, @Remark)
GO

CREATE PROCEDURE [PR_Ssms_Term_Update]
    @TermID int,
    @TermName nvarchar(100),
    @BeginDate datetime,
    @EndDate datetime,
    @ActivitiesStatus bit,
    @Remark nvarchar(max)
AS
UPDATE [PE_SS_Terms] SET [TermName] = @TermName, [BeginDate] = @BeginDate, [EndDate] = @EndDate,
    [ActivitiesStatus] = @ActivitiesStatus, [Remark] = @Remark
WHERE [TermID] = @TermID
GO

-- 课次

CREATE PROCEDURE [PR_Ssms_SchedulePart_Add]
    @PartID int,
    @PartName nvarchar(50),
    @BeginTime nvarchar(50),
    @EndTime nvarchar(50)
AS
INSERT INTO [PE_SS_PartTime] ([PartID], [PartName], [BeginTime], [EndTime]) VALUES (@PartID, @PartName, @BeginTime, @EndTime)
GO

CREATE PROCEDURE [PR_Ssms_SchedulePart_Update]
    @PartID int,
    @PartName nvarchar(50),
    @BeginTime nvarchar(50),
    @EndTime nvarchar(50)
AS
UPDATE [PE_SS_PartTime] SET [PartName] = @PartName, [BeginTime] = @BeginTime, [EndTime] = @EndTime WHERE [PartID] = @PartID
GO

-- 课表

CREATE PROCEDURE [PR_Ssms_Schedule_Add]
    @ScheduleId int,
    @ClassId int,
    @Weekday nvarchar(20),
    @PartID int,
    @SubjectID int,
    @TeacherID int,
    @TermId int,
    @Remark nvarchar(max)
AS
INSERT INTO [PE_SS_Schedule] ([ScheduleId], [ClassId], [Weekday], [PartID], [SubjectID], [TeacherID], [TermId], [Remark])
VALUES (@ScheduleId, @ClassId, @Weekday, @PartID, @SubjectID, @TeacherID, @TermId, @Remark)
GO

CREATE PROCEDURE [PR_Ssms_Schedule_Update]
    @ScheduleId int,
    @ClassId int,
    @Weekday nvarchar(20),
    @PartID int,
    @SubjectID int,
    @TeacherID int,
    @TermId int,
    @Remark nvarchar(max)
AS
UPDATE [PE_SS_Schedule] SET [ClassId] = @ClassId, [Weekday] = @Weekday, [PartID] = @PartID, [SubjectID] = @SubjectID,
    [TeacherID] = @TeacherID, [TermId] = @TermId, [Remark] = @Remark
WHERE [ScheduleId] = @ScheduleId
GO

-- 培训课程与报名

CREATE PROCEDURE [PR_Ssms_Course_Add]
    @CourseID int,
    @CourseName nvarchar(100),
    @BeginTime datetime,
    @EndTime datetime,
    @Description nvarchar(max)
AS
INSERT INTO [PE_SS_Course] ([CourseID], [CourseName], [BeginTime], [EndTime], [Description])
VALUES (@CourseID, @CourseName, @BeginTime, @EndTime, @Description)
GO

CREATE PROCEDURE [PR_Ssms_Course_Update]
    @CourseID int,
    @CourseName nvarchar(100),
    @BeginTime datetime,
    @EndTime datetime,
    @Description nvarchar(max)
AS
UPDATE [PE_SS_Course] SET [CourseName] = @CourseName, [BeginTime] = @BeginTime, [EndTime] = @EndTime, [Description] = @Description
WHERE [CourseID] = @CourseID
GO

CREATE PROCEDURE [PR_Ssms_SignUp_Add]
    @SignUpID int,
    @CourseID int,
    @StudentName nvarchar(50),
    @Sex int,
    @Birthday datetime,
    @Address nvarchar(255),
    @Folk nvarchar(50),
    @Politics nvarchar(50),
    @Telephone nvarchar(50),
    @MobileTelphone nvarchar(50),
    @Email nvarchar(100),
    @SignupTime datetime,
    @Remark nvarchar(max),
    @Status int,
    @Housemaster nvarchar(50)
AS
INSERT INTO [PE_SS_SignUp] ([SignUpID], [CourseID], [StudentName], [Sex], [Birthday], [Address], [Folk], [Politics],
    [Telephone], [MobileTelphone], [Email], [SignupTime], [Remark], [Status], [Housemaster])
VALUES (@SignUpID, @CourseID, @StudentName, @Sex, @Birthday, @Address, @Folk, @Politics,
    @Telephone, @MobileTelphone, @Email, @SignupTime, @Remark, @Status, @Housemaster)
GO

CREATE PROCEDURE [PR_Ssms_SignUp_Update]
    @SignUpID int,
    @CourseID int,
    @StudentName nvarchar(50),
    @Sex int,
    @Birthday datetime,
    @Address nvarchar(255),
    @Folk nvarchar(50),
    @Politics nvarchar(50),
    @Telephone nvarchar(50),
    @MobileTelphone nvarchar(50),
    @Email nvarchar(100),
    @SignupTime datetime,
    @Remark nvarchar(max),
    @Status int,
    @Housemaster nvarchar(50)
AS
UPDATE [PE_SS_SignUp] SET [CourseID] = @CourseID, [StudentName] = @StudentName, [Sex] = @Sex, [Birthday] = @Birthday,
    [Address] = @Address, [Folk] = @Folk, [Politics] = @Politics, [Telephone] = @Telephone, [MobileTelphone] = @MobileTelphone,
    [Email] = @Email, [SignupTime] = @SignupTime, [Remark] = @Remark, [Status] = @Status, [Housemaster] = @Housemaster
WHERE [SignUpID] = @SignUpID
GO

-- 成绩查询条件

CREATE PROCEDURE [PR_Ssms_ScoreSelect_Add]
    @SelectID int,
    @SelectName nvarchar(100),
    @SelectCondition nvarchar(max),
    @Owner nvarchar(50)
AS
INSERT INTO [PE_SS_ScoreSelect] ([SelectID], [SelectName], [SelectCondition], [Owner])
VALUES (@SelectID, @SelectName, @SelectCondition, @Owner)
GO

CREATE PROCEDURE [PR_Ssms_ScoreSelect_Update]
    @SelectID int,
    @SelectName nvarchar(100),
    @SelectCondition nvarchar(max),
    @Owner nvarchar(50)
AS
UPDATE [PE_SS_ScoreSelect] SET [SelectName] = @SelectName, [SelectCondition] = @SelectCondition, [Owner] = @Owner
WHERE [SelectID] = @SelectID
GO

-- 学校组织结构：NodeOfSchool.Add/Update 以 PE_ 前缀的名称调用

CREATE PROCEDURE [PE_Ssms_NodeOfSchool_Add]
    @NodeId int,
    @NodeName nvarchar(100),
    @Description nvarchar(max),
    @ParentId int,
    @NodeCode int,
    @OrderId int
AS
INSERT INTO [PE_NodeOfSchool] ([NodeId], [NodeName], [Description], [ParentId], [NodeCode], [OrderId])
VALUES (@NodeId, @NodeName, @Description, @ParentId, @NodeCode, @OrderId)
GO

CREATE PROCEDURE [PE_Ssms_NodeOfSchool_Update]
    @NodeId int,
    @NodeName nvarchar(100),
    @Description nvarchar(max),
    @ParentId int,
    @NodeCode int,
    @OrderId int
AS
UPDATE [PE_NodeOfSchool] SET [NodeName] = @NodeName, [Description] = @Description, [ParentId] = @ParentId,
    [NodeCode] = @NodeCode, [OrderId] = @OrderId
WHERE [NodeId] = @NodeId
GO

-- Contents
-- 内容管理（数据库升级程序也写入这些表）：栏目、内容模型与字段、内容、专题、评论、心情指数、工作流、签收。
-- 列与参数取自 010 SqlServerDal/Contents、CommonModel、WorkFlows 与 Admin/Contents；编号由数据访问层取最大值加一后传入。

-- 栏目：ParentPath 为各级父栏目ID（从 0 起以逗号分隔），ArrChildID 为本栏目及所有子栏目的ID；
-- WorkFlowID 为栏目的审核流程（-1 为不需审核）；PurviewType 为浏览权限（0 开放，1 会员，2 指定会员组）。
CREATE TABLE [PE_Nodes] (
    [NodeID] int NOT NULL PRIMARY KEY,
    [NodeName] nvarchar(100) NULL,
    [NodeType] int NOT NULL DEFAULT (0),
    [NodeDir] nvarchar(100) NULL,
    [NodeIdentifier] nvarchar(100) NULL,
    [ParentID] int NOT NULL DEFAULT (0),
    [ParentPath] nvarchar(255) NULL,
    [ParentDir] nvarchar(255) NULL,
    [Depth] int NOT NULL DEFAULT (0),
    [RootID] int NOT NULL DEFAULT (0),
    [Child] int NOT NULL DEFAULT (0),
    [ArrChildID] nvarchar(max) NULL,
    [PrevID] int NOT NULL DEFAULT (0),
    [NextID] int NOT NULL DEFAULT (0),
    [OrderID] int NOT NULL DEFAULT (0),
    [Tips] nvarchar(255) NULL,
    [Description] nvarchar(max) NULL,
    [PurviewType] int NOT NULL DEFAULT (0),
    [WorkFlowID] int NOT NULL DEFAULT (-1),
    [IsCreateContentPage] bit NOT NULL DEFAULT (0),
    [IsCreateListPage] bit NOT NULL DEFAULT (0),
    [ListPageHtmlRule] nvarchar(255) NULL,
    [ContentPageHtmlRule] nvarchar(255) NULL,
    [ListPagePostFix] nvarchar(20) NULL,
    [ListPageSavePathType] int NOT NULL DEFAULT (0),
    [EnableSubDomain] bit NOT NULL DEFAULT (0),
    [SubDomain] nvarchar(255) NULL,
    [UploadDir] nvarchar(255) NULL,
    [UpLoadDirRule] nvarchar(255) NULL,
    [DefaultTemplateFile] nvarchar(255) NULL,
    [Settings] ntext NULL,
    [NodePicUrl] nvarchar(255) NULL,
    [Meta_Keywords] ntext NULL,
    [Meta_Description] ntext NULL,
    [ShowOnMenu] bit NULL,
    [ShowOnPath] bit NULL,
    [ShowOnMap] bit NULL,
    [ShowOnList_Index] bit NULL,
    [ShowOnList_Parent] bit NULL,
    [Creater] nvarchar(50) NULL,
    [InheritPurviewFromParent] bit NULL,
    [HitsOfHot] int NULL,
    [OpenType] int NULL,
    [ItemCount] int NULL,
    [ItemChecked] int NULL,
    [CommentCount] int NULL,
    [Custom_Content] ntext NULL,
    [AutoCreateHtmlType] int NULL,
    [ItemAspxFileName] nvarchar(255) NULL,
    [RelateNode] nvarchar(255) NULL,
    [RelateSpecial] nvarchar(255) NULL,
    [ContainChildTemplateFile] nvarchar(255) NULL,
    [ItemOpenType] int NULL,
    [ItemListOrderType] int NULL,
    [LinkUrl] nvarchar(255) NULL
)
GO

-- 内容模型：Field 为字段列表（List<FieldInfo> 的 XML 序列化），自定义字段（FieldLevel 1）是 TableName 表的列。
CREATE TABLE [PE_Model] (
    [ModelID] int NOT NULL PRIMARY KEY,
    [ModelName] nvarchar(50) NULL,
    [ModelType] int NOT NULL DEFAULT (1),
    [Description] nvarchar(255) NULL,
    [TableName] nvarchar(50) NULL,
    [ItemName] nvarchar(50) NULL,
    [ItemUnit] nvarchar(20) NULL,
    [ItemIcon] nvarchar(255) NULL,
    [IsCountHits] bit NOT NULL DEFAULT (1),
    [Disabled] bit NOT NULL DEFAULT (0),
    [Field] ntext NULL,
    [DefaultTemplateFile] nvarchar(255) NULL,
    [EnableCharge] bit NOT NULL DEFAULT (0),
    [EnableSignin] bit NOT NULL DEFAULT (0),
    [EnableVerificationCode] bit NOT NULL DEFAULT (0),
    [AddInfoFilePath] nvarchar(255) NULL,
    [ManageInfoFilePath] nvarchar(255) NULL,
    [PreviewInfoFilePath] nvarchar(255) NULL,
    [BatchInfoFilePath] nvarchar(255) NULL,
    [Character] int NOT NULL DEFAULT (0),
    [MaxPerUser] int NOT NULL DEFAULT (0),
    [PrintTemplate] nvarchar(255) NULL,
    [CommentManageTemplate] nvarchar(255) NULL,
    [SearchTemplate] nvarchar(255) NULL,
    [AdvanceSearchFormTemplate] nvarchar(255) NULL,
    [AdvanceSearchTemplate] nvarchar(255) NULL,
    [UserAddContentTemplate] nvarchar(255) NULL,
    [EnableVote] bit NULL,
    [ChargeTips] ntext NULL,
    [NeedPointChargeTips] ntext NULL,
    [OutTimeChargeTips] ntext NULL,
    [UsePointChargeTips] ntext NULL,
    [AnonymouseTemplate] nvarchar(255) NULL
)
GO

-- 栏目与内容模型的绑定：栏目只能添加绑定了的模型的内容。
CREATE TABLE [PE_Nodes_Model_Template] (
    [NodeID] int NOT NULL,
    [ModelID] int NOT NULL,
    [DefaultTemplateFile] nvarchar(255) NULL,
    CONSTRAINT [PK_PE_Nodes_Model_Template] PRIMARY KEY ([NodeID], [ModelID])
)
GO

-- 内容的公共部分；各模型的字段在模型的表中，以 ID（= GeneralID）关联。
-- Status：-3 已删除（回收站），-2 退稿，-1 草稿，0 待审核，99 终审通过，其余为工作流中的状态。
CREATE TABLE [PE_CommonModel] (
    [GeneralID] int NOT NULL PRIMARY KEY,
    [NodeID] int NOT NULL DEFAULT (0),
    [ModelID] int NOT NULL DEFAULT (0),
    [ItemID] int NOT NULL DEFAULT (0),
    [TableName] nvarchar(50) NULL,
    [Title] nvarchar(255) NULL,
    [PinyinTitle] nvarchar(255) NULL,
    [TitleHashKey] nvarchar(50) NULL,
    [Inputer] nvarchar(50) NULL,
    [Editor] nvarchar(50) NULL,
    [Hits] int NOT NULL DEFAULT (0),
    [DayHits] int NOT NULL DEFAULT (0),
    [WeekHits] int NOT NULL DEFAULT (0),
    [MonthHits] int NOT NULL DEFAULT (0),
    [LastHitTime] datetime NULL,
    [BrowseTimes] int NOT NULL DEFAULT (0),
    [LinkType] int NOT NULL DEFAULT (0),
    [InputTime] datetime NULL,
    [UpdateTime] datetime NULL,
    [CreateTime] datetime NULL,
    [PassedTime] datetime NULL,
    [TemplateFile] nvarchar(255) NULL,
    [Status] int NOT NULL DEFAULT (0),
    [EliteLevel] int NOT NULL DEFAULT (0),
    [Priority] int NOT NULL DEFAULT (0),
    [CommentAudited] int NOT NULL DEFAULT (0),
    [CommentUnAudited] int NOT NULL DEFAULT (0),
    [SigninType] int NOT NULL DEFAULT (0),
    [DefaultPicUrl] nvarchar(255) NULL,
    [UploadFiles] ntext NULL,
    [InfoID] nvarchar(max) NULL,
    [TitleFontColor] nvarchar(50) NULL,
    [TitleFontType] nvarchar(50) NULL,
    [IncludePic] nvarchar(50) NULL,
    [ShowCommentLink] bit NULL
)
GO

-- 文章模型的表
CREATE TABLE [PE_U_Article] (
    [ID] int NOT NULL PRIMARY KEY,
    [TitleIntact] nvarchar(255) NULL,
    [Subheading] nvarchar(255) NULL,
    [Author] nvarchar(50) NULL,
    [CopyFrom] nvarchar(50) NULL,
    [Keyword] nvarchar(255) NULL,
    [Intro] nvarchar(max) NULL,
    [Content] ntext NULL
)
GO

-- 专题类别与专题，专题与内容的关联
CREATE TABLE [PE_SpecialCategory] (
    [SpecialCategoryID] int NOT NULL PRIMARY KEY,
    [SpecialCategoryName] nvarchar(100) NULL,
    [SpecialCategoryDir] nvarchar(100) NULL,
    [IsCreateHtml] bit NOT NULL DEFAULT (0),
    [PagePostfix] nvarchar(20) NULL,
    [OrderID] int NOT NULL DEFAULT (0),
    [Description] nvarchar(255) NULL
)
GO

CREATE TABLE [PE_Specials] (
    [SpecialID] int NOT NULL PRIMARY KEY,
    [SpecialName] nvarchar(100) NULL,
    [SpecialCategoryID] int NOT NULL DEFAULT (0),
    [SpecialDir] nvarchar(100) NULL,
    [SpecialIdentifier] nvarchar(100) NULL,
    [OrderID] int NOT NULL DEFAULT (0),
    [IsCreateListPage] bit NOT NULL DEFAULT (0),
    [ListPageSavePathType] int NOT NULL DEFAULT (0),
    [ListPagePostfix] nvarchar(20) NULL,
    [Description] nvarchar(255) NULL
)
GO

CREATE TABLE [PE_SpecialInfos] (
    [SpecialInfoID] int NOT NULL PRIMARY KEY,
    [SpecialID] int NOT NULL,
    [GeneralID] int NOT NULL
)
GO

-- 评论：Status 1 为已审核；UserID 0 为游客的评论。
CREATE TABLE [PE_Comment] (
    [CommentID] int NOT NULL PRIMARY KEY,
    [GeneralID] int NOT NULL,
    [TopicID] int NOT NULL DEFAULT (0),
    [NodeID] int NOT NULL DEFAULT (0),
    [CommentTitle] nvarchar(255) NULL,
    [Content] ntext NULL,
    [Face] nvarchar(255) NULL,
    [UpdateDateTime] datetime NULL,
    [Position] int NOT NULL DEFAULT (0),
    [Status] bit NOT NULL DEFAULT (0),
    [Agree] int NOT NULL DEFAULT (0),
    [Oppose] int NOT NULL DEFAULT (0),
    [Neutral] int NOT NULL DEFAULT (0),
    [Score] int NOT NULL DEFAULT (0),
    [IP] nvarchar(50) NULL,
    [IsElite] bit NOT NULL DEFAULT (0),
    [IsPrivate] bit NOT NULL DEFAULT (0),
    [UserID] int NOT NULL DEFAULT (0),
    [UserName] nvarchar(50) NULL,
    [Email] nvarchar(100) NULL,
    [Reply] ntext NULL,
    [ReplyAdmin] nvarchar(50) NULL,
    [ReplyDatetime] datetime NULL,
    [ReplyIsPrivate] bit NOT NULL DEFAULT (0),
    [UpdateTime] datetime NULL
)
GO

-- 内容的阅读权限与收费：PermissionType 0 继承栏目，1 会员，2 指定会员组（ArrGroupID）。
CREATE TABLE [PE_ContentPermission] (
    [GeneralID] int NOT NULL PRIMARY KEY,
    [PermissionType] int NOT NULL DEFAULT (0),
    [ArrGroupID] nvarchar(255) NULL,
    [InfoPoint] int NOT NULL DEFAULT (0),
    [ChargeType] int NOT NULL DEFAULT (0),
    [PitchTime] int NOT NULL DEFAULT (0),
    [ReadTimes] int NOT NULL DEFAULT (0),
    [DividePercent] int NOT NULL DEFAULT (0)
)
GO

-- 心情指数方案（选项为 "名称|图标" 以 $$$ 连接）与各内容的计数（M0 到 M19 对应各选项）
CREATE TABLE [PE_MoodScheme] (
    [MoodID] int NOT NULL PRIMARY KEY,
    [MoodName] nvarchar(100) NULL,
    [MoodOption] nvarchar(max) NULL,
    [MoodStatus] bit NOT NULL DEFAULT (1),
    [IsOnlyMember] bit NOT NULL DEFAULT (0)
)
GO

CREATE TABLE [PE_Mood] (
    [GeneralID] int NOT NULL PRIMARY KEY,
    [MoodID] int NOT NULL DEFAULT (0),
    [M0] int NOT NULL DEFAULT (0), [M1] int NOT NULL DEFAULT (0), [M2] int NOT NULL DEFAULT (0), [M3] int NOT NULL DEFAULT (0),
    [M4] int NOT NULL DEFAULT (0), [M5] int NOT NULL DEFAULT (0), [M6] int NOT NULL DEFAULT (0), [M7] int NOT NULL DEFAULT (0),
    [M8] int NOT NULL DEFAULT (0), [M9] int NOT NULL DEFAULT (0), [M10] int NOT NULL DEFAULT (0), [M11] int NOT NULL DEFAULT (0),
    [M12] int NOT NULL DEFAULT (0), [M13] int NOT NULL DEFAULT (0), [M14] int NOT NULL DEFAULT (0), [M15] int NOT NULL DEFAULT (0),
    [M16] int NOT NULL DEFAULT (0), [M17] int NOT NULL DEFAULT (0), [M18] int NOT NULL DEFAULT (0), [M19] int NOT NULL DEFAULT (0)
)
GO

CREATE PROCEDURE [PR_Contents_MoodScheme_Add]
    @MoodID int,
    @MoodName nvarchar(100),
    @MoodOption nvarchar(max),
    @MoodStatus bit,
    @IsOnlyMember bit
AS
INSERT INTO [PE_MoodScheme] ([MoodID], [MoodName], [MoodOption], [MoodStatus], [IsOnlyMember])
VALUES (@MoodID, @MoodName, @MoodOption, @MoodStatus, @IsOnlyMember)
GO

CREATE PROCEDURE [PR_Contents_MoodScheme_Update]
    @MoodID int,
    @MoodName nvarchar(100),
    @MoodOption nvarchar(max),
    @MoodStatus bit,
    @IsOnlyMember bit
AS
UPDATE [PE_MoodScheme] SET [MoodName] = @MoodName, [MoodOption] = @MoodOption, [MoodStatus] = @MoodStatus,
    [IsOnlyMember] = @IsOnlyMember
WHERE [MoodID] = @MoodID
GO

-- 心情计数：MoodManage.Add 以 PR_Mood_Add、投票时以 PR_Contents_Mood_Add 添加同样的行
CREATE PROCEDURE [PR_Mood_Add]
    @MoodID int,
    @GeneralID int,
    @M0 int,
    @M1 int,
    @M2 int,
    @M3 int,
    @M4 int,
    @M5 int,
    @M6 int,
    @M7 int,
    @M8 int,
    @M9 int,
    @M10 int,
    @M11 int,
    @M12 int,
    @M13 int,
    @M14 int,
    @M15 int,
    @M16 int,
    @M17 int,
    @M18 int,
    @M19 int
AS
INSERT INTO [PE_Mood] ([GeneralID], [MoodID], [M0], [M1], [M2], [M3], [M4], [M5], [M6], [M7], [M8], [M9], [M10], [M11], [M12], [M13], [M14], [M15], [M16], [M17], [M18], [M19])
VALUES (@GeneralID, @MoodID, @M0, @M1, @M2, @M3, @M4, @M5, @M6, @M7, @M8, @M9, @M10, @M11, @M12, @M13, @M14, @M15, @M16, @M17, @M18, @M19)
GO

CREATE PROCEDURE [PR_Contents_Mood_Add]
    @MoodID int,
    @GeneralID int,
    @M0 int,
    @M1 int,
    @M2 int,
    @M3 int,
    @M4 int,
    @M5 int,
    @M6 int,
    @M7 int,
    @M8 int,
    @M9 int,
    @M10 int,
    @M11 int,
    @M12 int,
    @M13 int,
    @M14 int,
    @M15 int,
    @M16 int,
    @M17 int,
    @M18 int,
    @M19 int
AS
INSERT INTO [PE_Mood] ([GeneralID], [MoodID], [M0], [M1], [M2], [M3], [M4], [M5], [M6], [M7], [M8], [M9], [M10], [M11], [M12], [M13], [M14], [M15], [M16], [M17], [M18], [M19])
VALUES (@GeneralID, @MoodID, @M0, @M1, @M2, @M3, @M4, @M5, @M6, @M7, @M8, @M9, @M10, @M11, @M12, @M13, @M14, @M15, @M16, @M17, @M18, @M19)
GO

CREATE PROCEDURE [PR_Contents_Mood_Update]
    @MoodID int,
    @GeneralID int,
    @M0 int,
    @M1 int,
    @M2 int,
    @M3 int,
    @M4 int,
    @M5 int,
    @M6 int,
    @M7 int,
    @M8 int,
    @M9 int,
    @M10 int,
    @M11 int,
    @M12 int,
    @M13 int,
    @M14 int,
    @M15 int,
    @M16 int,
    @M17 int,
    @M18 int,
    @M19 int
AS
UPDATE [PE_Mood] SET [MoodID] = @MoodID, [M0] = @M0, [M1] = @M1, [M2] = @M2, [M3] = @M3, [M4] = @M4, [M5] = @M5, [M6] = @M6, [M7] = @M7, [M8] = @M8, [M9] = @M9, [M10] = @M10, [M11] = @M11, [M12] = @M12, [M13] = @M13, [M14] = @M14, [M15] = @M15, [M16] = @M16, [M17] = @M17, [M18] = @M18, [M19] = @M19
WHERE [GeneralID] = @GeneralID
GO

-- 工作流：流程、流程的步骤（审核通过与退回时分别设为的状态）、步骤可处理的状态与角色，以及状态的名称。
CREATE TABLE [PE_WorkFlows] (
    [FlowID] int NOT NULL PRIMARY KEY,
    [FlowName] nvarchar(50) NULL,
    [Description] nvarchar(255) NULL
)
GO

CREATE TABLE [PE_FlowProcess] (
    [FlowID] int NOT NULL,
    [ProcessID] int NOT NULL,
    [ProcessName] nvarchar(50) NULL,
    [Description] nvarchar(255) NULL,
    [PassActionName] nvarchar(50) NULL,
    [PassActionStatus] int NOT NULL DEFAULT (0),
    [RejectActionName] nvarchar(50) NULL,
    [RejectActionStatus] int NOT NULL DEFAULT (0),
    CONSTRAINT [PK_PE_FlowProcess] PRIMARY KEY ([FlowID], [ProcessID])
)
GO

CREATE TABLE [PE_ProcessStatusCode] (
    [FlowID] int NOT NULL,
    [ProcessID] int NOT NULL,
    [StatusCode] int NOT NULL,
    CONSTRAINT [PK_PE_ProcessStatusCode] PRIMARY KEY ([FlowID], [ProcessID], [StatusCode])
)
GO

CREATE TABLE [PE_Process_Roles] (
    [FlowID] int NOT NULL,
    [ProcessID] int NOT NULL,
    [RoleID] int NOT NULL,
    CONSTRAINT [PK_PE_Process_Roles] PRIMARY KEY ([FlowID], [ProcessID], [RoleID])
)
GO

CREATE TABLE [PE_Status] (
    [StatusCode] int NOT NULL PRIMARY KEY,
    [StatusName] nvarchar(50) NULL,
    [StatusType] int NOT NULL DEFAULT (0)
)
GO

-- 系统状态（StatusType 0）；工作流的状态码在 1 到 98 之间
INSERT INTO [PE_Status] ([StatusCode], [StatusName], [StatusType]) VALUES (-3, N'已删除', 0)
INSERT INTO [PE_Status] ([StatusCode], [StatusName], [StatusType]) VALUES (-2, N'退稿', 0)
INSERT INTO [PE_Status] ([StatusCode], [StatusName], [StatusType]) VALUES (-1, N'草稿', 0)
INSERT INTO [PE_Status] ([StatusCode], [StatusName], [StatusType]) VALUES (0, N'待审核', 0)
INSERT INTO [PE_Status] ([StatusCode], [StatusName], [StatusType]) VALUES (99, N'终审通过', 0)
GO

-- 签收：需签收的内容与签收记录
CREATE TABLE [PE_SigninContent] (
    [GeneralID] int NOT NULL PRIMARY KEY,
    [Title] nvarchar(255) NULL,
    [SigninType] int NOT NULL DEFAULT (0),
    [Priority] int NOT NULL DEFAULT (0),
    [EndTime] datetime NULL,
    [Status] int NOT NULL DEFAULT (0)
)
GO

CREATE TABLE [PE_SigninLog] (
    [ID] int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
    [GeneralID] int NOT NULL,
    [UserName] nvarchar(50) NOT NULL,
    [IsSignin] bit NOT NULL DEFAULT (0),
    [SigninTime] datetime NULL,
    [IP] nvarchar(50) NULL
)
GO

-- 内容的种子：文章模型（自定义字段在 PE_U_Article 中），绑定了它的栏目"新闻中心"，一个一步审核的流程。
INSERT INTO [PE_Model] ([ModelID], [ModelName], [ModelType], [Description], [TableName], [ItemName], [ItemUnit], [ItemIcon], [Field],
    [AddInfoFilePath], [ManageInfoFilePath], [PreviewInfoFilePath], [CommentManageTemplate])
VALUES (1, N'文章模型', 1, N'系统提供的文章模型', N'PE_U_Article', N'文章', N'篇', N'Article.gif', N'<?xml version="1.0" encoding="utf-16"?><ArrayOfFieldInfo><FieldInfo><Id>Title</Id><FieldName>Title</FieldName><FieldAlias>标题</FieldAlias><FieldType>SingleLine</FieldType><FieldLevel>0</FieldLevel><Settings><string>255</string><string>50</string><string>0</string></Settings><Description /><Tips>内容的标题</Tips><DefaultValue></DefaultValue><EnableNull>true</EnableNull><OrderId>1</OrderId><Disabled>false</Disabled><EnableShowOnSearchForm>false</EnableShowOnSearchForm><EnableFilter>true</EnableFilter></FieldInfo><FieldInfo><Id>Author</Id><FieldName>Author</FieldName><FieldAlias>作者</FieldAlias><FieldType>SingleLine</FieldType><FieldLevel>1</FieldLevel><Settings><string>50</string><string>20</string><string>0</string></Settings><Description /><Tips></Tips><DefaultValue></DefaultValue><EnableNull>false</EnableNull><OrderId>2</OrderId><Disabled>false</Disabled><EnableShowOnSearchForm>false</EnableShowOnSearchForm><EnableFilter>true</EnableFilter></FieldInfo><FieldInfo><Id>CopyFrom</Id><FieldName>CopyFrom</FieldName><FieldAlias>来源</FieldAlias><FieldType>SingleLine</FieldType><FieldLevel>1</FieldLevel><Settings><string>50</string><string>20</string><string>0</string></Settings><Description /><Tips></Tips><DefaultValue></DefaultValue><EnableNull>false</EnableNull><OrderId>3</OrderId><Disabled>false</Disabled><EnableShowOnSearchForm>false</EnableShowOnSearchForm><EnableFilter>true</EnableFilter></FieldInfo><FieldInfo><Id>Keyword</Id><FieldName>Keyword</FieldName><FieldAlias>关键字</FieldAlias><FieldType>SingleLine</FieldType><FieldLevel>1</FieldLevel><Settings><string>255</string><string>50</string><string>0</string></Settings><Description /><Tips>多个关键字以 | 分隔</Tips><DefaultValue></DefaultValue><EnableNull>false</EnableNull><OrderId>4</OrderId><Disabled>false</Disabled><EnableShowOnSearchForm>false</EnableShowOnSearchForm><EnableFilter>true</EnableFilter></FieldInfo><FieldInfo><Id>Content</Id><FieldName>Content</FieldName><FieldAlias>内容</FieldAlias><FieldType>Content</FieldType><FieldLevel>1</FieldLevel><Settings></Settings><Description /><Tips></Tips><DefaultValue></DefaultValue><EnableNull>true</EnableNull><OrderId>5</OrderId><Disabled>false</Disabled><EnableShowOnSearchForm>false</EnableShowOnSearchForm><EnableFilter>true</EnableFilter></FieldInfo><FieldInfo><Id>UpdateTime</Id><FieldName>UpdateTime</FieldName><FieldAlias>更新时间</FieldAlias><FieldType>DateTimeType</FieldType><FieldLevel>0</FieldLevel><Settings><string>yyyy-MM-dd HH:mm:ss</string></Settings><Description /><Tips></Tips><DefaultValue></DefaultValue><EnableNull>false</EnableNull><OrderId>6</OrderId><Disabled>false</Disabled><EnableShowOnSearchForm>false</EnableShowOnSearchForm><EnableFilter>true</EnableFilter></FieldInfo><FieldInfo><Id>Status</Id><FieldName>Status</FieldName><FieldAlias>状态</FieldAlias><FieldType>StatusType</FieldType><FieldLevel>0</FieldLevel><Settings></Settings><Description /><Tips></Tips><DefaultValue>0</DefaultValue><EnableNull>false</EnableNull><OrderId>7</OrderId><Disabled>false</Disabled><EnableShowOnSearchForm>false</EnableShowOnSearchForm><EnableFilter>true</EnableFilter></FieldInfo></ArrayOfFieldInfo>',
    N'Content.aspx', N'ContentManage.aspx', N'ContentView.aspx', N'内容页/评论页.html')
GO

INSERT INTO [PE_Nodes] ([NodeID], [NodeName], [NodeType], [NodeDir], [NodeIdentifier], [ParentID], [ParentPath], [ParentDir], [Depth], [RootID],
    [ArrChildID], [OrderID], [WorkFlowID], [ListPageHtmlRule], [ContentPageHtmlRule], [ListPagePostFix])
VALUES (1, N'新闻中心', 0, N'News', N'News', 0, N'0', N'/', 0, 1, N'1', 1, -1, N'index{$pageid}.html', N'{$infoid}.html', N'.html')
GO

INSERT INTO [PE_Nodes_Model_Template] ([NodeID], [ModelID], [DefaultTemplateFile]) VALUES (1, 1, N'')
GO

INSERT INTO [PE_WorkFlows] ([FlowID], [FlowName], [Description]) VALUES (1, N'一级审核', N'由编辑审核通过')
INSERT INTO [PE_FlowProcess] ([FlowID], [ProcessID], [ProcessName], [Description], [PassActionName], [PassActionStatus], [RejectActionName], [RejectActionStatus])
VALUES (1, 1, N'编辑审核', N'', N'审核通过', 99, N'退稿', -2)
INSERT INTO [PE_ProcessStatusCode] ([FlowID], [ProcessID], [StatusCode]) VALUES (1, 1, 0)
GO

-- Accessories：邮件订阅、数据字典（选项集）、地区、关键字、来源、作者、短消息、在线支付平台、上传文件。
-- 列取自 010 SqlServerDal/Accessories 与升级程序写入的列。

-- 邮件订阅人、订阅项目及订阅关系
CREATE TABLE [dbo].[PE_MailList] (
    [ID] [int] IDENTITY(1,1) NOT NULL,
    [Email] [nvarchar](100) NOT NULL,
    CONSTRAINT [PK_PE_MailList] PRIMARY KEY ([ID])
)
GO

CREATE TABLE [dbo].[PE_SubscriptionItems] (
    [Id] [int] IDENTITY(1,1) NOT NULL,
    [Name] [nvarchar](50) NOT NULL,
    CONSTRAINT [PK_PE_SubscriptionItems] PRIMARY KEY ([Id])
)
GO

CREATE TABLE [dbo].[PE_MailList_SubscriptionItem] (
    [MailListId] [int] NOT NULL,
    [SubscriptionItemId] [int] NOT NULL,
    CONSTRAINT [PK_PE_MailList_SubscriptionItem] PRIMARY KEY ([MailListId], [SubscriptionItemId])
)
GO

-- 数据字典：FieldValue 各项以 $ 分隔，每项为“文本|是否启用|是否默认”，项的序号（从 0 起）为它的值。
CREATE TABLE [dbo].[PE_Dictionary] (
    [FieldID] [int] IDENTITY(1,1) NOT NULL,
    [Title] [nvarchar](50) NOT NULL,
    [TableName] [nvarchar](50) NOT NULL,
    [FieldName] [nvarchar](50) NOT NULL,
    [FieldValue] [ntext] NULL,
    CONSTRAINT [PK_PE_Dictionary] PRIMARY KEY ([FieldID])
)
GO

INSERT [dbo].[PE_Dictionary] ([Title], [TableName], [FieldName], [FieldValue]) VALUES (N'区域', N'PE_Client', N'Area', N'华北|1|1$华东|1|0$华南|1|0$华中|1|0$西南|1|0$西北|1|0$东北|1|0$')
INSERT [dbo].[PE_Dictionary] ([Title], [TableName], [FieldName], [FieldValue]) VALUES (N'行业', N'PE_Client', N'ClientField', N'制造业|1|1$服务业|1|0$信息技术|1|0$金融|1|0$教育|1|0$政府|1|0$其他|1|0$')
INSERT [dbo].[PE_Dictionary] ([Title], [TableName], [FieldName], [FieldValue]) VALUES (N'价值评估', N'PE_Client', N'ValueLevel', N'高|1|0$中|1|1$低|1|0$')
INSERT [dbo].[PE_Dictionary] ([Title], [TableName], [FieldName], [FieldValue]) VALUES (N'信用等级', N'PE_Client', N'CreditLevel', N'优|1|0$良|1|1$中|1|0$差|1|0$')
INSERT [dbo].[PE_Dictionary] ([Title], [TableName], [FieldName], [FieldValue]) VALUES (N'重要程度', N'PE_Client', N'Importance', N'重要|1|0$一般|1|1$不重要|1|0$')
INSERT [dbo].[PE_Dictionary] ([Title], [TableName], [FieldName], [FieldValue]) VALUES (N'关系等级', N'PE_Client', N'ConnectionLevel', N'密切|1|0$一般|1|1$较少|1|0$')
INSERT [dbo].[PE_Dictionary] ([Title], [TableName], [FieldName], [FieldValue]) VALUES (N'客户来源', N'PE_Client', N'SourceType', N'电话来访|1|1$网站|1|0$朋友介绍|1|0$展会|1|0$其他|1|0$')
INSERT [dbo].[PE_Dictionary] ([Title], [TableName], [FieldName], [FieldValue]) VALUES (N'阶段', N'PE_Client', N'PhaseType', N'潜在客户|1|1$意向客户|1|0$签约客户|1|0$流失客户|1|0$')
INSERT [dbo].[PE_Dictionary] ([Title], [TableName], [FieldName], [FieldValue]) VALUES (N'客户组别', N'PE_Client', N'GroupID', N'普通客户|1|1$重点客户|1|0$合作伙伴|1|0$')
INSERT [dbo].[PE_Dictionary] ([Title], [TableName], [FieldName], [FieldValue]) VALUES (N'行业地位', N'PE_Company', N'StatusInField', N'领先|1|0$一般|1|1$落后|1|0$')
INSERT [dbo].[PE_Dictionary] ([Title], [TableName], [FieldName], [FieldValue]) VALUES (N'公司规模', N'PE_Company', N'CompanySize', N'50人以下|1|1$50-200人|1|0$200-1000人|1|0$1000人以上|1|0$')
INSERT [dbo].[PE_Dictionary] ([Title], [TableName], [FieldName], [FieldValue]) VALUES (N'经营状态', N'PE_Company', N'ManagementForms', N'正常经营|1|1$停业|1|0$注销|1|0$')
INSERT [dbo].[PE_Dictionary] ([Title], [TableName], [FieldName], [FieldValue]) VALUES (N'联系方式', N'PE_ClientAnnal', N'RelationType', N'电话|1|1$拜访|1|0$邮件|1|0$传真|1|0$其他|1|0$')
INSERT [dbo].[PE_Dictionary] ([Title], [TableName], [FieldName], [FieldValue]) VALUES (N'投诉方式', N'PE_ComplainItem', N'ComplainMode', N'电话|1|1$邮件|1|0$来访|1|0$网站|1|0$')
INSERT [dbo].[PE_Dictionary] ([Title], [TableName], [FieldName], [FieldValue]) VALUES (N'投诉类型', N'PE_ComplainItem', N'ComplainType', N'产品质量|1|1$服务态度|1|0$交货延误|1|0$其他|1|0$')
INSERT [dbo].[PE_Dictionary] ([Title], [TableName], [FieldName], [FieldValue]) VALUES (N'紧急程度', N'PE_ComplainItem', N'MagnitudeOfExigence', N'一般|1|1$紧急|1|0$非常紧急|1|0$')
INSERT [dbo].[PE_Dictionary] ([Title], [TableName], [FieldName], [FieldValue]) VALUES (N'收入', N'PE_Contacter', N'Income', N'1000元以下|1|1$1000-3000元|1|0$3000-5000元|1|0$5000-10000元|1|0$10000元以上|1|0$')
INSERT [dbo].[PE_Dictionary] ([Title], [TableName], [FieldName], [FieldValue]) VALUES (N'学历', N'PE_Contacter', N'Education', N'初中及以下|1|0$高中|1|0$大专|1|0$本科|1|1$硕士|1|0$博士|1|0$')
INSERT [dbo].[PE_Dictionary] ([Title], [TableName], [FieldName], [FieldValue]) VALUES (N'满意程度', N'PE_ServiceItem', N'ConfirmScore', N'非常满意|1|0$满意|1|1$一般|1|0$不满意|1|0$')
INSERT [dbo].[PE_Dictionary] ([Title], [TableName], [FieldName], [FieldValue]) VALUES (N'服务结果', N'PE_ServiceItem', N'Result', N'已解决|1|1$部分解决|1|0$未解决|1|0$')
INSERT [dbo].[PE_Dictionary] ([Title], [TableName], [FieldName], [FieldValue]) VALUES (N'服务方式', N'PE_ServiceItem', N'ServiceMode', N'电话|1|1$上门|1|0$远程|1|0$邮件|1|0$')
INSERT [dbo].[PE_Dictionary] ([Title], [TableName], [FieldName], [FieldValue]) VALUES (N'服务类型', N'PE_ServiceItem', N'ServiceType', N'咨询|1|1$安装|1|0$维修|1|0$培训|1|0$')
INSERT [dbo].[PE_Dictionary] ([Title], [TableName], [FieldName], [FieldValue]) VALUES (N'花费时间', N'PE_ServiceItem', N'TakeTime', N'半小时以内|1|1$半小时到一小时|1|0$一小时到半天|1|0$半天以上|1|0$')
INSERT [dbo].[PE_Dictionary] ([Title], [TableName], [FieldName], [FieldValue]) VALUES (N'厂商分类', N'PE_Producer', N'ProducerType', N'大陆厂商|1|1$港台厂商|1|0$日韩厂商|1|0$欧美厂商|1|0$其他厂商|1|0$')
INSERT [dbo].[PE_Dictionary] ([Title], [TableName], [FieldName], [FieldValue]) VALUES (N'品牌分类', N'PE_Trademark', N'TrademarkType', N'大陆品牌|1|1$港台品牌|1|0$日韩品牌|1|0$欧美品牌|1|0$其他品牌|1|0$')
INSERT [dbo].[PE_Dictionary] ([Title], [TableName], [FieldName], [FieldValue]) VALUES (N'订单类型', N'PE_Orders', N'OrderType', N'普通订单|1|1$团购订单|1|0$批发订单|1|0$')
GO

-- 地区：每行为一个区县，带它所属的国家、省和市
CREATE TABLE [dbo].[PE_Region] (
    [RegionID] [int] IDENTITY(1,1) NOT NULL,
    [Country] [nvarchar](50) NULL,
    [Province] [nvarchar](50) NULL,
    [City] [nvarchar](50) NULL,
    [Area] [nvarchar](50) NULL,
    [PostCode] [nvarchar](20) NULL,
    [AreaCode] [nvarchar](20) NULL,
    CONSTRAINT [PK_PE_Region] PRIMARY KEY ([RegionID])
)
GO

INSERT [dbo].[PE_Region] ([Country], [Province], [City], [Area], [PostCode], [AreaCode]) VALUES (N'中华人民共和国', N'北京市', N'北京市', N'东城区', N'100010', N'010')
INSERT [dbo].[PE_Region] ([Country], [Province], [City], [Area], [PostCode], [AreaCode]) VALUES (N'中华人民共和国', N'北京市', N'北京市', N'海淀区', N'100080', N'010')
INSERT [dbo].[PE_Region] ([Country], [Province], [City], [Area], [PostCode], [AreaCode]) VALUES (N'中华人民共和国', N'广东省', N'广州市', N'天河区', N'510630', N'020')
INSERT [dbo].[PE_Region] ([Country], [Province], [City], [Area], [PostCode], [AreaCode]) VALUES (N'中华人民共和国', N'广东省', N'深圳市', N'南山区', N'518052', N'0755')
INSERT [dbo].[PE_Region] ([Country], [Province], [City], [Area], [PostCode], [AreaCode]) VALUES (N'中华人民共和国', N'上海市', N'上海市', N'黄浦区', N'200001', N'021')
GO

-- 关键字及关键字与信息（GeneralID）的关系；KeywordType 1 为商品关键字
CREATE TABLE [dbo].[PE_Keywords] (
    [KeywordID] [int] IDENTITY(1,1) NOT NULL,
    [KeywordText] [nvarchar](100) NOT NULL,
    [KeywordType] [int] NOT NULL DEFAULT (0),
    [Priority] [int] NOT NULL DEFAULT (0),
    [Hits] [int] NOT NULL DEFAULT (0),
    [LastUseTime] [datetime] NULL,
    [GeneralID] [int] NULL,
    [arrGeneralID] [ntext] NULL,
    [QuoteTimes] [int] NOT NULL DEFAULT (0),
    CONSTRAINT [PK_PE_Keywords] PRIMARY KEY ([KeywordID])
)
GO

CREATE TABLE [dbo].[PE_KeywordRelationShip] (
    [KeywordID] [int] NOT NULL,
    [GeneralID] [int] NOT NULL,
    CONSTRAINT [PK_PE_KeywordRelationShip] PRIMARY KEY ([KeywordID], [GeneralID])
)
GO

-- 来源与作者：Passed 为已审核，OnTop 为固顶
CREATE TABLE [dbo].[PE_Source] (
    [ID] [int] IDENTITY(1,1) NOT NULL,
    [Type] [nvarchar](50) NULL,
    [Name] [nvarchar](100) NOT NULL,
    [Passed] [bit] NOT NULL DEFAULT (1),
    [OnTop] [bit] NOT NULL DEFAULT (0),
    [IsElite] [bit] NOT NULL DEFAULT (0),
    [Hits] [int] NOT NULL DEFAULT (0),
    [LastUseTime] [datetime] NULL,
    [Photo] [nvarchar](255) NULL,
    [Intro] [ntext] NULL,
    [Address] [nvarchar](255) NULL,
    [Tel] [nvarchar](50) NULL,
    [Fax] [nvarchar](50) NULL,
    [Mail] [nvarchar](100) NULL,
    [Email] [nvarchar](100) NULL,
    [ZipCode] [nvarchar](20) NULL,
    [HomePage] [nvarchar](255) NULL,
    [Im] [nvarchar](50) NULL,
    [Contacter] [nvarchar](50) NULL,
    CONSTRAINT [PK_PE_Source] PRIMARY KEY ([ID])
)
GO

CREATE TABLE [dbo].[PE_Author] (
    [ID] [int] IDENTITY(1,1) NOT NULL,
    [Name] [nvarchar](50) NOT NULL,
    [Passed] [bit] NOT NULL DEFAULT (1),
    [OnTop] [bit] NOT NULL DEFAULT (0),
    [Hits] [int] NOT NULL DEFAULT (0),
    CONSTRAINT [PK_PE_Author] PRIMARY KEY ([ID])
)
GO

-- 短消息：IsSend 1 为已发送，0 为草稿
CREATE TABLE [dbo].[PE_Message] (
    [MessageID] [int] IDENTITY(1,1) NOT NULL,
    [Title] [nvarchar](255) NULL,
    [Content] [ntext] NULL,
    [Sender] [nvarchar](50) NULL,
    [Incept] [nvarchar](50) NULL,
    [SendTime] [datetime] NULL,
    [IsSend] [int] NOT NULL DEFAULT (0),
    [IsRead] [bit] NOT NULL DEFAULT (0),
    CONSTRAINT [PK_PE_Message] PRIMARY KEY ([MessageID])
)
GO

-- 在线支付平台：各平台由升级程序以这些ID更新，默认都未启用
CREATE TABLE [dbo].[PE_PayPlatform] (
    [PayPlatformID] [int] NOT NULL,
    [PayPlatformName] [nvarchar](50) NOT NULL,
    [AccountsID] [nvarchar](100) NULL,
    [MD5] [nvarchar](255) NULL,
    [Rate] [money] NOT NULL DEFAULT (0),
    [OrderID] [int] NOT NULL DEFAULT (0),
    [IsDisabled] [bit] NOT NULL DEFAULT (1),
    [IsDefault] [bit] NOT NULL DEFAULT (0),
    CONSTRAINT [PK_PE_PayPlatform] PRIMARY KEY ([PayPlatformID])
)
GO

INSERT INTO [dbo].[PE_PayPlatform] ([PayPlatformID], [PayPlatformName], [OrderID], [IsDisabled], [IsDefault]) VALUES (1, N'网银在线', 1, 1, 0)
INSERT INTO [dbo].[PE_PayPlatform] ([PayPlatformID], [PayPlatformName], [OrderID], [IsDisabled], [IsDefault]) VALUES (2, N'中国在线支付网', 2, 1, 0)
INSERT INTO [dbo].[PE_PayPlatform] ([PayPlatformID], [PayPlatformName], [OrderID], [IsDisabled], [IsDefault]) VALUES (3, N'上海环迅', 3, 1, 0)
INSERT INTO [dbo].[PE_PayPlatform] ([PayPlatformID], [PayPlatformName], [OrderID], [IsDisabled], [IsDefault]) VALUES (5, N'西部支付', 4, 1, 0)
INSERT INTO [dbo].[PE_PayPlatform] ([PayPlatformID], [PayPlatformName], [OrderID], [IsDisabled], [IsDefault]) VALUES (6, N'易付通', 5, 1, 0)
INSERT INTO [dbo].[PE_PayPlatform] ([PayPlatformID], [PayPlatformName], [OrderID], [IsDisabled], [IsDefault]) VALUES (7, N'云网支付', 6, 1, 0)
INSERT INTO [dbo].[PE_PayPlatform] ([PayPlatformID], [PayPlatformName], [OrderID], [IsDisabled], [IsDefault]) VALUES (8, N'支付宝', 7, 1, 0)
INSERT INTO [dbo].[PE_PayPlatform] ([PayPlatformID], [PayPlatformName], [OrderID], [IsDisabled], [IsDefault]) VALUES (12, N'支付宝即时到帐', 8, 1, 0)
INSERT INTO [dbo].[PE_PayPlatform] ([PayPlatformID], [PayPlatformName], [OrderID], [IsDisabled], [IsDefault]) VALUES (9, N'快钱支付', 10, 1, 0)
INSERT INTO [dbo].[PE_PayPlatform] ([PayPlatformID], [PayPlatformName], [OrderID], [IsDisabled], [IsDefault]) VALUES (11, N'快钱神州行', 11, 1, 0)
INSERT INTO [dbo].[PE_PayPlatform] ([PayPlatformID], [PayPlatformName], [OrderID], [IsDisabled], [IsDefault]) VALUES (13, N'财付通', 12, 1, 0)
INSERT INTO [dbo].[PE_PayPlatform] ([PayPlatformID], [PayPlatformName], [OrderID], [IsDisabled], [IsDefault]) VALUES (15, N'财付通中介支付', 13, 0, 0)
INSERT INTO [dbo].[PE_PayPlatform] ([PayPlatformID], [PayPlatformName], [OrderID], [IsDisabled], [IsDefault]) VALUES (16, N'支付宝中介担保交易', 9, 0, 0)
GO

-- 上传的文件（Path 相对于上传目录）及文件与信息的关系（RelationType 为 InfoFileRelation 枚举值）
CREATE TABLE [dbo].[PE_Files] (
    [ID] [int] IDENTITY(1,1) NOT NULL,
    [Name] [nvarchar](255) NOT NULL,
    [Path] [nvarchar](255) NOT NULL,
    [Size] [bigint] NOT NULL DEFAULT (0),
    [UserName] [nvarchar](50) NULL,
    [FileType] [nvarchar](50) NULL,
    [UploadTime] [datetime] NULL,
    CONSTRAINT [PK_PE_Files] PRIMARY KEY ([ID])
)
GO

CREATE TABLE [dbo].[PE_InfoFilesRelation] (
    [InfoID] [int] NOT NULL,
    [RelationType] [int] NOT NULL,
    [FilePath] [nvarchar](255) NOT NULL,
    CONSTRAINT [PK_PE_InfoFilesRelation] PRIMARY KEY ([InfoID], [RelationType], [FilePath])
)
GO

-- 充值卡（Password 为 Base64；ValidUnit 0 点，1 天，2 月，3 年，4 元，5 会员组）、会员的收藏、在线支付记录
-- （PlatformInfo 为支付平台的交易号）。资金明细 PE_BankrollItem 见客户关系管理一节，银行账户 PE_Bank 见升级程序一节。
CREATE TABLE [dbo].[PE_Card] (
    [CardID] [int] IDENTITY(1,1) NOT NULL,
    [CardType] [int] NOT NULL DEFAULT (0),
    [ProductID] [int] NOT NULL DEFAULT (0),
    [TableName] [nvarchar](50) NULL,
    [CardNum] [nvarchar](50) NOT NULL,
    [Password] [nvarchar](100) NULL,
    [Money] [money] NOT NULL DEFAULT (0),
    [ValidNum] [int] NOT NULL DEFAULT (0),
    [ValidUnit] [int] NOT NULL DEFAULT (0),
    [EndDate] [datetime] NULL,
    [UserName] [nvarchar](50) NULL,
    [UseTime] [datetime] NULL,
    [OrderItemID] [int] NOT NULL DEFAULT (0),
    CONSTRAINT [PK_PE_Card] PRIMARY KEY ([CardID])
)
GO

CREATE TABLE [dbo].[PE_Favorite] (
    [FavoriteID] [int] IDENTITY(1,1) NOT NULL,
    [UserID] [int] NOT NULL,
    [InfoID] [int] NOT NULL,
    [FavoriteTime] [datetime] NULL,
    CONSTRAINT [PK_PE_Favorite] PRIMARY KEY ([FavoriteID])
)
GO

CREATE TABLE [dbo].[PE_PaymentLog] (
    [PaymentID] [int] NOT NULL,
    [UserName] [nvarchar](50) NULL,
    [OrderID] [int] NOT NULL DEFAULT (0),
    [PaymentNum] [nvarchar](50) NULL,
    [PlatformID] [int] NOT NULL DEFAULT (0),
    [MoneyPay] [money] NOT NULL DEFAULT (0),
    [MoneyTrue] [money] NOT NULL DEFAULT (0),
    [PayTime] [datetime] NULL,
    [SuccessTime] [datetime] NULL,
    [Status] [int] NOT NULL DEFAULT (0),
    [PlatformInfo] [nvarchar](100) NULL,
    [Remark] [nvarchar](255) NULL,
    CONSTRAINT [PK_PE_PaymentLog] PRIMARY KEY ([PaymentID])
)
GO

-- Members and administrators: 管理员角色、快捷录入内容、个人设置（工作台布局和快捷菜单）。
CREATE TABLE [dbo].[PE_Roles] (
    [RoleID] [int] NOT NULL,
    [RoleName] [nvarchar](50) NOT NULL,
    [Description] [nvarchar](255) NULL,
    CONSTRAINT [PK_PE_Roles] PRIMARY KEY ([RoleID])
)
GO

INSERT INTO [dbo].[PE_Roles] ([RoleID], [RoleName], [Description]) VALUES (0, N'超级管理员', N'拥有所有权限')
GO

CREATE TABLE [dbo].[PE_AdminShortCutContent] (
    [AdminName] [nvarchar](50) NOT NULL,
    [Content] [ntext] NULL,
    CONSTRAINT [PK_PE_AdminShortCutContent] PRIMARY KEY ([AdminName])
)
GO

CREATE TABLE [dbo].[PE_AdminProfile] (
    [AdminName] [nvarchar](50) NOT NULL,
    [WebPartSetting] [ntext] NULL,
    [QuickLinksConfig] [ntext] NULL,
    CONSTRAINT [PK_PE_AdminProfile] PRIMARY KEY ([AdminName])
)
GO

-- 会员组的说明和自动升级参数（UserGroupUpgradeSettingInfo 的 XML 序列化）；会员找回密码的安全码和时间。
ALTER TABLE [dbo].[PE_UserGroups] ADD [Description] [nvarchar](255) NULL
GO
ALTER TABLE [dbo].[PE_UserGroups] ADD [UserGroupUpgradeSetting] [ntext] NULL
GO
ALTER TABLE [dbo].[PE_Users] ADD [GetPasswordSid] [nvarchar](50) NULL
GO
ALTER TABLE [dbo].[PE_Users] ADD [GetPasswordTime] [datetime] NULL
GO

-- 会员组：-2 为游客（未登录的访问者），其权限不能在会员权限页修改。
INSERT INTO [dbo].[PE_UserGroups] ([GroupID], [GroupName], [GroupType], [Description]) VALUES (-2, N'游客', 2, N'未登录的访问者')
GO
INSERT INTO [dbo].[PE_UserGroups] ([GroupID], [GroupName], [GroupType], [Description]) VALUES (1, N'注册会员', 0, N'新注册的会员')
GO
INSERT INTO [dbo].[PE_UserGroups] ([GroupID], [GroupName], [GroupType], [Description]) VALUES (2, N'VIP会员', 0, N'升级后的会员')
GO

-- 会员点券记录和有效期记录：IncomePayOut 1 为收入（增加），2 为支出（扣除）。
CREATE TABLE [dbo].[PE_UserPointLog] (
    [LogID] [int] NOT NULL,
    [UserName] [nvarchar](50) NOT NULL,
    [Point] [int] NOT NULL DEFAULT (0),
    [IncomePayOut] [int] NOT NULL DEFAULT (1),
    [LogTime] [datetime] NULL,
    [Remark] [nvarchar](255) NULL,
    [IP] [nvarchar](50) NULL,
    [Inputer] [nvarchar](50) NULL,
    [Memo] [ntext] NULL,
    CONSTRAINT [PK_PE_UserPointLog] PRIMARY KEY ([LogID])
)
GO

CREATE TABLE [dbo].[PE_UserValidLog] (
    [LogID] [int] NOT NULL,
    [UserName] [nvarchar](50) NOT NULL,
    [ValidNum] [int] NOT NULL DEFAULT (0),
    [IncomePayOut] [int] NOT NULL DEFAULT (1),
    [LogTime] [datetime] NULL,
    [Remark] [nvarchar](255) NULL,
    [IP] [nvarchar](50) NULL,
    [Inputer] [nvarchar](50) NULL,
    [Memo] [ntext] NULL,
    CONSTRAINT [PK_PE_UserValidLog] PRIMARY KEY ([LogID])
)
GO

-- 客户关系管理（Admin/Crm、User/Crm）：客户、联系人、企业资料、联系记录、投诉、服务、预约提醒、交互历程、
-- 客户服务中心的问题与回复；列与参数取自 010 SqlServerDal/Crm。各表的编号由数据访问层取最大值加一后传入。
-- 客户：Owner 为负责的管理员，空为公共客户；Balance 为资金余额。
CREATE TABLE [dbo].[PE_Client] (
    [ClientID] [int] NOT NULL,
    [ParentID] [int] NOT NULL DEFAULT (0),
    [ClientNum] [nvarchar](50) NULL,
    [ClientType] [int] NOT NULL DEFAULT (0),
    [ClientName] [nvarchar](255) NOT NULL,
    [ShortedForm] [nvarchar](100) NULL,
    [Area] [int] NOT NULL DEFAULT (0),
    [ClientField] [int] NOT NULL DEFAULT (0),
    [ValueLevel] [int] NOT NULL DEFAULT (0),
    [CreditLevel] [int] NOT NULL DEFAULT (0),
    [Importance] [int] NOT NULL DEFAULT (0),
    [ConnectionLevel] [int] NOT NULL DEFAULT (0),
    [GroupID] [int] NOT NULL DEFAULT (0),
    [SourceType] [int] NOT NULL DEFAULT (0),
    [PhaseType] [int] NOT NULL DEFAULT (0),
    [Remark] [ntext] NULL,
    [VisitTimes] [int] NOT NULL DEFAULT (0),
    [ServiceTimes] [int] NOT NULL DEFAULT (0),
    [ComplainTimes] [int] NOT NULL DEFAULT (0),
    [LastVisitTime] [datetime] NULL,
    [LastServiceTime] [datetime] NULL,
    [LastComplainTime] [datetime] NULL,
    [CreateTime] [datetime] NOT NULL,
    [UpdateTime] [datetime] NOT NULL,
    [Owner] [nvarchar](50) NULL,
    [OldOwner] [nvarchar](50) NULL,
    [Balance] [money] NOT NULL DEFAULT (0),
    [LastContactedTime] [datetime] NULL,
    CONSTRAINT [PK_PE_Client] PRIMARY KEY ([ClientID])
)
GO

-- 联系人：UserType 为 ContacterType（0 主联系人，1 个人客户本人，2 一般联系人）；个人客户的资料存为其联系人。
CREATE TABLE [dbo].[PE_Contacter] (
    [ContacterID] [int] NOT NULL,
    [ClientID] [int] NOT NULL DEFAULT (0),
    [ParentID] [int] NOT NULL DEFAULT (0),
    [UserName] [nvarchar](50) NULL,
    [UserType] [int] NOT NULL DEFAULT (0),
    [TrueName] [nvarchar](50) NULL,
    [Sex] [int] NOT NULL DEFAULT (0),
    [Title] [nvarchar](50) NULL,
    [Company] [nvarchar](255) NULL,
    [Department] [nvarchar](50) NULL,
    [Position] [nvarchar](50) NULL,
    [Operation] [nvarchar](100) NULL,
    [CompanyAddress] [nvarchar](255) NULL,
    [Email] [nvarchar](255) NULL,
    [Homepage] [nvarchar](255) NULL,
    [QQ] [nvarchar](50) NULL,
    [ICQ] [nvarchar](50) NULL,
    [MSN] [nvarchar](100) NULL,
    [Yahoo] [nvarchar](100) NULL,
    [UC] [nvarchar](50) NULL,
    [Aim] [nvarchar](100) NULL,
    [OfficePhone] [nvarchar](50) NULL,
    [HomePhone] [nvarchar](50) NULL,
    [Mobile] [nvarchar](50) NULL,
    [PHS] [nvarchar](50) NULL,
    [Fax] [nvarchar](50) NULL,
    [Country] [nvarchar](50) NULL,
    [Province] [nvarchar](50) NULL,
    [City] [nvarchar](50) NULL,
    [Address] [nvarchar](255) NULL,
    [ZipCode] [nvarchar](20) NULL,
    [NativePlace] [nvarchar](50) NULL,
    [Nation] [nvarchar](50) NULL,
    [Birthday] [datetime] NULL,
    [IDCard] [nvarchar](50) NULL,
    [Marriage] [int] NOT NULL DEFAULT (0),
    [Family] [nvarchar](255) NULL,
    [Income] [int] NOT NULL DEFAULT (0),
    [Education] [int] NOT NULL DEFAULT (0),
    [GraduateFrom] [nvarchar](255) NULL,
    [InterestsOfLife] [nvarchar](255) NULL,
    [InterestsOfCulture] [nvarchar](255) NULL,
    [InterestsOfAmusement] [nvarchar](255) NULL,
    [InterestsOfSport] [nvarchar](255) NULL,
    [InterestsOfOther] [nvarchar](255) NULL,
    [CreateTime] [datetime] NOT NULL,
    [UpdateTime] [datetime] NOT NULL,
    [Owner] [nvarchar](50) NULL,
    CONSTRAINT [PK_PE_Contacter] PRIMARY KEY ([ContacterID])
)
GO

-- 企业客户的企业资料
CREATE TABLE [dbo].[PE_Company] (
    [CompanyID] [int] NOT NULL,
    [ClientID] [int] NOT NULL DEFAULT (0),
    [CompanyName] [nvarchar](200) NULL,
    [Country] [nvarchar](50) NULL,
    [Province] [nvarchar](50) NULL,
    [City] [nvarchar](50) NULL,
    [Address] [nvarchar](255) NULL,
    [ZipCode] [nvarchar](20) NULL,
    [Phone] [nvarchar](50) NULL,
    [Fax] [nvarchar](50) NULL,
    [Homepage] [nvarchar](255) NULL,
    [BankOfDeposit] [nvarchar](100) NULL,
    [BankAccount] [nvarchar](100) NULL,
    [TaxNum] [nvarchar](50) NULL,
    [StatusInField] [int] NOT NULL DEFAULT (0),
    [CompanySize] [int] NOT NULL DEFAULT (0),
    [BusinessScope] [nvarchar](255) NULL,
    [AnnualSales] [nvarchar](50) NULL,
    [ManagementForms] [int] NOT NULL DEFAULT (0),
    [RegisteredCapital] [nvarchar](50) NULL,
    [CompanyIntro] [ntext] NULL,
    CONSTRAINT [PK_PE_Company] PRIMARY KEY ([CompanyID])
)
GO

-- 企业资料的模型（ModelType 4）：企业客户的自定义字段存于 PE_U_Company（ID 为企业资料的 CompanyID），系统不带自定义字段。
CREATE TABLE [dbo].[PE_U_Company] (
    [ID] [int] NOT NULL,
    CONSTRAINT [PK_PE_U_Company] PRIMARY KEY ([ID])
)
GO
INSERT INTO [PE_Model] ([ModelID], [ModelName], [ModelType], [Description], [TableName], [Field])
VALUES (5, N'企业资料模型', 4, N'企业客户的自定义字段', N'PE_U_Company', N'<ArrayOfFieldInfo />')
GO

-- 联系记录：Contacter 为联系人ID，RelationType 为联系方式的选项值。
CREATE TABLE [dbo].[PE_ClientAnnal] (
    [ClientAnnalID] [int] NOT NULL,
    [ClientID] [int] NOT NULL DEFAULT (0),
    [Contacter] [nvarchar](50) NULL,
    [RelationType] [nvarchar](50) NULL,
    [RelationTime] [datetime] NOT NULL,
    [AnnalContent] [ntext] NULL,
    [AnnalTime] [datetime] NOT NULL,
    [Inputer] [nvarchar](50) NULL,
    CONSTRAINT [PK_PE_ClientAnnal] PRIMARY KEY ([ClientAnnalID])
)
GO

-- 投诉记录：Status 0 未处理，1 处理中，2 已处理，3 已回访；ConfirmScore -1 为未回访。
CREATE TABLE [dbo].[PE_ComplainItem] (
    [ItemID] [int] NOT NULL,
    [ClientID] [int] NOT NULL DEFAULT (0),
    [ContacterID] [int] NOT NULL DEFAULT (0),
    [ComplainMode] [int] NOT NULL DEFAULT (0),
    [ComplainType] [int] NOT NULL DEFAULT (0),
    [DateAndTime] [datetime] NOT NULL,
    [Title] [nvarchar](255) NULL,
    [Content] [ntext] NULL,
    [MagnitudeOfExigence] [int] NOT NULL DEFAULT (0),
    [FirstReceiver] [nvarchar](50) NULL,
    [CurrentOwner] [nvarchar](50) NULL,
    [Defendant] [nvarchar](50) NULL,
    [Process] [ntext] NULL,
    [Processor] [nvarchar](50) NULL,
    [Result] [ntext] NULL,
    [Feedback] [ntext] NULL,
    [EndTime] [datetime] NULL,
    [ConfirmTime] [datetime] NULL,
    [ConfirmCaller] [nvarchar](50) NULL,
    [ConfirmScore] [int] NOT NULL DEFAULT (-1),
    [ConfirmFeedback] [ntext] NULL,
    [Status] [int] NOT NULL DEFAULT (0),
    [Remark] [ntext] NULL,
    CONSTRAINT [PK_PE_ComplainItem] PRIMARY KEY ([ItemID])
)
GO

-- 服务记录：ItemID 为标识列；ConfirmTime 为空即未回访；ConfirmScore -1 为未回访。
CREATE TABLE [dbo].[PE_ServiceItem] (
    [ItemID] [int] IDENTITY (1, 1) NOT NULL,
    [ClientID] [int] NOT NULL DEFAULT (0),
    [ContacterID] [int] NOT NULL DEFAULT (0),
    [OrderID] [int] NOT NULL DEFAULT (0),
    [ServiceTime] [datetime] NULL,
    [ServiceType] [nvarchar](50) NULL,
    [ServiceMode] [nvarchar](50) NULL,
    [ServiceTitle] [nvarchar](255) NULL,
    [ServiceContent] [ntext] NULL,
    [ServiceResult] [int] NOT NULL DEFAULT (0),
    [TakeTime] [int] NOT NULL DEFAULT (0),
    [ServicePoint] [int] NOT NULL DEFAULT (0),
    [Processor] [nvarchar](50) NULL,
    [Inputer] [nvarchar](50) NULL,
    [Feedback] [ntext] NULL,
    [ConfirmTime] [datetime] NULL,
    [ConfirmCaller] [nvarchar](50) NULL,
    [ConfirmScore] [int] NOT NULL DEFAULT (-1),
    [ConfirmFeedback] [ntext] NULL,
    [Remark] [ntext] NULL,
    CONSTRAINT [PK_PE_ServiceItem] PRIMARY KEY ([ItemID])
)
GO

-- 预约提醒：CorrelativeContacter 为联系人ID，Status 为是否已处理。
CREATE TABLE [dbo].[PE_RemindItem] (
    [RemindId] [int] NOT NULL,
    [Creater] [nvarchar](50) NULL,
    [CreateTime] [datetime] NOT NULL,
    [RemindTime] [datetime] NOT NULL,
    [RemindContent] [ntext] NULL,
    [CorrelativeClient] [int] NOT NULL DEFAULT (0),
    [CorrelativeContacter] [nvarchar](50) NULL,
    [RemindByTips] [bit] NOT NULL DEFAULT (0),
    [RemindByEmail] [bit] NOT NULL DEFAULT (0),
    [RemindBySms] [bit] NOT NULL DEFAULT (0),
    [Status] [bit] NOT NULL DEFAULT (0),
    [RelationType] [nvarchar](50) NULL,
    CONSTRAINT [PK_PE_RemindItem] PRIMARY KEY ([RemindId])
)
GO

-- 客户交互历程与其各字段的修改
CREATE TABLE [dbo].[PE_ClientHistory] (
    [ClientHistoryID] [int] NOT NULL,
    [ClientID] [int] NOT NULL DEFAULT (0),
    [ActionName] [nvarchar](100) NULL,
    [ActionTime] [datetime] NOT NULL,
    [UserIP] [nvarchar](50) NULL,
    [UserName] [nvarchar](50) NULL,
    [Remark] [ntext] NULL,
    CONSTRAINT [PK_PE_ClientHistory] PRIMARY KEY ([ClientHistoryID])
)
GO

CREATE TABLE [dbo].[PE_ClientHistoryItem] (
    [ItemID] [int] NOT NULL,
    [ClientHistoryID] [int] NOT NULL DEFAULT (0),
    [FieldName] [nvarchar](100) NULL,
    [OldValue] [ntext] NULL,
    [NewValue] [ntext] NULL,
    CONSTRAINT [PK_PE_ClientHistoryItem] PRIMARY KEY ([ItemID])
)
GO

-- 客户服务中心：问题类型、分配给管理员的问题类型、问题、回复和管理员关注的问题。
-- 问题的 Score 为难度对应的站点币，问题未解决时占用提问人的站点币。
CREATE TABLE [dbo].[PE_SC_QuestionType] (
    [TypeID] [int] NOT NULL,
    [TypeName] [nvarchar](50) NOT NULL,
    CONSTRAINT [PK_PE_SC_QuestionType] PRIMARY KEY ([TypeID])
)
GO

CREATE TABLE [dbo].[PE_SC_QuestionAllot] (
    [TypeID] [int] NOT NULL,
    [AdminID] [int] NOT NULL,
    CONSTRAINT [PK_PE_SC_QuestionAllot] PRIMARY KEY ([TypeID], [AdminID])
)
GO

CREATE TABLE [dbo].[PE_SC_Question] (
    [ID] [int] NOT NULL,
    [TypeID] [int] NOT NULL DEFAULT (0),
    [QuestionTitle] [nvarchar](255) NULL,
    [QuestionContent] [ntext] NULL,
    [QuestionCreator] [nvarchar](50) NULL,
    [QuestionCreateTime] [datetime] NOT NULL,
    [ProductVersion] [nvarchar](50) NULL,
    [ProductDBType] [nvarchar](50) NULL,
    [SystemType] [nvarchar](50) NULL,
    [AntiVirus] [nvarchar](100) NULL,
    [FireWall] [nvarchar](100) NULL,
    [ErrorCode] [nvarchar](100) NULL,
    [ErrorText] [ntext] NULL,
    [Url] [nvarchar](255) NULL,
    [IP] [nvarchar](50) NULL,
    [Score] [int] NOT NULL DEFAULT (0),
    [IsPublic] [bit] NOT NULL DEFAULT (1),
    [IsReply] [bit] NOT NULL DEFAULT (0),
    [IsSolved] [bit] NOT NULL DEFAULT (0),
    [ReplyCreator] [nvarchar](50) NULL,
    [ReplyTime] [datetime] NULL,
    [LastUpdateTime] [datetime] NOT NULL,
    CONSTRAINT [PK_PE_SC_Question] PRIMARY KEY ([ID])
)
GO

CREATE TABLE [dbo].[PE_SC_Reply] (
    [ID] [int] NOT NULL,
    [QuestionID] [int] NOT NULL,
    [ReplyCreator] [nvarchar](50) NULL,
    [ReplyTime] [datetime] NOT NULL,
    [ReplyContent] [ntext] NULL,
    CONSTRAINT [PK_PE_SC_Reply] PRIMARY KEY ([ID])
)
GO

CREATE TABLE [dbo].[PE_SC_QuestionFavorite] (
    [QuestionID] [int] NOT NULL,
    [AdminID] [int] NOT NULL,
    CONSTRAINT [PK_PE_SC_QuestionFavorite] PRIMARY KEY ([QuestionID], [AdminID])
)
GO

-- 资金明细：客户的收入、支出与银行汇款（Client.Income/Payment/Remit）写入；MoneyType 1 现金，2 银行汇款，4 资金余额；
-- CurrencyType 1 人民币；Money 为负即支出。
CREATE TABLE [dbo].[PE_BankrollItem] (
    [ItemID] [int] NOT NULL,
    [UserName] [nvarchar](50) NULL,
    [ClientID] [int] NOT NULL DEFAULT (0),
    [DateAndTime] [datetime] NULL,
    [Money] [money] NOT NULL DEFAULT (0),
    [MoneyType] [int] NOT NULL DEFAULT (0),
    [CurrencyType] [int] NOT NULL DEFAULT (1),
    [Bank] [nvarchar](100) NULL,
    [EBankID] [int] NOT NULL DEFAULT (0),
    [OrderID] [int] NOT NULL DEFAULT (0),
    [PaymentID] [int] NOT NULL DEFAULT (0),
    [Remark] [nvarchar](255) NULL,
    [LogTime] [datetime] NULL,
    [Inputer] [nvarchar](50) NULL,
    [IP] [nvarchar](50) NULL,
    [Status] [int] NOT NULL DEFAULT (0),
    [Memo] [ntext] NULL,
    CONSTRAINT [PK_PE_BankrollItem] PRIMARY KEY ([ItemID])
)
GO

-- 添加客户：创建时间与最后联系时间取添加的时间
CREATE PROCEDURE [PR_Crm_Client_Add]
    @ClientID int, @ParentID int, @ClientNum nvarchar(50), @ClientType int, @ClientName nvarchar(200), @ShortedForm nvarchar(100),
    @Area int, @ClientField int, @ValueLevel int, @CreditLevel int, @Importance int, @ConnectionLevel int, @GroupID int,
    @SourceType int, @PhaseType int, @Remark ntext, @Owner nvarchar(50), @UpdateTime datetime
AS
INSERT INTO [PE_Client] ([ClientID], [ParentID], [ClientNum], [ClientType], [ClientName], [ShortedForm], [Area], [ClientField], [ValueLevel],
    [CreditLevel], [Importance], [ConnectionLevel], [GroupID], [SourceType], [PhaseType], [Remark], [CreateTime], [UpdateTime], [Owner], [LastContactedTime])
VALUES (@ClientID, @ParentID, @ClientNum, @ClientType, @ClientName, @ShortedForm, @Area, @ClientField, @ValueLevel,
    @CreditLevel, @Importance, @ConnectionLevel, @GroupID, @SourceType, @PhaseType, @Remark, @UpdateTime, @UpdateTime, @Owner, @UpdateTime)
GO

-- 合并客户：从属客户的联系人、联系记录、投诉、服务、提醒、资金明细和历程归主客户，余额并入主客户，
-- 从属客户及其企业资料删除，主客户记下一条历程
CREATE PROCEDURE [PR_Crm_Client_Merge]
    @PrincipalID int, @SubordinateID int, @MergeReason nvarchar(4000), @MergeUser nvarchar(50)
AS
UPDATE [PE_Contacter] SET [ClientID] = @PrincipalID WHERE [ClientID] = @SubordinateID
UPDATE [PE_ClientAnnal] SET [ClientID] = @PrincipalID WHERE [ClientID] = @SubordinateID
UPDATE [PE_ComplainItem] SET [ClientID] = @PrincipalID WHERE [ClientID] = @SubordinateID
UPDATE [PE_ServiceItem] SET [ClientID] = @PrincipalID WHERE [ClientID] = @SubordinateID
UPDATE [PE_RemindItem] SET [CorrelativeClient] = @PrincipalID WHERE [CorrelativeClient] = @SubordinateID
UPDATE [PE_BankrollItem] SET [ClientID] = @PrincipalID WHERE [ClientID] = @SubordinateID
UPDATE [PE_ClientHistory] SET [ClientID] = @PrincipalID WHERE [ClientID] = @SubordinateID
UPDATE [PE_Users] SET [ClientID] = @PrincipalID WHERE [ClientID] = @SubordinateID
UPDATE [PE_Client] SET [Balance] = [Balance] + ISNULL((SELECT [Balance] FROM [PE_Client] WHERE [ClientID] = @SubordinateID), 0) WHERE [ClientID] = @PrincipalID
INSERT INTO [PE_ClientHistory] ([ClientHistoryID], [ClientID], [ActionName], [ActionTime], [UserName], [Remark])
SELECT ISNULL(MAX([ClientHistoryID]), 0) + 1, @PrincipalID, N'合并客户', GETDATE(), @MergeUser, (SELECT [ClientName] FROM [PE_Client] WHERE [ClientID] = @SubordinateID) + N'：' + @MergeReason FROM [PE_ClientHistory]
DELETE FROM [PE_Company] WHERE [ClientID] = @SubordinateID
DELETE FROM [PE_Client] WHERE [ClientID] = @SubordinateID
GO

-- 删除提醒：@condition 为以逗号分隔的提醒ID
CREATE PROCEDURE [PR_Crm_RemindItem_Delete]
    @condition nvarchar(4000)
AS
DELETE FROM [PE_RemindItem] WHERE ',' + REPLACE(@condition, ' ', '') + ',' LIKE '%,' + CAST([RemindId] AS nvarchar(20)) + ',%'
GO

-- 到期的提醒（@time 1：三个月内已到期的，2：今天到期的）与其创建者的联系方式（创建者所用会员的联系人资料）；第二个结果为各创建者
CREATE PROCEDURE [PR_Crm_RemindItem_GetInfoByTime]
    @time int
AS
DECLARE @Begin datetime
DECLARE @End datetime
IF @time = 1
BEGIN
    SET @Begin = DATEADD(mm, -3, GETDATE())
    SET @End = GETDATE()
END
ELSE
BEGIN
    SET @Begin = CONVERT(datetime, CONVERT(nvarchar(10), GETDATE(), 120))
    SET @End = DATEADD(dd, 1, @Begin)
END
SELECT R.[Creater] AS CREATER, R.[RemindByEmail] AS REMINDBYEMAIL, R.[RemindBySms] AS REMINDBYSMS, R.[RemindContent] AS REMINDCONTENT,
    C.[Mobile] AS MOBILE, C.[PHS] AS PHS, ISNULL(C.[Email], U.[Email]) AS EMAIL
FROM [PE_RemindItem] R LEFT JOIN [PE_Admin] A ON A.[AdminName] = R.[Creater] LEFT JOIN [PE_Users] U ON U.[UserName] = A.[UserName]
    LEFT JOIN [PE_Contacter] C ON C.[UserName] = A.[UserName]
WHERE R.[Status] = 0 AND R.[RemindTime] >= @Begin AND R.[RemindTime] < @End
SELECT DISTINCT [Creater] AS creater FROM [PE_RemindItem] WHERE [Status] = 0 AND [RemindTime] >= @Begin AND [RemindTime] < @End
GO

CREATE PROCEDURE [PR_Crm_ClientHistory_Add]
    @ClientHistoryID int, @ClientID int, @Actionname nvarchar(100), @ActionTime datetime, @UserIp nvarchar(50), @Username nvarchar(50), @Remark ntext
AS
INSERT INTO [PE_ClientHistory] ([ClientHistoryID], [ClientID], [ActionName], [ActionTime], [UserIP], [UserName], [Remark])
VALUES (@ClientHistoryID, @ClientID, @Actionname, @ActionTime, @UserIp, @Username, @Remark)
GO

CREATE PROCEDURE [PR_Crm_ClientHistoryItem_Add]
    @ItemID int, @ClientHistoryID int, @FieldName nvarchar(100), @OldValue ntext, @NewValue ntext
AS
INSERT INTO [PE_ClientHistoryItem] ([ItemID], [ClientHistoryID], [FieldName], [OldValue], [NewValue])
VALUES (@ItemID, @ClientHistoryID, @FieldName, @OldValue, @NewValue)
GO

-- 问卷调查：问题（选项以换行分隔）、答卷和各问题的答案（选择类问题为选项的序号，多个以逗号分隔）。
CREATE TABLE [dbo].[PE_SurveyField] (
    [QuestionID] [int] NOT NULL,
    [SurveyID] [int] NOT NULL,
    [QuestionContent] [nvarchar](255) NOT NULL,
    [QuestionType] [int] NOT NULL DEFAULT (0),
    [Settings] [ntext] NULL,
    [OrderID] [int] NOT NULL DEFAULT (0),
    CONSTRAINT [PK_PE_SurveyField] PRIMARY KEY ([QuestionID])
)
GO

CREATE TABLE [dbo].[PE_SurveyRecord] (
    [RecordID] [int] NOT NULL,
    [SurveyID] [int] NOT NULL,
    [UserName] [nvarchar](50) NULL,
    [IP] [nvarchar](50) NULL,
    [SubmitTime] [datetime] NULL,
    CONSTRAINT [PK_PE_SurveyRecord] PRIMARY KEY ([RecordID])
)
GO

CREATE TABLE [dbo].[PE_SurveyAnswer] (
    [RecordID] [int] NOT NULL,
    [QuestionID] [int] NOT NULL,
    [Content] [ntext] NULL,
    CONSTRAINT [PK_PE_SurveyAnswer] PRIMARY KEY ([RecordID], [QuestionID])
)
GO

-- 采集项目：采集网址、内容存入的栏目（PE_Nodes）和模型（PE_Model），Detection 为是否可采集。
CREATE TABLE [dbo].[PE_CollectionItem] (
    [ItemID] [int] NOT NULL,
    [ItemName] [nvarchar](255) NOT NULL,
    [NodeID] [int] NOT NULL DEFAULT (0),
    [ModelID] [int] NOT NULL DEFAULT (0),
    [Url] [nvarchar](255) NULL,
    [Detection] [bit] NOT NULL DEFAULT (0),
    CONSTRAINT [PK_PE_CollectionItem] PRIMARY KEY ([ItemID])
)
GO

-- 商城（Admin/Shop）：厂商、品牌、付款方式、送货方式及其地区运费、快递公司、包装、促销方案、出入库单、缺货登记、
-- 商品关联；列取自 010 SqlServerDal/Shop 与升级程序写入的列。编号列不是标识列的表，其编号由数据访问层取最大值加一后传入。
-- 厂商：ProducerType 为数据字典 PE_Producer.ProducerType 的选项值；Passed 已审核，OnTop 固顶，IsElite 推荐。
CREATE TABLE [dbo].[PE_Producer] (
    [ProducerID] [int] NOT NULL, [ProducerType] [int] NULL, [ProducerName] [nvarchar](50) NOT NULL, [ProducerShortName] [nvarchar](50) NULL,
    [ProducerPhoto] [nvarchar](255) NULL, [BirthDay] [datetime] NULL, [Address] [nvarchar](255) NULL, [Postcode] [nvarchar](50) NULL,
    [Phone] [nvarchar](50) NULL, [Fax] [nvarchar](50) NULL, [Email] [nvarchar](255) NULL, [Homepage] [nvarchar](255) NULL,
    [ProducerIntro] [ntext] NULL, [LastUseTime] [datetime] NULL, [Passed] [bit] NULL, [onTop] [bit] NULL, [IsElite] [bit] NULL, [Hits] [int] NULL,
    CONSTRAINT [PK_PE_Producer] PRIMARY KEY ([ProducerID])
)
GO
-- 品牌：ProducerID 为所属厂商。
CREATE TABLE [dbo].[PE_Trademark] (
    [TrademarkID] [int] IDENTITY (1, 1) NOT NULL, [TrademarkType] [int] NULL, [ProducerID] [int] NULL, [TrademarkName] [nvarchar](50) NOT NULL,
    [TrademarkPhoto] [nvarchar](255) NULL, [TrademarkIntro] [ntext] NULL, [Passed] [bit] NULL, [onTop] [bit] NULL, [IsElite] [bit] NULL,
    [Hits] [int] NULL,
    CONSTRAINT [PK_PE_Trademark] PRIMARY KEY ([TrademarkID])
)
GO
-- 付款方式：Category 0 普通付款方式，1 在线支付；Discount 为折扣率（%）。
CREATE TABLE [dbo].[PE_PaymentType] (
    [TypeID] [int] NOT NULL, [TypeName] [nvarchar](50) NOT NULL, [Intro] [ntext] NULL, [Discount] [float] NULL, [OrderID] [int] NULL,
    [IsDefault] [bit] NULL, [IsDisabled] [bit] NULL, [Category] [int] NULL,
    CONSTRAINT [PK_PE_PaymentType] PRIMARY KEY ([TypeID])
)
GO
-- 付款方式 1 为在线支付，2 为从资金余额中支付（预付款），订单页按这两个ID显示在线支付和预付款支付。
INSERT INTO [dbo].[PE_PaymentType] ([TypeID], [TypeName], [Discount], [OrderID], [IsDefault], [IsDisabled], [Category]) VALUES (1, N'在线支付', 100, 1, 1, 0, 1)
INSERT INTO [dbo].[PE_PaymentType] ([TypeID], [TypeName], [Discount], [OrderID], [IsDefault], [IsDisabled], [Category]) VALUES (2, N'预付款支付', 100, 2, 0, 0, 0)
GO
-- 送货方式：ChargeType 0 免费，1 按重量，2 按百分比，3 固定值；IncludeTax 为 TaxRateType 的值。
CREATE TABLE [dbo].[PE_DeliverType] (
    [TypeID] [int] NOT NULL, [TypeName] [nvarchar](50) NOT NULL, [Intro] [ntext] NULL, [ChargeType] [int] NULL, [IsDefault] [bit] NULL,
    [IsDisabled] [bit] NULL, [OrderID] [int] NULL, [ReleaseType] [int] NULL, [MinMoney1] [money] NULL, [ReleaseCharge] [money] NULL,
    [MinMoney2] [money] NULL, [MaxCharge] [money] NULL, [MinMoney3] [money] NULL, [Charge_Min] [money] NULL, [Charge_Max] [money] NULL,
    [Charge_Percent] [int] NULL, [IncludeTax] [int] NULL, [TaxRate] [float] NULL,
    CONSTRAINT [PK_PE_DeliverType] PRIMARY KEY ([TypeID])
)
GO
-- 送货方式的地区运费：AreaType 1 本地，2 指定地区（arrArea），3 其他地区，4 按省份（arrArea 为以逗号分隔的省份），5 国外。
CREATE TABLE [dbo].[PE_DeliverCharge] (
    [ID] [int] IDENTITY (1, 1) NOT NULL, [DeliverTypeID] [int] NULL, [AreaType] [int] NULL, [arrArea] [ntext] NULL, [Charge_Min] [money] NULL,
    [Weight_Min] [float] NULL, [ChargePerUnit] [money] NULL, [WeightPerUnit] [float] NULL, [Charge_Max] [money] NULL,
    CONSTRAINT [PK_PE_DeliverCharge] PRIMARY KEY ([ID])
)
GO
-- 快递公司：Status 1 为启用。
CREATE TABLE [dbo].[PE_Courier] (
    [CourierID] [int] IDENTITY (1, 1) NOT NULL, [ShortName] [nvarchar](50) NOT NULL, [FullName] [nvarchar](255) NULL, [Address] [nvarchar](255) NULL,
    [Telephone] [nvarchar](50) NULL, [Contacter] [nvarchar](50) NULL, [SearchUrl] [nvarchar](255) NULL, [Status] [int] NULL, [OrderID] [int] NULL,
    CONSTRAINT [PK_PE_Courier] PRIMARY KEY ([CourierID])
)
GO
-- 包装：内含物重量区间 [GoodsWeightMin, GoodsWeightMax] 互不重叠。
CREATE TABLE [dbo].[PE_Package] (
    [PackageID] [int] NOT NULL, [PackageName] [nvarchar](50) NOT NULL, [PackageWeight] [float] NULL, [GoodsWeightMin] [float] NULL,
    [GoodsWeightMax] [float] NULL,
    CONSTRAINT [PK_PE_Package] PRIMARY KEY ([PackageID])
)
GO
-- 促销商品与积分商品：PresentType 为 PresentType 的值。
CREATE TABLE [dbo].[PE_Present] (
    [PresentID] [int] NOT NULL, [PresentName] [nvarchar](255) NOT NULL, [PresentNum] [nvarchar](50) NULL, [PresentType] [int] NULL,
    [Unit] [nvarchar](50) NULL, [Weight] [float] NULL, [Price] [money] NULL, [Price_Market] [money] NULL, [NeedCredits] [int] NULL, [Stocks] [int] NULL,
    [AlarmNum] [int] NULL, [OrderNum] [int] NULL, [BuyTimes] [int] NULL, [StocksProject] [int] NULL, [ProductCharacter] [int] NULL,
    [CreditProductProperty] [int] NULL, [ServiceTerm] [int] NULL, [ServiceTermUnit] [int] NULL, [DownloadUrl] [nvarchar](255) NULL,
    [Remark] [ntext] NULL, [PresentPic] [nvarchar](255) NULL, [PresentThumb] [nvarchar](255) NULL, [PresentIntro] [ntext] NULL,
    [PresentExplain] [ntext] NULL, [InputTime] [datetime] NULL,
    CONSTRAINT [PK_PE_Present] PRIMARY KEY ([PresentID])
)
GO
-- 促销方案：PresentContent 1 换购，2 返现金券，3 赠积分，4 赠点券，以逗号分隔；PresentID 为换购的促销商品，以逗号分隔。
CREATE TABLE [dbo].[PE_PresentProject] (
    [ProjectID] [int] IDENTITY (1, 1) NOT NULL, [ProjectName] [nvarchar](50) NOT NULL, [BeginDate] [datetime] NULL, [EndDate] [datetime] NULL,
    [MinMoney] [money] NULL, [MaxMoney] [money] NULL, [PresentContent] [nvarchar](255) NULL, [Price] [money] NULL, [PresentID] [nvarchar](255) NULL,
    [Cash] [money] NULL, [PresentExp] [int] NULL, [PresentPoint] [int] NULL, [Disabled] [bit] NULL,
    CONSTRAINT [PK_PE_PresentProject] PRIMARY KEY ([ProjectID])
)
GO
-- 出入库单（StockType 为 StockType 的值）及其商品；促销商品的 TableName 为空。
CREATE TABLE [dbo].[PE_Stock] (
    [StockID] [int] NOT NULL, [StockNum] [nvarchar](50) NOT NULL, [InputTime] [datetime] NULL, [Inputer] [nvarchar](50) NULL,
    [StockType] [int] NULL, [Remark] [ntext] NULL,
    CONSTRAINT [PK_PE_Stock] PRIMARY KEY ([StockID])
)
GO
CREATE TABLE [dbo].[PE_StockItem] (
    [ItemID] [int] NOT NULL, [StockID] [int] NOT NULL, [ProductID] [int] NOT NULL, [TableName] [nvarchar](50) NULL, [ProductName] [nvarchar](255) NULL,
    [ProductNum] [nvarchar](50) NULL, [Unit] [nvarchar](50) NULL, [Property] [nvarchar](255) NULL, [Amount] [int] NULL, [Price] [money] NULL,
    CONSTRAINT [PK_PE_StockItem] PRIMARY KEY ([ItemID])
)
GO
-- 缺货登记：EmailStatus、MobileStatus 1 为到货通知已发送。
CREATE TABLE [dbo].[PE_OutOfStockLog] (
    [ID] [int] IDENTITY (1, 1) NOT NULL, [Email] [nvarchar](255) NULL, [UserId] [int] NULL, [Mobile] [nvarchar](50) NULL, [ProductId] [int] NULL,
    [OrderNum] [int] NULL, [InputTime] [datetime] NULL, [IP] [nvarchar](50) NULL, [EmailStatus] [int] NULL, [MobileStatus] [int] NULL,
    [Property] [nvarchar](255) NULL,
    CONSTRAINT [PK_PE_OutOfStockLog] PRIMARY KEY ([ID])
)
GO
-- 商品关联
CREATE TABLE [dbo].[PE_CorrelativeItems] (
    [ID] [int] IDENTITY (1, 1) NOT NULL, [GeneralId] [int] NOT NULL, [CorrelativeGeneralId] [int] NOT NULL, [ModelId] [int] NULL, [OrderId] [int] NULL,
    CONSTRAINT [PK_PE_CorrelativeItems] PRIMARY KEY ([ID])
)
GO
-- 商品：商品模型的内容（PE_CommonModel 与模型表，ItemID = ProductID）的商品部分。Stocks 为各子商品库存之和，
-- OrderNum 为已订购而未发货的数量；Properties 每行为 "属性名$$$值1|值2"，样式行以 * 开头。
CREATE TABLE [dbo].[PE_CommonProduct] (
    [ProductID] [int] NOT NULL, [TableName] [nvarchar](50) NOT NULL, [ProductName] [nvarchar](255) NOT NULL, [ProductType] [int] NULL,
    [Unit] [nvarchar](50) NULL, [ProductPic] [nvarchar](255) NULL, [ServiceTermUnit] [int] NULL, [ServiceTerm] [int] NULL, [Price] [money] NULL,
    [Price_Market] [money] NULL, [Price_Member] [money] NULL, [Price_Agent] [money] NULL, [EnableWholesale] [bit] NULL,
    [Price_Wholesale1] [money] NULL, [Price_Wholesale2] [money] NULL, [Price_Wholesale3] [money] NULL, [Number_Wholesale1] [int] NULL,
    [Number_Wholesale2] [int] NULL, [Number_Wholesale3] [int] NULL, [PresentId] [int] NULL, [PresentNumber] [int] NULL,
    [PresentPoint] [int] NULL, [PresentExp] [int] NULL, [PresentMoney] [money] NULL, [StocksProject] [int] NULL, [SalePromotionType] [int] NULL,
    [MinNumber] [int] NULL, [Discount] [float] NULL, [IncludeTax] [int] NULL, [TaxRate] [float] NULL, [Properties] [ntext] NULL,
    [Weight] [float] NULL, [LimitNum] [int] NULL, [EnableSale] [bit] NULL, [EnableSingleSell] [bit] NULL, [ProductKind] [int] NULL,
    [DependentProducts] [nvarchar](255) NULL, [DownloadUrl] [nvarchar](255) NULL, [Remark] [ntext] NULL, [ProductCharacter] [int] NULL,
    [Stocks] [int] NULL, [OrderNum] [int] NULL, [AlarmNum] [int] NULL, [BuyTimes] [int] NULL, [ProductNum] [nvarchar](50) NULL,
    [BarCode] [nvarchar](50) NULL, [ProducerName] [nvarchar](50) NULL, [TrademarkName] [nvarchar](50) NULL, [ProductIntro] [ntext] NULL,
    [ProductExplain] [ntext] NULL, [ProductThumb] [nvarchar](255) NULL, [IsHot] [bit] NULL, [IsBest] [bit] NULL, [Stars] [int] NULL,
    [Keyword] [nvarchar](255) NULL, [IsNew] [bit] NULL, [EnableBuyWhenOutofstock] [bit] NULL, [Minimum] [int] NULL, [MultiplePhoto] [ntext] NULL,
    CONSTRAINT [PK_PE_CommonProduct] PRIMARY KEY ([ProductID], [TableName])
)
GO
-- 子商品：商品的一种属性组合（PropertyValue，没有属性的商品为一条空组合）的库存与价格。
CREATE TABLE [dbo].[PE_ProductData] (
    [ID] [int] NOT NULL, [ProductID] [int] NOT NULL, [TableName] [nvarchar](50) NOT NULL, [PropertyValue] [nvarchar](255) NULL, [Stocks] [int] NULL,
    [AlarmNum] [int] NULL, [OrderNum] [int] NULL, [IsValid] [bit] NULL, [Price] [money] NULL, [Price_Member] [money] NULL, [Price_Agent] [money] NULL,
    [Number_Wholesale1] [int] NULL, [Number_Wholesale2] [int] NULL, [Number_Wholesale3] [int] NULL, [Price_Wholesale1] [money] NULL,
    [Price_Wholesale2] [money] NULL, [Price_Wholesale3] [money] NULL,
    CONSTRAINT [PK_PE_ProductData] PRIMARY KEY ([ID])
)
GO
-- 商品（或其一种属性组合）对会员组、代理商组的价格；商品的会员价或代理价为 -1 时使用。
CREATE TABLE [dbo].[PE_ProductPrice] (
    [ID] [int] NOT NULL, [ProductID] [int] NOT NULL, [TableName] [nvarchar](50) NOT NULL, [GroupID] [int] NOT NULL, [PropertyValue] [nvarchar](255) NULL,
    [Price] [money] NULL,
    CONSTRAINT [PK_PE_ProductPrice] PRIMARY KEY ([ID])
)
GO
-- 商品模型的表（自定义字段：型号、规格）
CREATE TABLE [dbo].[PE_U_Product] (
    [ID] [int] NOT NULL, [ProductModel] [nvarchar](255) NULL, [ProductStandard] [nvarchar](255) NULL, [UploadFiles] [ntext] NULL,
    CONSTRAINT [PK_PE_U_Product] PRIMARY KEY ([ID])
)
GO
-- 商品的种子：商品模型（实物商品），绑定了它的栏目"商城"。
INSERT INTO [PE_Model] ([ModelID], [ModelName], [ModelType], [Description], [TableName], [ItemName], [ItemUnit], [ItemIcon], [Character], [Field],
    [AddInfoFilePath], [ManageInfoFilePath], [PreviewInfoFilePath])
VALUES (2, N'商品模型', 2, N'系统提供的商品模型', N'PE_U_Product', N'商品', N'件', N'Product.gif', 1, N'<?xml version="1.0" encoding="utf-16"?><ArrayOfFieldInfo><FieldInfo><Id>ProductModel</Id><FieldName>ProductModel</FieldName><FieldAlias>型号</FieldAlias><FieldType>SingleLine</FieldType><FieldLevel>1</FieldLevel><Settings><string>255</string><string>30</string><string>0</string></Settings><Description /><Tips></Tips><DefaultValue></DefaultValue><EnableNull>false</EnableNull><OrderId>1</OrderId><Disabled>false</Disabled><EnableShowOnSearchForm>true</EnableShowOnSearchForm><EnableFilter>true</EnableFilter></FieldInfo><FieldInfo><Id>ProductStandard</Id><FieldName>ProductStandard</FieldName><FieldAlias>规格</FieldAlias><FieldType>SingleLine</FieldType><FieldLevel>1</FieldLevel><Settings><string>255</string><string>30</string><string>0</string></Settings><Description /><Tips></Tips><DefaultValue></DefaultValue><EnableNull>false</EnableNull><OrderId>2</OrderId><Disabled>false</Disabled><EnableShowOnSearchForm>true</EnableShowOnSearchForm><EnableFilter>true</EnableFilter></FieldInfo></ArrayOfFieldInfo>',
    N'Product.aspx', N'ProductManage.aspx', N'ProductView.aspx')
GO
INSERT INTO [PE_Nodes] ([NodeID], [NodeName], [NodeType], [NodeDir], [NodeIdentifier], [ParentID], [ParentPath], [ParentDir], [Depth], [RootID],
    [ArrChildID], [OrderID], [WorkFlowID], [ListPageHtmlRule], [ContentPageHtmlRule], [ListPagePostFix])
VALUES (2, N'商城', 0, N'Shop', N'Shop', 0, N'0', N'/', 0, 2, N'2', 2, -1, N'index{$pageid}.html', N'{$infoid}.html', N'.html')
GO
INSERT INTO [PE_Nodes_Model_Template] ([NodeID], [ModelID], [DefaultTemplateFile]) VALUES (2, 2, N'')
GO
-- 商城的优惠券：规则（CouponCreateType、ProductLimitType 为同名枚举的值，State 1 启用）与各张优惠券（号码唯一；
-- UserID 0 为未指定会员，OrderID 为生成它的订单）。
CREATE TABLE [dbo].[PE_Coupon] (
    [CouponID] [int] IDENTITY (1, 1) NOT NULL, [CouponName] [nvarchar](50) NOT NULL, [CouponNumPattern] [nvarchar](50) NULL, [Money] [money] NULL,
    [State] [int] NULL, [BeginDate] [datetime] NULL, [EndDate] [datetime] NULL, [UseBeginDate] [datetime] NULL, [UseEndDate] [datetime] NULL,
    [LimitNum] [int] NULL, [UserGroup] [nvarchar](255) NULL, [OrderTotalMoney] [money] NULL, [CouponCreateType] [int] NULL,
    [CouponCreateContent] [ntext] NULL, [ProductLimitType] [int] NULL, [ProductLimitContent] [ntext] NULL, [CouponItemNum] [int] NULL,
    CONSTRAINT [PK_PE_Coupon] PRIMARY KEY ([CouponID])
)
GO
CREATE TABLE [dbo].[PE_CouponItem] (
    [ItemID] [int] IDENTITY (1, 1) NOT NULL, [CouponID] [int] NOT NULL, [CouponNum] [nvarchar](50) NOT NULL, [UserID] [int] NULL, [OrderID] [int] NULL,
    [UseTimes] [int] NULL, [CreateTime] [datetime] NULL,
    CONSTRAINT [PK_PE_CouponItem] PRIMARY KEY ([ItemID])
)
GO
-- 数据库升级程序（UpgradeDatabase）写入的表：列取自各升级步骤的插入语句。内容模型表（PE_U_Article、
-- PE_U_Photo、PE_U_Soft、PE_U_Product 及频道自己的 PE_U_<目录>）由升级程序按字段列表建立。
CREATE TABLE [dbo].[PE_U_RedirectLink] ([ID] [int] NOT NULL, [RedirectLink] [nvarchar](255) NULL, CONSTRAINT [PK_PE_U_RedirectLink] PRIMARY KEY ([ID]))
GO
CREATE TABLE [dbo].[PE_U_GuestBook] (
    [ID] [int] NOT NULL, [GuestName] [nvarchar](50) NULL, [GuestOicq] [nvarchar](50) NULL, [GuestMsn] [nvarchar](50) NULL,
    [GuestEmail] [nvarchar](255) NULL, [GuestHomepage] [nvarchar](255) NULL, [GuestImages] [nvarchar](50) NULL, [GuestContent] [ntext] NULL,
    [GuestIsPrivate] [bit] NULL, [GuestFace] [nvarchar](50) NULL, [AdminReply] [ntext] NULL, [AdminReplyTime] [datetime] NULL,
    CONSTRAINT [PK_PE_U_GuestBook] PRIMARY KEY ([ID])
)
GO
CREATE TABLE [dbo].[PE_U_Announce] (
    [ID] [int] NOT NULL, [Content] [ntext] NULL, [Author] [nvarchar](50) NULL, [IsSelected] [bit] NULL, [ShowType] [int] NULL, [OutTime] [int] NULL,
    [DateAndTime] [datetime] NULL,
    CONSTRAINT [PK_PE_U_Announce] PRIMARY KEY ([ID])
)
GO
CREATE TABLE [dbo].[PE_ContentCharge] (
    [GeneralID] [int] NOT NULL, [ChargeType] [int] NULL, [InfoPoint] [int] NULL, [PitchTime] [int] NULL, [ReadTimes] [int] NULL,
    [DividePercent] [int] NULL,
    CONSTRAINT [PK_PE_ContentCharge] PRIMARY KEY ([GeneralID])
)
GO
CREATE TABLE [dbo].[PE_WordReplaceItem] (
    [ItemID] [int] NOT NULL, [Title] [nvarchar](255) NULL, [SourceWord] [nvarchar](255) NOT NULL, [TargetWord] [nvarchar](255) NULL,
    [ReplaceType] [int] NULL, [ScopesType] [int] NULL, [ReplaceTimes] [int] NULL, [Priority] [int] NULL, [OpenType] [int] NULL,
    [IsEnabled] [bit] NULL,
    CONSTRAINT [PK_PE_WordReplaceItem] PRIMARY KEY ([ItemID])
)
GO
CREATE TABLE [dbo].[PE_DownServer] (
    [ServerID] [int] NOT NULL, [ServerName] [nvarchar](50) NOT NULL, [ServerUrl] [nvarchar](255) NULL, [ServerLogo] [nvarchar](255) NULL,
    [OrderID] [int] NULL, [ShowType] [int] NULL,
    CONSTRAINT [PK_PE_DownServer] PRIMARY KEY ([ServerID])
)
GO
CREATE TABLE [dbo].[PE_AdZone] (
    [ZoneID] [int] NOT NULL, [ZoneName] [nvarchar](50) NOT NULL, [ZoneJSName] [nvarchar](50) NULL, [ZoneIntro] [ntext] NULL, [ZoneType] [int] NULL,
    [DefaultSetting] [bit] NULL, [ZoneSetting] [ntext] NULL, [ZoneWidth] [int] NULL, [ZoneHeight] [int] NULL, [Active] [bit] NULL,
    [ShowType] [int] NULL, [UpdateTime] [datetime] NULL,
    CONSTRAINT [PK_PE_AdZone] PRIMARY KEY ([ZoneID])
)
GO
CREATE TABLE [dbo].[PE_Advertisement] (
    [ADID] [int] NOT NULL, [UserID] [int] NULL, [ADType] [int] NULL, [ADName] [nvarchar](50) NOT NULL, [ImgUrl] [nvarchar](255) NULL,
    [ImgWidth] [int] NULL, [ImgHeight] [int] NULL, [FlashWmode] [int] NULL, [ADIntro] [ntext] NULL, [LinkUrl] [nvarchar](255) NULL,
    [LinkTarget] [int] NULL, [LinkAlt] [nvarchar](255) NULL, [Priority] [int] NULL, [Setting] [ntext] NULL, [CountView] [bit] NULL,
    [Views] [int] NULL, [CountClick] [bit] NULL, [Clicks] [int] NULL, [Passed] [bit] NULL,
    CONSTRAINT [PK_PE_Advertisement] PRIMARY KEY ([ADID])
)
GO
CREATE TABLE [dbo].[PE_Zone_Advertisement] ([ZoneID] [int] NOT NULL, [ADID] [int] NOT NULL, CONSTRAINT [PK_PE_Zone_Advertisement] PRIMARY KEY ([ZoneID], [ADID]))
GO
CREATE TABLE [dbo].[PE_Friend] (
    [ID] [int] IDENTITY (1, 1) NOT NULL, [UserName] [nvarchar](50) NOT NULL, [FriendName] [nvarchar](50) NOT NULL, [AddTime] [datetime] NULL,
    [GroupID] [int] NULL,
    CONSTRAINT [PK_PE_Friend] PRIMARY KEY ([ID])
)
GO
CREATE TABLE [dbo].[PE_Address] (
    [AddressID] [int] NOT NULL, [UserName] [nvarchar](50) NOT NULL, [ConsigneeName] [nvarchar](50) NULL, [HomePhone] [nvarchar](50) NULL,
    [Mobile] [nvarchar](50) NULL, [Country] [nvarchar](50) NULL, [Province] [nvarchar](50) NULL, [City] [nvarchar](50) NULL,
    [Address] [nvarchar](255) NULL, [ZipCode] [nvarchar](50) NULL, [IsDefault] [bit] NULL,
    CONSTRAINT [PK_PE_Address] PRIMARY KEY ([AddressID])
)
GO
CREATE TABLE [dbo].[PE_Bank] (
    [BankID] [int] NOT NULL, [BankShortName] [nvarchar](50) NOT NULL, [BankName] [nvarchar](50) NULL, [Accounts] [nvarchar](50) NULL,
    [CardNum] [nvarchar](50) NULL, [HolderName] [nvarchar](50) NULL, [BankIntro] [ntext] NULL, [BankPic] [nvarchar](255) NULL, [OrderID] [int] NULL,
    [IsDefault] [bit] NULL, [IsDisabled] [bit] NULL,
    CONSTRAINT [PK_PE_Bank] PRIMARY KEY ([BankID])
)
GO
-- 收汇款的银行账户（汇款时选择）。
INSERT INTO [dbo].[PE_Bank] ([BankID], [BankShortName], [BankName], [Accounts], [HolderName], [OrderID], [IsDefault], [IsDisabled]) VALUES (1, N'工行', N'工商银行', N'6222000000000000000', N'本站', 1, 1, 0)
GO
CREATE TABLE [dbo].[PE_Orders] (
    [OrderID] [int] NOT NULL, [OrderNum] [nvarchar](50) NOT NULL, [UserName] [nvarchar](50) NULL, [AgentName] [nvarchar](50) NULL,
    [ClientID] [int] NULL, [MoneyTotal] [money] NULL, [MoneyGoods] [money] NULL, [NeedInvoice] [bit] NULL, [InvoiceContent] [ntext] NULL,
    [Invoiced] [bit] NULL, [MoneyReceipt] [money] NULL, [BeginDate] [datetime] NULL, [InputTime] [datetime] NULL,
    [ContacterName] [nvarchar](50) NULL, [Address] [nvarchar](255) NULL, [ZipCode] [nvarchar](50) NULL, [Mobile] [nvarchar](50) NULL,
    [Phone] [nvarchar](50) NULL, [Email] [nvarchar](255) NULL, [PaymentType] [int] NULL, [DeliverType] [int] NULL, [Status] [int] NULL,
    [DeliverStatus] [int] NULL, [EnableDownload] [bit] NULL, [PresentMoney] [money] NULL, [PresentPoint] [int] NULL, [PresentExp] [int] NULL,
    [Discount_Payment] [float] NULL, [Charge_Deliver] [money] NULL, [Memo] [ntext] NULL, [OrderKind] [int] NULL,
    CONSTRAINT [PK_PE_Orders] PRIMARY KEY ([OrderID])
)
GO
CREATE TABLE [dbo].[PE_OrderItem] (
    [ItemID] [int] NOT NULL, [OrderID] [int] NOT NULL, [ProductID] [int] NULL, [TableName] [nvarchar](50) NULL, [ProductName] [nvarchar](255) NULL,
    [Unit] [nvarchar](50) NULL, [Weight] [float] NULL, [Property] [nvarchar](255) NULL, [SaleType] [int] NULL, [ProductCharacter] [int] NULL,
    [Price_Market] [money] NULL, [Price] [money] NULL, [TruePrice] [money] NULL, [Amount] [int] NULL, [TrueAmount] [int] NULL,
    [SubTotal] [money] NULL, [TrueSubTotal] [money] NULL, [BeginDate] [datetime] NULL, [ServiceTerm] [int] NULL, [ServiceTermUnit] [int] NULL,
    [Remark] [ntext] NULL, [PresentMoney] [money] NULL, [PresentPoint] [int] NULL, [PresentExp] [int] NULL,
    CONSTRAINT [PK_PE_OrderItem] PRIMARY KEY ([ItemID])
)
GO
CREATE TABLE [dbo].[PE_InvoiceItem] (
    [InvoiceID] [int] IDENTITY (1, 1) NOT NULL, [ClientID] [int] NULL, [UserName] [nvarchar](50) NULL, [OrderID] [int] NULL,
    [InvoiceType] [int] NULL, [InvoiceNum] [nvarchar](50) NULL, [InvoiceTitle] [nvarchar](255) NULL, [InvoiceContent] [ntext] NULL,
    [InvoiceDate] [datetime] NULL, [TotalMoney] [money] NULL, [Drawer] [nvarchar](50) NULL, [Inputer] [nvarchar](50) NULL,
    [InputTime] [datetime] NULL, [Memo] [ntext] NULL,
    CONSTRAINT [PK_PE_InvoiceItem] PRIMARY KEY ([InvoiceID])
)
GO
CREATE TABLE [dbo].[PE_TransferLog] (
    [ID] [int] IDENTITY (1, 1) NOT NULL, [OrderID] [int] NULL, [TransferTime] [datetime] NULL, [OwnerUserName] [nvarchar](50) NULL,
    [PayerUserName] [nvarchar](50) NULL, [TargetUserName] [nvarchar](50) NULL, [Poundage] [money] NULL, [Inputer] [nvarchar](50) NULL,
    [Remark] [ntext] NULL,
    CONSTRAINT [PK_PE_TransferLog] PRIMARY KEY ([ID])
)
GO
CREATE TABLE [dbo].[PE_ShoppingCarts] (
    [CartItemID] [int] IDENTITY (1, 1) NOT NULL, [UserName] [nvarchar](50) NULL, [CartID] [nvarchar](50) NULL, [UpdateTime] [datetime] NULL,
    [Quantity] [int] NULL, [IsPresent] [bit] NULL, [TableName] [nvarchar](50) NULL, [ProductID] [int] NULL, [Property] [nvarchar](255) NULL,
    CONSTRAINT [PK_PE_ShoppingCarts] PRIMARY KEY ([CartItemID])
)
GO
CREATE TABLE [dbo].[PE_DeliverItem] (
    [DeliverID] [int] IDENTITY (1, 1) NOT NULL, [OrderID] [int] NULL, [DeliverDate] [datetime] NULL, [DeliverDirection] [int] NULL,
    [HandlerName] [nvarchar](50) NULL, [ExpressCompany] [nvarchar](50) NULL, [ExpressNumber] [nvarchar](50) NULL, [CourierID] [int] NULL,
    [Inputer] [nvarchar](50) NULL, [Remark] [ntext] NULL, [Memo] [ntext] NULL,
    CONSTRAINT [PK_PE_DeliverItem] PRIMARY KEY ([DeliverID])
)
GO
CREATE TABLE [dbo].[PE_DeliverItemDetails] (
    [DeliverItemDetailsID] [int] NOT NULL, [DeliverID] [int] NOT NULL, [ProductID] [int] NULL, [OrderID] [int] NULL, [ProductNum] [int] NULL,
    [Property] [nvarchar](255) NULL,
    CONSTRAINT [PK_PE_DeliverItemDetails] PRIMARY KEY ([DeliverItemDetailsID])
)
GO
-- 安装与升级（Install/Default.aspx、Install/Upgrade.aspx）：数据库的版本。安装的数据库为 2.9.0.0，
-- 升级程序每升一步写入一行，VersionID 最大的一行是当前版本。
CREATE TABLE [dbo].[PE_Version] (
    [VersionID] [int] IDENTITY (1, 1) NOT NULL,
    [Major] [int] NOT NULL,
    [Minor] [int] NOT NULL,
    [Build] [int] NOT NULL,
    [Revision] [int] NOT NULL,
    [CreatedDate] [datetime] NULL,
    CONSTRAINT [PK_PE_Version] PRIMARY KEY ([VersionID])
)
GO

INSERT INTO [dbo].[PE_Version] ([Major], [Minor], [Build], [Revision], [CreatedDate]) VALUES (2, 9, 0, 0, GETDATE())
GO

-- 会员的支付密码（MD5），找回密码时可重设
ALTER TABLE [dbo].[PE_Users] ADD [PayPassword] [nvarchar](50) NULL
GO

-- 访问统计（Analytics）：在线访问者，以 IP 区分，OnTime 为上线时间，LastTime 为最后一次访问的时间；
-- 访问量只有一行：TotalView 为总访问量，DayNum 为 LastTime 那一天的访问量。
CREATE TABLE [dbo].[PE_StatOnline] (
    [UserIP] [nvarchar](50) NOT NULL,
    [UserAgent] [nvarchar](1000) NULL,
    [UserPage] [nvarchar](1000) NULL,
    [OnTime] [datetime] NOT NULL,
    [LastTime] [datetime] NOT NULL,
    CONSTRAINT [PK_PE_StatOnline] PRIMARY KEY ([UserIP])
)
GO
CREATE TABLE [dbo].[PE_StatInfoList] (
    [TotalView] [int] NOT NULL DEFAULT (0),
    [DayNum] [int] NOT NULL DEFAULT (0),
    [LastTime] [datetime] NOT NULL
)
GO
INSERT INTO [dbo].[PE_StatInfoList] ([TotalView], [DayNum], [LastTime]) VALUES (0, 0, GETDATE())
GO

-- 推广（Admin/Promotion、User/Promotion）：列取自 010 SqlServerDal/Promotion，各表的编号由数据访问层取最大值加一后传入。
-- 推广商品：CommissionType 0 为按百分比（Rate 为 %），1 为固定佣金（Rate 为元）。
CREATE TABLE [dbo].[PE_PM_Promotion] (
    [ID] [int] NOT NULL,
    [ProductId] [int] NOT NULL,
    [CommissionType] [int] NOT NULL DEFAULT (0),
    [Rate] [money] NOT NULL DEFAULT (0),
    CONSTRAINT [PK_PE_PM_Promotion] PRIMARY KEY ([ID])
)
GO
-- 推广订单：由推广会员 UserName 带来的订单（PE_Orders）。
CREATE TABLE [dbo].[PE_PM_PromotionOrder] (
    [ID] [int] NOT NULL,
    [OrderId] [int] NOT NULL,
    [UserName] [nvarchar](50) NOT NULL,
    CONSTRAINT [PK_PE_PM_PromotionOrder] PRIMARY KEY ([ID])
)
GO
-- 订单佣金：推广会员从订单的一种商品（PE_OrderItem 的 OrderID、ProductID、Property）得到的每件佣金 Commission；
-- GatheringID 为结算它的提款申请，0 为未结算。
CREATE TABLE [dbo].[PE_PM_CommissionDetail] (
    [ID] [int] NOT NULL,
    [OrderID] [int] NOT NULL,
    [ProductID] [int] NOT NULL,
    [Property] [nvarchar](255) NOT NULL DEFAULT (''),
    [UserName] [nvarchar](50) NOT NULL,
    [Commission] [money] NOT NULL DEFAULT (0),
    [Amount] [int] NOT NULL DEFAULT (0),
    [CommissionType] [int] NOT NULL DEFAULT (0),
    [Rate] [money] NOT NULL DEFAULT (0),
    [CreateTime] [datetime] NOT NULL,
    [GatheringID] [int] NOT NULL DEFAULT (0),
    CONSTRAINT [PK_PE_PM_CommissionDetail] PRIMARY KEY ([ID])
)
GO
-- 推广注册：UserName 推荐注册的会员 RegisterUserName；State 0 为未审核，1 为已审核（Commission 为注册佣金）。
CREATE TABLE [dbo].[PE_PM_RegisterPromotion] (
    [ID] [int] NOT NULL,
    [UserName] [nvarchar](50) NOT NULL,
    [RegisterUserName] [nvarchar](50) NOT NULL,
    [RegisterIP] [nvarchar](50) NULL,
    [RegisterTime] [datetime] NOT NULL,
    [Commission] [money] NOT NULL DEFAULT (0),
    [State] [int] NOT NULL DEFAULT (0),
    [GatheringID] [int] NOT NULL DEFAULT (0),
    CONSTRAINT [PK_PE_PM_RegisterPromotion] PRIMARY KEY ([ID])
)
GO
-- 提取佣金的申请：State -1 已拒绝，0 待审批，1 已审批待支付（RealityAmount 为所结算的佣金），2 已汇款；
-- 会员的申请只写入申请的列，审批与汇款时间在此之前为 1900-01-01（数据访问层按有值读取）。
CREATE TABLE [dbo].[PE_PM_GatheringDetail] (
    [ID] [int] NOT NULL,
    [UserName] [nvarchar](50) NOT NULL,
    [State] [int] NOT NULL DEFAULT (0),
    [CreateTime] [datetime] NOT NULL,
    [Amount] [money] NOT NULL DEFAULT (0),
    [RealityAmount] [money] NULL,
    [ProcessingTime] [datetime] NOT NULL DEFAULT ('1900-01-01'),
    [ApprovalHuman] [nvarchar](50) NULL,
    [RemittancesTime] [datetime] NOT NULL DEFAULT ('1900-01-01'),
    [Sender] [nvarchar](50) NULL,
    [Remark] [nvarchar](1000) NULL,
    CONSTRAINT [PK_PE_PM_GatheringDetail] PRIMARY KEY ([ID])
)
GO
-- 推广会员的收款帐户
CREATE TABLE [dbo].[PE_PM_UserAccount] (
    [ID] [int] NOT NULL,
    [UserName] [nvarchar](50) NOT NULL,
    [Bank] [nvarchar](50) NULL,
    [OpeningBank] [nvarchar](100) NULL,
    [HolderName] [nvarchar](50) NULL,
    [Account] [nvarchar](50) NULL,
    [CardNum] [nvarchar](50) NULL,
    CONSTRAINT [PK_PE_PM_UserAccount] PRIMARY KEY ([ID])
)
GO

-- 工作（Admin/Work）：列取自 010 SqlServerDal/Work，各表的编号由数据访问层取最大值加一后传入。
-- 工作分类：ParentID 0 为顶级分类，FlowID 为所用审核流程（PE_WorkFlows）。
CREATE TABLE [dbo].[PE_WorkCategory] (
    [ID] [int] NOT NULL,
    [ParentID] [int] NOT NULL DEFAULT (0),
    [OrderID] [int] NOT NULL DEFAULT (0),
    [Name] [nvarchar](255) NOT NULL,
    [Description] [nvarchar](1000) NULL,
    [FlowID] [int] NOT NULL DEFAULT (0),
    CONSTRAINT [PK_PE_WorkCategory] PRIMARY KEY ([ID])
)
GO
-- 工作分类绑定的自定义表单（PE_Model 中 ModelType 为自定义表单的模型）及其录入、查看模板
CREATE TABLE [dbo].[PE_WorkCategoryCustomForm] (
    [ID] [int] NOT NULL,
    [WorkCategoryID] [int] NOT NULL,
    [CustomFormID] [int] NOT NULL,
    [TemplateOfAdmin] [nvarchar](255) NULL,
    [TemplateOfUser] [nvarchar](255) NULL,
    [TemplateOfAdminView] [nvarchar](255) NULL,
    CONSTRAINT [PK_PE_WorkCategoryCustomForm] PRIMARY KEY ([ID])
)
GO
-- 工作：表单数据在自定义表单的数据表 FormTable 中 ID 为 WorkID 的行；Status 为审核流程的状态码，所属分类删除后为 -3。
CREATE TABLE [dbo].[PE_Work] (
    [WorkID] [int] NOT NULL,
    [WorkName] [nvarchar](255) NOT NULL,
    [WorkCategoryID] [int] NOT NULL,
    [UserName] [nvarchar](50) NULL,
    [IP] [nvarchar](50) NULL,
    [InputTime] [datetime] NOT NULL,
    [FormID] [int] NOT NULL DEFAULT (0),
    [FormTable] [nvarchar](50) NULL,
    [FlowID] [nvarchar](50) NULL,
    [Status] [int] NOT NULL DEFAULT (0),
    CONSTRAINT [PK_PE_Work] PRIMARY KEY ([WorkID])
)
GO
-- 工作在当前状态下可处理它的管理员角色
CREATE TABLE [dbo].[PE_WorkNextProcessRoles] (
    [WorkID] [int] NOT NULL,
    [RoleID] [int] NOT NULL,
    CONSTRAINT [PK_PE_WorkNextProcessRoles] PRIMARY KEY ([WorkID], [RoleID])
)
GO

-- 订单（Admin/Shop 的订单、付款、发货、发票、退款与销售统计）：PE_Orders、PE_OrderItem、PE_Address、PE_DeliverItem 等表见上文
-- （数据库升级程序也写入它们），这里加上订单代码读写的列与表；列与参数取自 010 SqlServerDal/Shop 与 Crm/Address。
-- 订单：AdminName 录入订单的管理员，Functionary 跟单员，CouponID 使用的优惠券，PrintState 已打印，IsDeleted 已删除（可恢复）。
ALTER TABLE [dbo].[PE_Orders] ADD [AdminName] [nvarchar](50) NULL
GO
ALTER TABLE [dbo].[PE_Orders] ADD [Functionary] [nvarchar](50) NULL
GO
ALTER TABLE [dbo].[PE_Orders] ADD [CouponID] [int] NULL
GO
ALTER TABLE [dbo].[PE_Orders] ADD [PrintState] [bit] NULL
GO
ALTER TABLE [dbo].[PE_Orders] ADD [PrintTime] [datetime] NULL
GO
ALTER TABLE [dbo].[PE_Orders] ADD [IsDeleted] [bit] NULL
GO
-- 收货地址的区县
ALTER TABLE [dbo].[PE_Address] ADD [Area] [nvarchar](50) NULL
GO
-- 订单操作历史（以订单编号关联）与修改订单时各字段的新旧值
CREATE TABLE [dbo].[PE_OrderHistory] (
    [OrderHistoryID] [int] NOT NULL,
    [OrderNum] [nvarchar](50) NULL,
    [ActionName] [nvarchar](100) NULL,
    [ActionTime] [datetime] NULL,
    [UserIP] [nvarchar](50) NULL,
    [UserName] [nvarchar](50) NULL,
    [Remark] [ntext] NULL,
    CONSTRAINT [PK_PE_OrderHistory] PRIMARY KEY ([OrderHistoryID])
)
GO
CREATE TABLE [dbo].[PE_OrderHistoryItem] (
    [ItemID] [int] NOT NULL,
    [OrderHistoryID] [int] NOT NULL,
    [FieldName] [nvarchar](100) NULL,
    [OldValue] [ntext] NULL,
    [NewValue] [ntext] NULL,
    CONSTRAINT [PK_PE_OrderHistoryItem] PRIMARY KEY ([ItemID])
)
GO
CREATE PROCEDURE [PR_Shop_OrderHistory_Add]
    @OrderHistoryID int, @Ordernum nvarchar(50), @Actionname nvarchar(100), @ActionTime datetime, @UserIp nvarchar(50), @Username nvarchar(50), @Remark ntext
AS
INSERT INTO [PE_OrderHistory] ([OrderHistoryID], [OrderNum], [ActionName], [ActionTime], [UserIP], [UserName], [Remark])
VALUES (@OrderHistoryID, @Ordernum, @Actionname, @ActionTime, @UserIp, @Username, @Remark)
GO
CREATE PROCEDURE [PR_Shop_OrderHistoryItem_Add]
    @ItemID int, @OrderHistoryID int, @FieldName nvarchar(100), @OldValue ntext, @NewValue ntext
AS
INSERT INTO [PE_OrderHistoryItem] ([ItemID], [OrderHistoryID], [FieldName], [OldValue], [NewValue])
VALUES (@ItemID, @OrderHistoryID, @FieldName, @OldValue, @NewValue)
GO
-- 发货退货记录：DeliverDirection 1 发货，2 退货；Received 已签收
ALTER TABLE [dbo].[PE_DeliverItem] ADD [OrderNum] [nvarchar](50) NULL
GO
ALTER TABLE [dbo].[PE_DeliverItem] ADD [Received] [bit] NULL
GO
-- 订单留言：会员对订单的留言与管理员的回复
CREATE TABLE [dbo].[PE_OrderFeedback] (
    [ID] [int] NOT NULL,
    [OrderID] [int] NOT NULL,
    [UserName] [nvarchar](50) NULL,
    [Content] [ntext] NULL,
    [WriteTime] [datetime] NULL,
    [ReplyName] [nvarchar](50) NULL,
    [ReplyContent] [ntext] NULL,
    [ReplyTime] [datetime] NULL,
    CONSTRAINT [PK_PE_OrderFeedback] PRIMARY KEY ([ID])
)
GO
-- 订单类别：数据字典 PE_Orders.OrderType 的选项值
ALTER TABLE [dbo].[PE_Orders] ADD [OrderType] [int] NULL
GO

-- 模板（Default.aspx、Bll.Templates）：网站首页是栏目 -2，它的栏目页模板是首页的模板。
INSERT INTO [PE_Nodes] ([NodeID], [NodeName], [NodeType], [NodeDir], [ParentID], [ParentPath], [ParentDir], [Depth], [RootID], [ArrChildID], [OrderID], [DefaultTemplateFile])
VALUES (-2, N'网站首页', 0, N'', 0, N'0', N'/', 0, -2, N'-2', 0, N'/首页.html')
GO

-- 商城（商品的其余部分）：模型模板，添加商品模型时可选的底本（ModelType 为模型类型）。
CREATE TABLE [dbo].[PE_ModelTemplates] (
    [TemplateID] [int] NOT NULL,
    [TemplateName] [nvarchar](50) NULL,
    [ModelType] [int] NOT NULL,
    CONSTRAINT [PK_PE_ModelTemplates] PRIMARY KEY ([TemplateID])
)
GO

-- 会员中心与前台商城（User/Shop、Shop/）：会员绑定的支付宝用户ID（支付宝用户一站式登录）
ALTER TABLE [dbo].[PE_Users] ADD [AlipayUserID] [nvarchar](50) NULL
GO
