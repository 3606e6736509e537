-- A small database of the old product, the source of the migration tool (UpgradeDatabase): the old tables with
-- the columns that the upgrade steps read, and a few rows: an article channel and a photo channel with classes, two
-- articles (one an external link), a photo, a guestbook with a topic and a reply, a comment, members, an
-- administrator, a shop channel with a product and a present, an order with its items and its delivery, and the
-- shop's settings.

CREATE TABLE [PE_Config] (
    [SiteName] [nvarchar](255) NULL, [SiteTitle] [nvarchar](255) NULL, [SiteUrl] [nvarchar](255) NULL, [InstallDir] [nvarchar](255) NULL,
    [LogoUrl] [nvarchar](255) NULL, [BannerUrl] [nvarchar](255) NULL, [WebmasterName] [nvarchar](50) NULL, [WebmasterEmail] [nvarchar](255) NULL,
    [Copyright] [ntext] NULL, [Meta_Keywords] [ntext] NULL, [Meta_Description] [ntext] NULL, [EnableSoftKey] [bit] NULL, [ADDir] [nvarchar](50) NULL,
    [HitsOfHot] [int] NULL, [AdminDir] [nvarchar](50) NULL, [SiteUrlType] [int] NULL, [LockIPType] [int] NULL, [LockIP] [ntext] NULL,
    [EnableUserReg] [bit] NULL, [EmailCheckReg] [bit] NULL, [AdminCheckReg] [bit] NULL, [EnableMultiRegPerEmail] [bit] NULL,
    [UserNameLimit] [int] NULL, [UserNameMax] [int] NULL, [UserName_RegDisabled] [ntext] NULL, [RegFields_MustFill] [ntext] NULL,
    [EnableCheckCodeOfLogin] [bit] NULL, [EnableCheckCodeOfReg] [bit] NULL, [EnableQAofReg] [bit] NULL, [QAofReg] [ntext] NULL,
    [PresentExp] [float] NULL, [PresentMoney] [float] NULL, [PresentPoint] [int] NULL, [PresentValidNum] [int] NULL, [PresentValidUnit] [int] NULL,
    [MoneyExchangePoint] [float] NULL, [MoneyExchangeValidDay] [float] NULL, [UserExpExchangePoint] [float] NULL,
    [UserExpExchangeValidDay] [float] NULL, [PresentExpPerLogin] [float] NULL, [PointName] [nvarchar](50) NULL, [PointUnit] [nvarchar](50) NULL,
    [EmailOfRegCheck] [ntext] NULL, [MailServer] [nvarchar](255) NULL, [MailServerUserName] [nvarchar](255) NULL,
    [MailServerPassWord] [nvarchar](255) NULL, [Thumb_DefaultWidth] [int] NULL, [Thumb_DefaultHeight] [int] NULL, [Thumb_Arithmetic] [int] NULL,
    [Thumb_BackgroundColor] [nvarchar](50) NULL, [Watermark_Type] [int] NULL, [Watermark_Text] [nvarchar](255) NULL,
    [Watermark_Text_FontName] [nvarchar](50) NULL, [Watermark_Text_FontSize] [int] NULL, [Watermark_Text_FontColor] [nvarchar](50) NULL,
    [Watermark_Text_Bold] [bit] NULL, [Watermark_Position] [int] NULL, [Watermark_Position_X] [int] NULL, [Watermark_Position_Y] [int] NULL,
    [Watermark_Images_FileName] [nvarchar](255) NULL, [EnableGuestBuy] [bit] NULL, [IncludeTax] [bit] NULL, [TaxRate] [int] NULL,
    [Prefix_OrderFormNum] [nvarchar](50) NULL, [Prefix_PaymentNum] [nvarchar](50) NULL, [Country] [nvarchar](50) NULL,
    [Province] [nvarchar](50) NULL, [City] [nvarchar](50) NULL, [PostCode] [nvarchar](50) NULL, [EmailOfOrderConfirm] [ntext] NULL,
    [EmailOfSendCard] [ntext] NULL, [EmailOfReceiptMoney] [ntext] NULL, [MessageOfRefund] [ntext] NULL, [EmailOfInvoice] [ntext] NULL,
    [EmailOfDeliver] [ntext] NULL, [SMSUserName] [nvarchar](50) NULL, [SMSKey] [nvarchar](50) NULL, [Mobiles] [nvarchar](255) NULL,
    [SendMessageToAdminWhenOrder] [bit] NULL, [MessageOfOrder] [ntext] NULL, [MessageOfAddRemit] [ntext] NULL, [MessageOfAddIncome] [ntext] NULL,
    [MessageOfAddPayment] [ntext] NULL, [MessageOfExchangePoint] [ntext] NULL, [MessageOfAddPoint] [ntext] NULL,
    [MessageOfMinusPoint] [ntext] NULL, [MessageOfExchangeValid] [ntext] NULL, [MessageOfAddValid] [ntext] NULL,
    [MessageOfMinusValid] [ntext] NULL, [PayOnlineProvider] [int] NULL, [PayOnlineShopID] [nvarchar](50) NULL,
    [PayOnlineKey] [nvarchar](255) NULL, [PayOnlineRate] [float] NULL
)
GO
INSERT INTO [PE_Config] ([SiteName], [SiteTitle], [SiteUrl], [InstallDir], [WebmasterName], [WebmasterEmail], [Copyright], [Meta_Keywords],
    [Meta_Description], [EnableSoftKey], [ADDir], [HitsOfHot], [AdminDir], [SiteUrlType], [LockIPType], [LockIP], [EnableUserReg], [EmailCheckReg],
    [AdminCheckReg], [UserNameLimit], [UserNameMax], [QAofReg], [PresentExp], [PresentMoney], [PresentPoint], [PresentExpPerLogin], [PointName],
    [PointUnit], [MailServer], [Thumb_DefaultWidth], [Thumb_DefaultHeight], [Watermark_Text], [EnableGuestBuy], [IncludeTax], [TaxRate],
    [Prefix_OrderFormNum], [Prefix_PaymentNum], [Country], [Province], [City], [PostCode], [EmailOfOrderConfirm], [SendMessageToAdminWhenOrder],
    [MessageOfOrder], [PayOnlineProvider], [PayOnlineShopID], [PayOnlineKey], [PayOnlineRate])
