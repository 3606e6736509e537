-- 不是由频道升级来的内容模型：留言、转向链接和公告。ChannelFieldToModelTable 按 GO 分批执行本文件，
-- 每批中的模型ID占位符换成下一个模型ID（占位符之后须另有一行）。
INSERT INTO [PE_Model] ([ModelID], [ModelName], [ModelType], [Description], [TableName], [ItemName], [ItemUnit], [ItemIcon],
    [IsCountHits], [Disabled], [Field], [DefaultTemplateFile], [EnableCharge], [EnableSignin], [AddInfoFilePath], [ManageInfoFilePath],
    [PreviewInfoFilePath], [BatchInfoFilePath], [Character], [MaxPerUser], [EnableVote], [EnableVerificationCode])
VALUES (@ModelID, N'留言模型', 1, N'客户留言', N'PE_U_GuestBook', N'留言', N'条', N'GuestBook.gif',
    0, 0, N'<ArrayOfFieldInfo><FieldInfo><Id>title</Id><FieldName>Title</FieldName><FieldAlias>留言主题</FieldAlias><FieldType>TitleType</FieldType><FieldLevel>0</FieldLevel><OrderId>1</OrderId></FieldInfo><FieldInfo><Id>guestcontent</Id><FieldName>GuestContent</FieldName><FieldAlias>留言内容</FieldAlias><FieldType>MultipleTextType</FieldType><FieldLevel>1</FieldLevel><OrderId>2</OrderId></FieldInfo></ArrayOfFieldInfo>',
    N'', 0, 0, N'Content.aspx', N'ContentManage.aspx', N'ContentView.aspx', N'ContentBatchSet.aspx', 0, 0, 0, 0
)
GO
INSERT INTO [PE_Model] ([ModelID], [ModelName], [ModelType], [Description], [TableName], [ItemName], [ItemUnit], [ItemIcon],
    [IsCountHits], [Disabled], [Field], [DefaultTemplateFile], [EnableCharge], [EnableSignin], [AddInfoFilePath], [ManageInfoFilePath],
    [PreviewInfoFilePath], [BatchInfoFilePath], [Character], [MaxPerUser], [EnableVote], [EnableVerificationCode])
VALUES (@ModelID, N'转向链接模型', 1, N'指向外部地址的内容', N'PE_U_RedirectLink', N'转向链接', N'个', N'Default.gif',
    1, 0, N'<ArrayOfFieldInfo><FieldInfo><Id>title</Id><FieldName>Title</FieldName><FieldAlias>标题</FieldAlias><FieldType>TitleType</FieldType><FieldLevel>0</FieldLevel><OrderId>1</OrderId></FieldInfo><FieldInfo><Id>redirectlink</Id><FieldName>RedirectLink</FieldName><FieldAlias>转向链接</FieldAlias><FieldType>TextType</FieldType><FieldLevel>1</FieldLevel><OrderId>2</OrderId></FieldInfo></ArrayOfFieldInfo>',
    N'', 0, 0, N'Content.aspx', N'ContentManage.aspx', N'ContentView.aspx', N'ContentBatchSet.aspx', 0, 0, 0, 0
)
GO
INSERT INTO [PE_Model] ([ModelID], [ModelName], [ModelType], [Description], [TableName], [ItemName], [ItemUnit], [ItemIcon],
    [IsCountHits], [Disabled], [Field], [DefaultTemplateFile], [EnableCharge], [EnableSignin], [AddInfoFilePath], [ManageInfoFilePath],
    [PreviewInfoFilePath], [BatchInfoFilePath], [Character], [MaxPerUser], [EnableVote], [EnableVerificationCode])
VALUES (@ModelID, N'公告模型', 1, N'网站公告', N'PE_U_Announce', N'公告', N'条', N'Default.gif',
    0, 0, N'<ArrayOfFieldInfo><FieldInfo><Id>title</Id><FieldName>Title</FieldName><FieldAlias>公告标题</FieldAlias><FieldType>TitleType</FieldType><FieldLevel>0</FieldLevel><OrderId>1</OrderId></FieldInfo><FieldInfo><Id>content</Id><FieldName>Content</FieldName><FieldAlias>公告内容</FieldAlias><FieldType>MultipleTextType</FieldType><FieldLevel>1</FieldLevel><OrderId>2</OrderId></FieldInfo><FieldInfo><Id>author</Id><FieldName>Author</FieldName><FieldAlias>发布人</FieldAlias><FieldType>TextType</FieldType><FieldLevel>1</FieldLevel><OrderId>3</OrderId></FieldInfo></ArrayOfFieldInfo>',
    N'', 0, 0, N'Content.aspx', N'ContentManage.aspx', N'ContentView.aspx', N'ContentBatchSet.aspx', 0, 0, 0, 0
)
