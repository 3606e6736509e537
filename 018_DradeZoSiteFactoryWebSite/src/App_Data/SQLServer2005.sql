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
    [CheckNum] [int] NULL,
    [EnableResetPassword] [bit] NULL,
    [UserFace] [nvarchar](255) NULL,
    [FaceWidth] [int] NULL,
    [FaceHeight] [int] NULL,
    [Sign] [ntext] NULL,
    [PrivacySetting] [int] NULL,
    [Balance] [money] NULL,
    [UserPoint] [int] NULL,
    [UserExp] [int] NULL,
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
    [TargetScore] = @TargetScore, [TargetScoreStatus] = @TargetScoreStatus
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
-- 内容管理：栏目、内容模型与字段、内容、专题、评论、心情指数、工作流、签收。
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
    [Settings] ntext NULL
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
    [EnableValidCode] bit NOT NULL DEFAULT (0),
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
    [UserAddContentTemplate] nvarchar(255) NULL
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
    [InfoID] nvarchar(max) NULL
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
    [ReplyIsPrivate] bit NOT NULL DEFAULT (0)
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
    [GeneralID] int NOT NULL,
    [UserName] nvarchar(50) NOT NULL,
    [IsSignin] bit NOT NULL DEFAULT (0),
    [SigninTime] datetime NULL,
    [IP] nvarchar(50) NULL,
    CONSTRAINT [PK_PE_SigninLog] PRIMARY KEY ([GeneralID], [UserName])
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