VALUES (N'旧网站', N'旧网站首页', N'http://www.example.com', N'/', N'站长', N'webmaster@example.com', N'版权所有',
    N'<meta name="keywords" content="新闻,图片">', N'<meta name="description" content="旧网站的说明">', 0, N'AD', 500, N'Admin', 0, 0, N'',
    1, 0, 0, 4, 20, N'', 10, 0, 5, 1, N'点券', N'点', N'127.0.0.1', 120, 90, N'旧网站', 1, 1, 17, N'DD', N'PAY', N'中国', N'广东', N'深圳', N'518000',
    N'订单 {$OrderFormNum} 已确认', 1, N'新订单 {$OrderFormNum}', 8, N'2088', N'key', 1.5)
GO

CREATE TABLE [PE_TemplateProject] ([TemplateProjectID] [int] NOT NULL PRIMARY KEY, [TemplateProjectName] [nvarchar](50) NULL, [IsDefault] [bit] NULL)
GO
INSERT INTO [PE_TemplateProject] ([TemplateProjectID], [TemplateProjectName], [IsDefault]) VALUES (1, N'默认方案', 1)
GO

-- Channels: ModuleType 1 article, 3 photo, 4 guestbook, 5 shop; ChannelType 2 is an external link.
CREATE TABLE [PE_Channel] (
    [ChannelID] [int] NOT NULL PRIMARY KEY, [ChannelName] [nvarchar](50) NULL, [ChannelShortName] [nvarchar](50) NULL,
    [ChannelItemUnit] [nvarchar](10) NULL, [ChannelDir] [nvarchar](50) NULL, [UploadDir] [nvarchar](50) NULL, [ChannelType] [int] NULL,
    [ModuleType] [int] NULL, [OrderID] [int] NULL, [ReadMe] [ntext] NULL, [ChannelPicUrl] [nvarchar](255) NULL, [Meta_Keywords] [ntext] NULL,
    [Meta_Description] [ntext] NULL, [Disabled] [bit] NULL, [ShowName] [bit] NULL, [ShowNameOnPath] [bit] NULL, [ChannelPurview] [int] NULL,
    [OpenType] [int] NULL, [ItemCount] [int] NULL, [ItemChecked] [int] NULL, [CommentCount] [int] NULL, [Custom_Content] [ntext] NULL,
    [UseCreateHTML] [int] NULL, [AutoCreateType] [int] NULL, [LinkUrl] [nvarchar](255) NULL, [arrEnabledTabs] [nvarchar](255) NULL
)
GO
INSERT INTO [PE_Channel] VALUES (1, N'新闻中心', N'文章', N'篇', N'News', N'UploadFiles', 1, 1, 1, N'新闻', N'', N'<meta name="keywords" content="新闻">',
    N'', 0, 1, 1, 0, 0, 2, 2, 1, N'', 1, 1, N'', N'Charge,Recieve')
INSERT INTO [PE_Channel] VALUES (4, N'图片中心', N'图片', N'张', N'Photo', N'UploadPhotos', 1, 3, 2, N'图片', N'', N'', N'', 0, 1, 1, 0, 0, 1, 1, 0, N'', 0, 1, N'', N'')
INSERT INTO [PE_Channel] VALUES (3, N'留言板', N'留言', N'条', N'GuestBook', N'UploadFiles', 1, 4, 3, N'', N'', N'', N'', 0, 1, 1, 0, 0, 0, 0, 0, N'', 0, 1, N'', N'')
INSERT INTO [PE_Channel] VALUES (2, N'网上商城', N'商品', N'件', N'Shop', N'UploadShop', 1, 5, 4, N'', N'', N'', N'', 0, 1, 1, 0, 0, 1, 1, 0, N'', 0, 1, N'', N'')
GO

CREATE TABLE [PE_Class] (
    [ClassID] [int] NOT NULL PRIMARY KEY, [ChannelID] [int] NULL, [ClassName] [nvarchar](50) NULL, [ClassType] [int] NULL, [ParentID] [int] NULL,
    [ParentPath] [nvarchar](255) NULL, [Depth] [int] NULL, [RootID] [int] NULL, [Child] [int] NULL, [arrChildID] [nvarchar](255) NULL,
    [PrevID] [int] NULL, [NextID] [int] NULL, [OrderID] [int] NULL, [ClassDir] [nvarchar](50) NULL, [ParentDir] [nvarchar](255) NULL,
    [Tips] [nvarchar](255) NULL, [ReadMe] [ntext] NULL, [ClassPicUrl] [nvarchar](255) NULL, [Meta_Keywords] [ntext] NULL,
    [Meta_Description] [ntext] NULL, [ClassPurview] [int] NULL, [OpenType] [int] NULL, [ItemCount] [int] NULL, [Custom_Content] [ntext] NULL
)
GO
INSERT INTO [PE_Class] VALUES (1, 1, N'国内新闻', 1, 0, N'0', 0, 1, 0, N'1', 0, 2, 1, N'China', N'/', N'', N'', N'', N'', N'', 0, 0, 1, N'')
INSERT INTO [PE_Class] VALUES (2, 1, N'国际新闻', 1, 0, N'0', 0, 2, 0, N'2', 1, 0, 2, N'World', N'/', N'', N'', N'', N'', N'', 0, 0, 1, N'')
INSERT INTO [PE_Class] VALUES (3, 4, N'风景', 1, 0, N'0', 0, 3, 0, N'3', 0, 0, 1, N'Scenery', N'/', N'', N'', N'', N'', N'', 0, 0, 1, N'')
INSERT INTO [PE_Class] VALUES (4, 2, N'图书', 1, 0, N'0', 0, 4, 0, N'4', 0, 0, 1, N'Book', N'/', N'', N'', N'', N'', N'', 0, 0, 1, N'')
GO

CREATE TABLE [PE_Field] (
    [FieldID] [int] NOT NULL PRIMARY KEY, [ChannelID] [int] NULL, [FieldName] [nvarchar](50) NULL, [Title] [nvarchar](50) NULL,
    [Tips] [nvarchar](255) NULL, [DefaultValue] [nvarchar](255) NULL, [EnableNull] [bit] NULL, [FieldType] [int] NULL, [Options] [ntext] NULL
)
GO
INSERT INTO [PE_Field] VALUES (1, 4, N'Camera', N'相机', N'', N'', 1, 1, N'')
GO

CREATE TABLE [PE_Article] (
    [ArticleID] [int] NOT NULL PRIMARY KEY, [ChannelID] [int] NULL, [ClassID] [int] NULL, [Title] [nvarchar](255) NULL,
    [TitleIntact] [nvarchar](255) NULL, [Subheading] [nvarchar](255) NULL, [TitleFontColor] [nvarchar](50) NULL, [Author] [nvarchar](50) NULL,
    [CopyFrom] [nvarchar](50) NULL, [Keyword] [nvarchar](255) NULL, [Intro] [ntext] NULL, [Content] [ntext] NULL, [LinkUrl] [nvarchar](255) NULL,
    [Inputer] [nvarchar](50) NULL, [Editor] [nvarchar](50) NULL, [Hits] [int] NULL, [UpdateTime] [datetime] NULL, [Status] [int] NULL,
    [Deleted] [bit] NULL, [Stars] [int] NULL, [PaginationType] [int] NULL, [MaxCharPerPage] [int] NULL, [DefaultPicUrl] [nvarchar](255) NULL,
    [UploadFiles] [ntext] NULL, [Receive] [bit] NULL, [ReceiveType] [int] NULL, [ReceiveUser] [ntext] NULL, [Received] [ntext] NULL,
    [ChargeType] [int] NULL, [InfoPoint] [int] NULL, [PitchTime] [int] NULL, [ReadTimes] [int] NULL, [DividePercent] [int] NULL
)
GO
INSERT INTO [PE_Article] VALUES (1, 1, 1, N'旧站的第一篇新闻', N'旧站的第一篇新闻', N'', N'', N'记者', N'本站', N'新闻|旧站', N'第一篇新闻的简介',
    N'<p>正文，图片在 [InstallDir_ChannelDir]{$UploadDir}/a.jpg</p>', N'', N'admin', N'admin', 12, '2008-05-01 10:00:00', 3, 0, 3, 0, 0,
    N'/News/UploadFiles/a.jpg', N'', 1, 0, N'alice,bob', N'alice', 0, 0, 0, 0, 0)
INSERT INTO [PE_Article] VALUES (2, 1, 2, N'外部新闻链接', N'', N'', N'', N'', N'', N'', N'', N'', N'http://news.example.com/1', N'admin', N'admin', 3,
    '2008-05-02 11:00:00', 3, 0, 0, 0, 0, N'', N'', 0, 0, N'', N'', 0, 0, 0, 0, 0)
GO

CREATE TABLE [PE_Photo] (
    [PhotoID] [int] NOT NULL PRIMARY KEY, [ChannelID] [int] NULL, [ClassID] [int] NULL, [PhotoName] [nvarchar](255) NULL,
    [Author] [nvarchar](50) NULL, [CopyFrom] [nvarchar](50) NULL, [Keyword] [nvarchar](255) NULL, [PhotoIntro] [ntext] NULL,
    [PhotoThumb] [nvarchar](255) NULL, [PhotoUrl] [ntext] NULL, [Inputer] [nvarchar](50) NULL, [Editor] [nvarchar](50) NULL, [Hits] [int] NULL,
    [DayHits] [int] NULL, [WeekHits] [int] NULL, [MonthHits] [int] NULL, [UpdateTime] [datetime] NULL, [LastHitTime] [datetime] NULL,
    [Status] [int] NULL, [Deleted] [bit] NULL, [Stars] [int] NULL, [Camera] [nvarchar](50) NULL
)
GO
INSERT INTO [PE_Photo] VALUES (1, 4, 3, N'海边风景', N'摄影师', N'本站', N'风景', N'海边的照片', N'sea_s.jpg', N'sea.jpg',
    N'admin', N'admin', 7, 1, 2, 3, '2008-06-01 09:00:00', '2008-06-02 09:00:00', 3, 0, 4, N'旧相机')
GO

CREATE TABLE [PE_GuestKind] ([KindID] [int] NOT NULL PRIMARY KEY, [KindName] [nvarchar](50) NULL, [ReadMe] [ntext] NULL, [OrderID] [int] NULL)
GO
INSERT INTO [PE_GuestKind] VALUES (1, N'建议', N'对网站的建议', 1)
GO

CREATE TABLE [PE_GuestBook] (
    [GuestID] [int] NOT NULL PRIMARY KEY, [KindID] [int] NULL, [TopicID] [int] NULL, [GuestTitle] [nvarchar](255) NULL, [GuestName] [nvarchar](50) NULL,
    [GuestOicq] [nvarchar](50) NULL, [GuestMsn] [nvarchar](50) NULL, [GuestEmail] [nvarchar](255) NULL, [GuestHomepage] [nvarchar](255) NULL,
    [GuestImages] [nvarchar](50) NULL, [GuestFace] [nvarchar](50) NULL, [GuestContent] [ntext] NULL, [GuestIsPrivate] [bit] NULL,
    [GuestIsPassed] [bit] NULL, [GuestDatetime] [datetime] NULL, [GuestIP] [nvarchar](50) NULL, [GuestReply] [ntext] NULL,
    [GuestReplyAdmin] [nvarchar](50) NULL, [GuestReplyDatetime] [datetime] NULL, [ReplyIsPrivate] [bit] NULL
)
GO
INSERT INTO [PE_GuestBook] VALUES (1, 1, 0, N'网站很好', N'访客', N'', N'', N'guest@example.com', N'', N'', N'', N'希望多发新闻', 0, 1,
    '2008-07-01 08:00:00', N'127.0.0.1', N'谢谢', N'admin', '2008-07-02 08:00:00', 0)
INSERT INTO [PE_GuestBook] VALUES (2, 1, 1, N'回复：网站很好', N'alice', N'', N'', N'', N'', N'', N'', N'同意', 0, 1,
    '2008-07-03 08:00:00', N'127.0.0.1', N'', N'', '2008-07-03 08:00:00', 0)
GO

CREATE TABLE [PE_Comment] (
    [CommentID] [int] NOT NULL PRIMARY KEY, [ModuleType] [int] NULL, [InfoID] [int] NULL, [UserName] [nvarchar](50) NULL, [Content] [ntext] NULL,
    [Score] [int] NULL, [WriteTime] [datetime] NULL, [Passed] [bit] NULL, [IP] [nvarchar](50) NULL, [ReplyContent] [ntext] NULL,
    [ReplyName] [nvarchar](50) NULL, [ReplyTime] [datetime] NULL
)
GO
INSERT INTO [PE_Comment] VALUES (1, 1, 1, N'bob', N'写得好', 5, '2008-05-03 12:00:00', 1, N'127.0.0.1', N'', N'', '2008-05-03 12:00:00')
INSERT INTO [PE_Comment] VALUES (2, 5, 1, N'alice', N'书不错', 4, '2008-03-05 12:00:00', 0, N'127.0.0.1', N'', N'', '2008-03-05 12:00:00')
INSERT INTO [PE_Comment] VALUES (3, 4, 1, N'carol', N'留言的评论', 3, '2008-05-04 12:00:00', 1, N'127.0.0.1', N'', N'', '2008-05-04 12:00:00')
GO

CREATE TABLE [PE_Special] (
    [SpecialID] [int] NOT NULL PRIMARY KEY, [ChannelID] [int] NULL, [SpecialName] [nvarchar](50) NULL, [SpecialDir] [nvarchar](50) NULL,
    [SpecialPicUrl] [nvarchar](255) NULL, [Tips] [nvarchar](255) NULL, [ReadMe] [ntext] NULL, [IsElite] [bit] NULL, [OrderID] [int] NULL,
    [OpenType] [int] NULL, [Custom_Content] [ntext] NULL
)
GO
CREATE TABLE [PE_InfoS] ([InfoID] [int] NOT NULL PRIMARY KEY, [ModuleType] [int] NULL, [ItemID] [int] NULL, [SpecialID] [int] NULL)
GO
INSERT INTO [PE_InfoS] VALUES (1, 4, 1, 1)
INSERT INTO [PE_InfoS] VALUES (2, 1, 1, 1)
GO
CREATE TABLE [PE_Announce] (
    [ID] [int] NOT NULL PRIMARY KEY, [ChannelID] [int] NULL, [Title] [nvarchar](255) NULL, [Content] [ntext] NULL, [Author] [nvarchar](50) NULL,
    [IsSelected] [bit] NULL, [ShowType] [int] NULL, [OutTime] [int] NULL, [DateAndTime] [datetime] NULL
)
GO
CREATE TABLE [PE_NewKeys] ([ID] [int] NOT NULL PRIMARY KEY, [KeyText] [nvarchar](255) NULL, [Hits] [int] NULL, [LastUseTime] [datetime] NULL)
GO
CREATE TABLE [PE_CopyFrom] (
    [ID] [int] NOT NULL PRIMARY KEY, [SourceName] [nvarchar](50) NULL, [Passed] [bit] NULL, [onTop] [bit] NULL, [IsElite] [bit] NULL, [Hits] [int] NULL,
    [LastUseTime] [datetime] NULL, [Photo] [nvarchar](255) NULL, [Intro] [ntext] NULL, [Address] [nvarchar](255) NULL, [Tel] [nvarchar](50) NULL,
    [Fax] [nvarchar](50) NULL, [Mail] [nvarchar](255) NULL, [Email] [nvarchar](255) NULL, [ZipCode] [nvarchar](50) NULL,
    [HomePage] [nvarchar](255) NULL, [Im] [nvarchar](255) NULL, [QQ] [nvarchar](50) NULL, [ContacterName] [nvarchar](50) NULL
)
GO
CREATE TABLE [PE_KeyLink] (
    [ID] [int] NOT NULL PRIMARY KEY, [Source] [nvarchar](255) NULL, [ReplaceText] [nvarchar](255) NULL, [LinkType] [int] NULL,
    [ReplaceType] [int] NULL, [ScopesType] [int] NULL, [ReplaceTimes] [int] NULL, [Priority] [int] NULL, [OpenType] [int] NULL
)
GO
CREATE TABLE [PE_Dictionary] ([FieldID] [int] NOT NULL PRIMARY KEY, [TableName] [nvarchar](50) NULL, [FieldName] [nvarchar](50) NULL, [FieldValue] [ntext] NULL)
GO
CREATE TABLE [PE_DownServer] (
    [ServerID] [int] NOT NULL PRIMARY KEY, [ServerName] [nvarchar](50) NULL, [ServerUrl] [nvarchar](255) NULL, [ServerLogo] [nvarchar](255) NULL,
    [OrderID] [int] NULL, [ShowType] [int] NULL
)
GO
CREATE TABLE [PE_AdZone] (
    [ZoneID] [int] NOT NULL PRIMARY KEY, [ZoneName] [nvarchar](50) NULL, [ZoneJSName] [nvarchar](50) NULL, [ZoneIntro] [ntext] NULL,
    [ZoneType] [int] NULL, [DefaultSetting] [bit] NULL, [ZoneSetting] [ntext] NULL, [ZoneWidth] [int] NULL, [ZoneHeight] [int] NULL,
    [Active] [bit] NULL, [ShowType] [int] NULL, [UpdateTime] [datetime] NULL
)
GO
CREATE TABLE [PE_Advertisement] (
    [ADID] [int] NOT NULL PRIMARY KEY, [ZoneID] [nvarchar](255) NULL, [UserID] [int] NULL, [ADType] [int] NULL, [ADName] [nvarchar](50) NULL,
    [ImgUrl] [nvarchar](255) NULL, [ImgWidth] [int] NULL, [ImgHeight] [int] NULL, [FlashWmode] [int] NULL, [ADIntro] [ntext] NULL,
    [LinkUrl] [nvarchar](255) NULL, [LinkTarget] [int] NULL, [LinkAlt] [nvarchar](255) NULL, [Priority] [int] NULL, [Setting] [ntext] NULL,
    [CountView] [bit] NULL, [Views] [int] NULL, [CountClick] [bit] NULL, [Clicks] [int] NULL, [Passed] [bit] NULL
)
GO

-- Members: GroupType 0 waits for e-mail validation, 1 for the administrator, others are validated.
CREATE TABLE [PE_UserGroup] ([GroupID] [int] NOT NULL PRIMARY KEY, [GroupName] [nvarchar](50) NULL, [GroupType] [int] NULL)
GO
INSERT INTO [PE_UserGroup] VALUES (1, N'待验证会员', 0)
INSERT INTO [PE_UserGroup] VALUES (2, N'注册会员', 2)
GO
CREATE TABLE [PE_User] (
    [UserID] [int] NOT NULL PRIMARY KEY, [GroupID] [int] NULL, [CompanyID] [int] NULL, [ClientID] [int] NULL, [ContacterID] [int] NULL,
    [UserType] [int] NULL, [UserName] [nvarchar](50) NULL, [UserPassword] [nvarchar](50) NULL, [LastPassword] [nvarchar](50) NULL,
    [Question] [nvarchar](50) NULL, [Answer] [nvarchar](50) NULL, [Email] [nvarchar](255) NULL, [RegTime] [datetime] NULL,
    [JoinTime] [datetime] NULL, [LoginTimes] [int] NULL, [LastLoginTime] [datetime] NULL, [LastPresentTime] [datetime] NULL,
    [LastLoginIP] [nvarchar](50) NULL, [IsLocked] [bit] NULL, [CheckNum] [int] NULL, [UserFace] [nvarchar](255) NULL, [FaceWidth] [int] NULL,
    [FaceHeight] [int] NULL, [Sign] [ntext] NULL, [Privacy] [int] NULL, [Balance] [money] NULL, [UserPoint] [int] NULL, [UserExp] [int] NULL,
    [ConsumePoint] [int] NULL, [PostItems] [int] NULL, [PassedItems] [int] NULL, [DelItems] [int] NULL, [ValidNum] [int] NULL,
    [ValidUnit] [int] NULL, [BeginTime] [datetime] NULL, [UserFriendGroup] [nvarchar](255) NULL
)
GO
INSERT INTO [PE_User] VALUES (1, 2, 0, 0, 1, 0, N'alice', N'7abdccbea8473767e91378e37850d296', N'', N'问题', N'答案', N'alice@example.com',
    '2008-01-01 10:00:00', '2008-01-01 10:00:00', 10, '2008-08-01 10:00:00', '2008-08-01 10:00:00', N'127.0.0.1', 0, 0, N'', 0, 0, N'', 0, 12.5, 100, 30,
    0, 2, 2, 0, 1, 3, '2008-01-01 10:00:00', N'')
INSERT INTO [PE_User] VALUES (2, 1, 0, 0, 0, 0, N'bob', N'2acba7f51acfd4fd5102ad090fc612ee', N'', N'', N'', N'bob@example.com',
    '2008-02-01 10:00:00', '2008-02-01 10:00:00', 1, '2008-02-01 10:00:00', '2008-02-01 10:00:00', N'127.0.0.1', 1, 0, N'', 0, 0, N'', 0, 0, 0, 0,
    0, 0, 0, 0, 0, 1, '2008-02-01 10:00:00', N'')
GO

-- The administrator's password is "oldadmin", as the old product kept it: the middle 16 digits of its MD5. The members' are alice123 and bob123.
CREATE TABLE [PE_Admin] (
    [ID] [int] NOT NULL PRIMARY KEY, [AdminName] [nvarchar](50) NULL, [Password] [nvarchar](50) NULL, [UserName] [nvarchar](50) NULL,
    [EnableMultiLogin] [bit] NULL, [RndPassword] [nvarchar](50) NULL, [LoginTimes] [int] NULL, [LastLoginIP] [nvarchar](50) NULL,
    [LastLoginTime] [datetime] NULL, [LastLogoutTime] [datetime] NULL
)
GO
INSERT INTO [PE_Admin] VALUES (1, N'oldadmin', N'b526eeb4bb508adf', N'alice', 0, N'', 20, N'127.0.0.1', '2008-08-01 09:00:00', '2008-08-01 18:00:00')
GO
CREATE TABLE [PE_Friend] ([ID] [int] NOT NULL PRIMARY KEY, [UserName] [nvarchar](50) NULL, [FriendName] [nvarchar](50) NULL, [AddTime] [datetime] NULL, [GroupID] [int] NULL)
GO
CREATE TABLE [PE_Contacter] (
    [ContacterID] [int] NOT NULL PRIMARY KEY, [ClientID] [int] NULL, [ParentID] [int] NULL, [UserType] [int] NULL, [TrueName] [nvarchar](50) NULL,
    [Sex] [int] NULL, [Title] [nvarchar](50) NULL, [Company] [nvarchar](255) NULL, [Department] [nvarchar](50) NULL, [Position] [nvarchar](50) NULL,
    [Operation] [nvarchar](50) NULL, [CompanyAddress] [nvarchar](255) NULL, [Email] [nvarchar](255) NULL, [Homepage] [nvarchar](255) NULL,
    [QQ] [nvarchar](50) NULL, [ICQ] [nvarchar](50) NULL, [MSN] [nvarchar](50) NULL, [Yahoo] [nvarchar](50) NULL, [UC] [nvarchar](50) NULL,
    [Aim] [nvarchar](50) NULL, [OfficePhone] [nvarchar](50) NULL, [HomePhone] [nvarchar](50) NULL, [Mobile] [nvarchar](50) NULL,
    [PHS] [nvarchar](50) NULL, [Fax] [nvarchar](50) NULL, [ZipCode] [nvarchar](50) NULL, [NativePlace] [nvarchar](50) NULL,
    [Nation] [nvarchar](50) NULL, [Birthday] [datetime] NULL, [IDCard] [nvarchar](50) NULL, [Marriage] [int] NULL, [Family] [nvarchar](255) NULL,
    [Income] [int] NULL, [Education] [int] NULL, [GraduateFrom] [nvarchar](255) NULL, [InterestsOfLife] [nvarchar](255) NULL,
    [InterestsOfCulture] [nvarchar](255) NULL, [InterestsOfAmusement] [nvarchar](255) NULL, [InterestsOfSport] [nvarchar](255) NULL,
    [InterestsOfOther] [nvarchar](255) NULL, [CreateTime] [datetime] NULL, [UpdateTime] [datetime] NULL, [Owner] [nvarchar](50) NULL
)
GO
INSERT INTO [PE_Contacter] ([ContacterID], [ClientID], [ParentID], [UserType], [TrueName], [Sex], [Email], [HomePhone], [Mobile], [ZipCode],
    [Birthday], [CreateTime], [UpdateTime], [Owner])
VALUES (1, 0, 0, 0, N'爱丽丝', 1, N'alice@example.com', N'0755-1234567', N'13800000000', N'518000', '1980-01-01', '2008-01-01 10:00:00',
    '2008-01-01 10:00:00', N'admin')
GO
CREATE TABLE [PE_City] (
    [AreaID] [int] NOT NULL PRIMARY KEY, [Country] [nvarchar](50) NULL, [Province] [nvarchar](50) NULL, [City] [nvarchar](50) NULL,
    [Area] [nvarchar](50) NULL, [PostCode] [nvarchar](50) NULL, [AreaCode] [nvarchar](50) NULL
)
GO
INSERT INTO [PE_City] VALUES (1, N'中华人民共和国', N'广东', N'深圳', N'福田', N'518000', N'0755')
GO
CREATE TABLE [PE_Client] (
    [ClientID] [int] NOT NULL PRIMARY KEY, [ParentID] [int] NULL, [ClientNum] [nvarchar](50) NULL, [ClientType] [int] NULL,
    [ClientName] [nvarchar](255) NULL, [ShortedForm] [nvarchar](50) NULL, [Area] [int] NULL, [ClientField] [int] NULL, [ValueLevel] [int] NULL,
    [CreditLevel] [int] NULL, [Importance] [int] NULL, [ConnectionLevel] [int] NULL, [GroupID] [int] NULL, [SourceType] [int] NULL,
    [PhaseType] [int] NULL, [Remark] [ntext] NULL, [VisitTimes] [int] NULL, [ServiceTimes] [int] NULL, [ComplainTimes] [int] NULL,
    [LastVisitTime] [datetime] NULL, [LastServiceTime] [datetime] NULL, [LastComplainTime] [datetime] NULL, [CreateTime] [datetime] NULL,
    [UpdateTime] [datetime] NULL, [Owner] [nvarchar](50) NULL, [Balance] [money] NULL
)
GO
CREATE TABLE [PE_ServiceItem] (
    [ItemID] [int] NOT NULL PRIMARY KEY, [ClientID] [int] NULL, [ContacterID] [int] NULL, [OrderFormID] [int] NULL, [ServiceTime] [datetime] NULL,
    [ServiceType] [nvarchar](50) NULL, [ServiceMode] [nvarchar](50) NULL, [ServiceTitle] [nvarchar](255) NULL, [ServiceContent] [ntext] NULL,
    [ServiceResult] [int] NULL, [TakeTime] [int] NULL, [Processor] [nvarchar](50) NULL, [Inputer] [nvarchar](50) NULL, [Feedback] [ntext] NULL,
    [ConfirmTime] [datetime] NULL, [ConfirmCaller] [nvarchar](50) NULL, [ConfirmScore] [int] NULL, [ConfirmFeedback] [ntext] NULL,
    [Remark] [ntext] NULL
)
GO

-- The shop. ProductType 4 is a present.
CREATE TABLE [PE_Product] (
    [ProductID] [int] NOT NULL PRIMARY KEY, [ChannelID] [int] NULL, [ClassID] [int] NULL, [ProductName] [nvarchar](255) NULL,
    [ProductNum] [nvarchar](50) NULL, [ProductType] [int] NULL, [ProductKind] [int] NULL, [ProductModel] [nvarchar](50) NULL,
    [ProductStandard] [nvarchar](50) NULL, [Unit] [nvarchar](10) NULL, [Weight] [float] NULL, [Price] [money] NULL, [Price_Market] [money] NULL,
    [Price_Member] [money] NULL, [Price_Agent] [money] NULL, [EnableWholesale] [bit] NULL, [Price_Wholesale1] [money] NULL,
    [Price_Wholesale2] [money] NULL, [Price_Wholesale3] [money] NULL, [Number_Wholesale1] [int] NULL, [Number_Wholesale2] [int] NULL,
    [Number_Wholesale3] [int] NULL, [PresentId] [nvarchar](50) NULL, [PresentNumber] [int] NULL, [PresentPoint] [int] NULL,
    [PresentExp] [int] NULL, [PresentMoney] [money] NULL, [SalePromotionType] [int] NULL, [MinNumber] [int] NULL, [Discount] [float] NULL,
    [EnableSale] [bit] NULL, [EnableSingleSell] [bit] NULL, [DependentProducts] [nvarchar](255) NULL, [DownloadUrl] [nvarchar](255) NULL,
    [Remark] [ntext] NULL, [Stocks] [int] NULL, [OrderNum] [int] NULL, [AlarmNum] [int] NULL, [BuyTimes] [int] NULL, [BarCode] [nvarchar](50) NULL,
    [ProducerName] [nvarchar](50) NULL, [TrademarkName] [nvarchar](50) NULL, [ProductIntro] [ntext] NULL, [ProductExplain] [ntext] NULL,
    [ProductThumb] [nvarchar](255) NULL, [UploadFiles] [ntext] NULL, [IsHot] [bit] NULL, [IsElite] [bit] NULL, [OnTop] [bit] NULL,
    [Stars] [int] NULL, [Keyword] [nvarchar](255) NULL, [Hits] [int] NULL, [CommentCount] [int] NULL, [ServiceTerm] [int] NULL,
    [Inputer] [nvarchar](50) NULL, [CreateTime] [datetime] NULL, [UpdateTime] [datetime] NULL
)
GO
INSERT INTO [PE_Product] VALUES (1, 2, 4, N'旧书', N'P0001', 1, 1, N'A1', N'32开', N'本', 0.5, 20, 25, 18, 15, 0, 0, 0, 0, 0, 0, 0, N'B0001', 1, 0, 0, 0,
    0, 1, 1, 1, 1, N'', N'', N'', 100, 0, 5, 3, N'', N'出版社', N'', N'一本旧书', N'<p>说明 [InstallDir_ChannelDir]{$UploadDir}/book.jpg</p>',
    N'book_s.jpg', N'', 0, 1, 0, 3, N'书', 30, 0, 0, N'admin', '2008-03-01 10:00:00', '2008-03-01 10:00:00')
INSERT INTO [PE_Product] VALUES (2, 2, 4, N'书签', N'B0001', 4, 1, N'', N'', N'个', 0.01, 0, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, N'', 0, 0, 0, 0,
    0, 1, 1, 1, 1, N'', N'', N'', 500, 0, 10, 0, N'', N'', N'', N'赠品书签', N'', N'', N'', 0, 0, 0, 0, N'', 0, 0, 0, N'admin',
    '2008-03-01 10:00:00', '2008-03-01 10:00:00')
GO
CREATE TABLE [PE_OrderForm] (
    [OrderFormID] [int] NOT NULL PRIMARY KEY, [OrderFormNum] [nvarchar](50) NULL, [UserName] [nvarchar](50) NULL, [AgentName] [nvarchar](50) NULL,
    [ClientID] [int] NULL, [MoneyTotal] [money] NULL, [MoneyGoods] [money] NULL, [NeedInvoice] [bit] NULL, [InvoiceContent] [ntext] NULL,
    [Invoiced] [bit] NULL, [MoneyReceipt] [money] NULL, [BeginDate] [datetime] NULL, [InputTime] [datetime] NULL,
    [ContacterName] [nvarchar](50) NULL, [Address] [nvarchar](255) NULL, [ZipCode] [nvarchar](50) NULL, [Mobile] [nvarchar](50) NULL,
    [Phone] [nvarchar](50) NULL, [Email] [nvarchar](255) NULL, [PaymentType] [int] NULL, [DeliverType] [int] NULL, [Status] [int] NULL,
    [DeliverStatus] [int] NULL, [EnableDownload] [bit] NULL, [PresentMoney] [money] NULL, [PresentPoint] [int] NULL, [PresentExp] [int] NULL,
    [Discount_Payment] [float] NULL, [Charge_Deliver] [money] NULL
)
GO
INSERT INTO [PE_OrderForm] VALUES (1, N'DD20080301001', N'alice', N'', 0, 30, 20, 0, N'', 0, 30, '2008-03-02 10:00:00', '2008-03-02 10:00:00',
    N'爱丽丝', N'深圳市福田区', N'518000', N'13900000000', N'0755-7654321', N'alice@example.com', 1, 1, 4, 1, 0, 0, 0, 0, 100, 10)
GO
CREATE TABLE [PE_OrderFormItem] (
    [ItemID] [int] NOT NULL PRIMARY KEY, [OrderFormID] [int] NULL, [ProductID] [int] NULL, [SaleType] [int] NULL, [Price_Original] [money] NULL,
    [Price] [money] NULL, [TruePrice] [money] NULL, [Amount] [int] NULL, [SubTotal] [money] NULL, [BeginDate] [datetime] NULL,
    [ServiceTerm] [int] NULL, [Remark] [ntext] NULL, [PresentMoney] [money] NULL, [PresentPoint] [int] NULL, [PresentExp] [int] NULL
)
GO
INSERT INTO [PE_OrderFormItem] VALUES (1, 1, 1, 1, 25, 20, 20, 1, 20, '2008-03-02 10:00:00', 0, N'', 0, 0, 0)
INSERT INTO [PE_OrderFormItem] VALUES (2, 1, 2, 3, 2, 0, 0, 1, 0, '2008-03-02 10:00:00', 0, N'赠品', 0, 0, 0)
GO
CREATE TABLE [PE_PaymentType] (
    [TypeID] [int] NOT NULL PRIMARY KEY, [TypeName] [nvarchar](50) NULL, [Intro] [ntext] NULL, [Discount] [float] NULL, [OrderID] [int] NULL,
    [IsDefault] [bit] NULL, [IsDisabled] [bit] NULL
)
GO
CREATE TABLE [PE_PayPlatform] (
    [PlatformID] [int] NOT NULL PRIMARY KEY, [AccountsID] [nvarchar](50) NULL, [MD5Key] [nvarchar](255) NULL, [Rate] [float] NULL,
    [IsDisabled] [bit] NULL, [IsDefault] [bit] NULL, [OrderID] [int] NULL
)
GO
CREATE TABLE [PE_Bank] (
    [BankID] [int] NOT NULL PRIMARY KEY, [BankShortName] [nvarchar](50) NULL, [BankName] [nvarchar](50) NULL, [Accounts] [nvarchar](50) NULL,
    [CardNum] [nvarchar](50) NULL, [HolderName] [nvarchar](50) NULL, [BankIntro] [ntext] NULL, [BankPic] [nvarchar](255) NULL,
    [OrderID] [int] NULL, [IsDefault] [bit] NULL, [IsDisabled] [bit] NULL
)
GO
CREATE TABLE [PE_DeliverCharge] (
    [ID] [int] NOT NULL PRIMARY KEY, [DeliverTypeID] [int] NULL, [AreaType] [int] NULL, [arrArea] [ntext] NULL, [Charge_Min] [money] NULL,
    [Weight_Min] [float] NULL, [ChargePerUnit] [money] NULL, [WeightPerUnit] [float] NULL, [Charge_Max] [money] NULL
)
GO
CREATE TABLE [PE_InvoiceItem] (
    [InvoiceID] [int] NOT NULL PRIMARY KEY, [ClientID] [int] NULL, [UserName] [nvarchar](50) NULL, [OrderFormID] [int] NULL,
    [InvoiceType] [int] NULL, [InvoiceNum] [nvarchar](50) NULL, [InvoiceTitle] [nvarchar](255) NULL, [InvoiceContent] [ntext] NULL,
    [InvoiceDate] [datetime] NULL, [TotalMoney] [money] NULL, [Drawer] [nvarchar](50) NULL, [Inputer] [nvarchar](50) NULL,
    [InputTime] [datetime] NULL
)
GO
CREATE TABLE [PE_TransferItem] (
    [ItemID] [int] NOT NULL PRIMARY KEY, [OrderFormID] [int] NULL, [DateAndTime] [datetime] NULL, [OwnerUserName] [nvarchar](50) NULL,
    [PayerUserName] [nvarchar](50) NULL, [TargetUserName] [nvarchar](50) NULL, [Poundage] [money] NULL, [Inputer] [nvarchar](50) NULL,
    [Remark] [ntext] NULL
)
GO
CREATE TABLE [PE_PresentProject] (
    [ProjectID] [int] NOT NULL PRIMARY KEY, [ProjectName] [nvarchar](50) NULL, [BeginDate] [datetime] NULL, [EndDate] [datetime] NULL,
    [MinMoney] [money] NULL, [MaxMoney] [money] NULL, [PresentContent] [nvarchar](255) NULL, [Price] [money] NULL, [PresentID] [nvarchar](255) NULL,
    [Cash] [money] NULL, [PresentExp] [int] NULL, [PresentPoint] [int] NULL
)
GO
CREATE TABLE [PE_ShoppingCarts] (
    [CartItemID] [int] NOT NULL PRIMARY KEY, [UserName] [nvarchar](50) NULL, [CartID] [nvarchar](50) NULL, [UpdateTime] [datetime] NULL,
    [Quantity] [int] NULL, [ProductID] [int] NULL, [PresentID] [int] NULL
)
GO
CREATE TABLE [PE_DeliverItem] (
    [DeliverID] [int] NOT NULL PRIMARY KEY, [OrderFormID] [int] NULL, [DeliverDate] [datetime] NULL, [DeliverDirection] [int] NULL,
    [HandlerName] [nvarchar](50) NULL, [ExpressCompany] [nvarchar](50) NULL, [ExpressNumber] [nvarchar](50) NULL, [Inputer] [nvarchar](50) NULL,
    [Remark] [ntext] NULL
)
GO
INSERT INTO [PE_DeliverItem] VALUES (1, 1, '2008-03-03 10:00:00', 1, N'admin', N'快递公司', N'SF0001', N'admin', N'')
GO
CREATE TABLE [PE_Producer] (
    [ProducerID] [int] NOT NULL PRIMARY KEY, [ProducerType] [int] NULL, [ProducerName] [nvarchar](50) NULL, [ProducerShortName] [nvarchar](50) NULL,
    [ProducerPhoto] [nvarchar](255) NULL, [BirthDay] [datetime] NULL, [Address] [nvarchar](255) NULL, [Postcode] [nvarchar](50) NULL,
    [Phone] [nvarchar](50) NULL, [Fax] [nvarchar](50) NULL, [Email] [nvarchar](255) NULL, [Homepage] [nvarchar](255) NULL,
    [ProducerIntro] [ntext] NULL, [LastUseTime] [datetime] NULL, [Passed] [bit] NULL, [onTop] [bit] NULL, [IsElite] [bit] NULL, [Hits] [int] NULL
)
GO
CREATE TABLE [PE_Trademark] (
    [TrademarkID] [int] NOT NULL PRIMARY KEY, [TrademarkType] [int] NULL, [ProducerID] [int] NULL, [TrademarkName] [nvarchar](50) NULL,
    [TrademarkPhoto] [nvarchar](255) NULL, [TrademarkIntro] [ntext] NULL, [Passed] [bit] NULL, [onTop] [bit] NULL, [IsElite] [bit] NULL,
    [Hits] [int] NULL
)
GO
