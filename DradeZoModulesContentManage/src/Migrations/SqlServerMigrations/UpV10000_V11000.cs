/*
 * An Entity Framework Core migration for the content-management schema on SQL Server. Its Down
 * method drops twelve archive and lookup tables and the SourceType and TimedApproveWaitTime
 * indexes on five content tables. It then removes push, remuneration, study and settings columns,
 * puts back earlier column definitions and names, and moves import-history timestamps into
 * ImportTime. MigrationBuilder records each call in the order written, so that order is the order
 * SQL Server receives. UpdateConfig is a separate routine: it fills two configuration singletons,
 * one for content management and one for content notices, with default upload, archive and
 * notification settings, and saves each one.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace DradeZo.Modules.ContentManage.Migrations.SqlServerMigrations
{
    public partial class UpV10000_V11000 : Migration
    {
        /// <summary>
        /// EF Core calls this when the database is migrated to a point before this migration, and
        /// the provider turns each recorded operation into SQL. The sequence is table drops, index
        /// drops, column drops, column alterations and renames, and last the data copy into
        /// ImportTime followed by the removal of OperationTime.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // SQL Server refuses to drop a table that a remaining table still references through a
            // foreign key. If any of these tables refer to each other, the referencing ones must
            // stay ahead of the tables they reference in this list.
            migrationBuilder.DropTable(
                name: "PE_ContentManage_AllowCrossMoldPushTargetContentMold");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_ArchiveAuditProcessNotApproveOpinion");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_ArchiveAuditRecord");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_ArchiveHistory");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_ArchiveNotApproveOpinion");

            // Archive itself is dropped after the four tables whose names begin with Archive, and
            // before ArchiveCategory and the lookup tables that follow it.
            migrationBuilder.DropTable(
                name: "PE_ContentManage_Archive");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_ArchiveCategory");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_ConfidentialityLevel");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_ConfidentialityPeriod");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_EmergencyLevel");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_FileCategory");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_UndertakeOffice");

            // Each index on SourceType or TimedApproveWaitTime must be dropped before its column is
            // dropped or renamed further down. SQL Server refuses to drop a column that an index
            // still references.
            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Video_SourceType",
                table: "PE_ContentManage_Video");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Video_TimedApproveWaitTime",
                table: "PE_ContentManage_Video");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_PublicInformation_SourceType",
                table: "PE_ContentManage_PublicInformation");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_PublicInformation_TimedApproveWaitTime",
                table: "PE_ContentManage_PublicInformation");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Photo_SourceType",
                table: "PE_ContentManage_Photo");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Photo_TimedApproveWaitTime",
                table: "PE_ContentManage_Photo");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Content_SourceType",
                table: "PE_ContentManage_Content");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Content_TimedApproveWaitTime",
                table: "PE_ContentManage_Content");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Article_SourceType",
                table: "PE_ContentManage_Article");

            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Article_TimedApproveWaitTime",
                table: "PE_ContentManage_Article");

            // For each of Video, PublicInformation, Photo, Content and Article, the same
            // PushState, Remuneration, RemunerationStatus and TimedApproveWaitTime columns are
            // removed. Dropping a column discards its data, and adding the column again later does
            // not bring those values back.
            migrationBuilder.DropColumn(
                name: "PushState",
                table: "PE_ContentManage_Video");

            migrationBuilder.DropColumn(
                name: "Remuneration",
                table: "PE_ContentManage_Video");

            migrationBuilder.DropColumn(
                name: "RemunerationStatus",
                table: "PE_ContentManage_Video");

            migrationBuilder.DropColumn(
                name: "TimedApproveWaitTime",
                table: "PE_ContentManage_Video");

            migrationBuilder.DropColumn(
                name: "DefaultShareImage",
                table: "PE_ContentManage_SiteContentManageConfig");

            migrationBuilder.DropColumn(
                name: "DownloadImageExceptionHandle",
                table: "PE_ContentManage_SiteContentManageConfig");

            migrationBuilder.DropColumn(
                name: "EnableSignin",
                table: "PE_ContentManage_SiteContentManageConfig");

            migrationBuilder.DropColumn(
                name: "EnableUserContribute",
                table: "PE_ContentManage_SiteContentManageConfig");

            migrationBuilder.DropColumn(
                name: "EnabledRelatedPhotos",
                table: "PE_ContentManage_SiteContentManageConfig");

            migrationBuilder.DropColumn(
                name: "EnabledRemuneration",
                table: "PE_ContentManage_SiteContentManageConfig");

            migrationBuilder.DropColumn(
                name: "ShareImageType",
                table: "PE_ContentManage_SiteContentManageConfig");

            migrationBuilder.DropColumn(
                name: "PushState",
                table: "PE_ContentManage_PublicInformation");

            migrationBuilder.DropColumn(
                name: "Remuneration",
                table: "PE_ContentManage_PublicInformation");

            migrationBuilder.DropColumn(
                name: "RemunerationStatus",
                table: "PE_ContentManage_PublicInformation");

            migrationBuilder.DropColumn(
                name: "TimedApproveWaitTime",
                table: "PE_ContentManage_PublicInformation");

            migrationBuilder.DropColumn(
                name: "PushState",
                table: "PE_ContentManage_Photo");

            migrationBuilder.DropColumn(
                name: "Remuneration",
                table: "PE_ContentManage_Photo");

            migrationBuilder.DropColumn(
                name: "RemunerationStatus",
                table: "PE_ContentManage_Photo");

            migrationBuilder.DropColumn(
                name: "TimedApproveWaitTime",
                table: "PE_ContentManage_Photo");

            // Apart from the five content tables and the site config table, NodeCollectRelation,
            // Node, ContentMold and ArticleImportHistory also lose columns here, and Node loses
            // five.
            migrationBuilder.DropColumn(
                name: "IsAutoPush",
                table: "PE_ContentManage_NodeCollectRelation");

            migrationBuilder.DropColumn(
                name: "DefaultEnabledContentComment",
                table: "PE_ContentManage_Node");

            migrationBuilder.DropColumn(
                name: "IsCloseSensitiveInformationFiltering",
                table: "PE_ContentManage_Node");

            migrationBuilder.DropColumn(
                name: "IsStudyNode",
                table: "PE_ContentManage_Node");

            migrationBuilder.DropColumn(
                name: "StudyNodeDefaultTime",
                table: "PE_ContentManage_Node");

            migrationBuilder.DropColumn(
                name: "UserContributeAutoApprove",
                table: "PE_ContentManage_Node");

            // This flag is removed after the AllowCrossMoldPushTargetContentMold table, which was
            // dropped at the top of Down.
            migrationBuilder.DropColumn(
                name: "AllowCrossMoldPush",
                table: "PE_ContentManage_ContentMold");

            migrationBuilder.DropColumn(
                name: "PushState",
                table: "PE_ContentManage_Content");

            migrationBuilder.DropColumn(
                name: "Remuneration",
                table: "PE_ContentManage_Content");

            migrationBuilder.DropColumn(
                name: "RemunerationStatus",
                table: "PE_ContentManage_Content");

            migrationBuilder.DropColumn(
                name: "TimedApproveWaitTime",
                table: "PE_ContentManage_Content");

            // Only OperationType goes at this point. OperationResult is still needed for its
            // rename to ImportStatus near the end, and OperationTime is still the source for the
            // ImportTime copy.
            migrationBuilder.DropColumn(
                name: "OperationType",
                table: "PE_ContentManage_ArticleImportHistory");

            // Article is the only content table that also loses IsStudyMaterial and
            // StudyMaterialTime, on top of the four shared columns.
            migrationBuilder.DropColumn(
                name: "IsStudyMaterial",
                table: "PE_ContentManage_Article");

            migrationBuilder.DropColumn(
                name: "PushState",
                table: "PE_ContentManage_Article");

            migrationBuilder.DropColumn(
                name: "Remuneration",
                table: "PE_ContentManage_Article");

            migrationBuilder.DropColumn(
                name: "RemunerationStatus",
                table: "PE_ContentManage_Article");

            migrationBuilder.DropColumn(
                name: "StudyMaterialTime",
                table: "PE_ContentManage_Article");

            migrationBuilder.DropColumn(
                name: "TimedApproveWaitTime",
                table: "PE_ContentManage_Article");

            // VideoUrl narrows to nvarchar(1000) from an old length recorded as int.MaxValue. SQL
            // Server stops the ALTER with a truncation error if any stored value is longer than
            // 1000 characters, so such rows have to be shortened or cleared before this step can
            // succeed.
            migrationBuilder.AlterColumn<string>(
                name: "VideoUrl",
                table: "PE_ContentManage_Video",
                type: "nvarchar(1000)",
                maxLength: 1000,
                nullable: true,
                comment: "视频地址",
                oldClrType: typeof(string),
                oldMaxLength: int.MaxValue,
                oldNullable: true,
                oldComment: "视频地址");

            // The type stays int and non-null on both sides, and only the column comment text
            // differs. The SQL Server provider keeps that comment as an extended property, so the
            // column definition and its rows are left as they are. The other HistoryId alterations
            // work the same way.
            migrationBuilder.AlterColumn<int>(
                name: "HistoryId",
                table: "PE_ContentManage_Video",
                type: "int",
                nullable: false,
                comment: "原数据库节点Id",
                oldClrType: typeof(int),
                oldComment: "原数据库信息Id");

            migrationBuilder.AlterColumn<int>(
                name: "HistoryId",
                table: "PE_ContentManage_PublicInformation",
                type: "int",
                nullable: false,
                comment: "原数据库节点Id",
                oldClrType: typeof(int),
                oldComment: "原数据库信息Id");

            migrationBuilder.AlterColumn<int>(
                name: "HistoryId",
                table: "PE_ContentManage_Photo",
                type: "int",
                nullable: false,
                comment: "原数据库节点Id",
                oldClrType: typeof(int),
                oldComment: "原数据库信息Id");

            // DepartmentId stays a nullable int; only its stored comment is replaced.
            migrationBuilder.AlterColumn<int>(
                name: "DepartmentId",
                table: "PE_ContentManage_Node",
                type: "int",
                nullable: true,
                comment: "发文部门",
                oldClrType: typeof(int),
                oldNullable: true,
                oldComment: "默认发文部门");

            // ImportTime is added as NOT NULL, so every existing row needs a value, and the
            // default is DateTime.MinValue. datetime2 can hold year 1, which the older datetime
            // type cannot. Rows keep this default unless the copy from OperationTime below
            // replaces it.
            migrationBuilder.AddColumn<System.DateTime>(
                name: "ImportTime",
                table: "PE_ContentManage_ArticleImportHistory",
                type: "datetime2",
                nullable: false,
                defaultValue: new System.DateTime(1, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Unspecified),
                comment: "导入时间");

            migrationBuilder.AlterColumn<int>(
                name: "HistoryId",
                table: "PE_ContentManage_Article",
                type: "int",
                nullable: false,
                comment: "原数据库节点Id",
                oldClrType: typeof(int),
                oldComment: "原数据库信息Id");

            // EF Core issues each rename through sp_rename, which keeps the column's data and
            // type. The index on SourceType for each table has already been dropped above.
            migrationBuilder.RenameColumn(
                name: "SourceType",
                table: "PE_ContentManage_Article",
                newName: "SendType");

            migrationBuilder.RenameColumn(
                name: "SourceType",
                table: "PE_ContentManage_Content",
                newName: "SendType");

            migrationBuilder.RenameColumn(
                name: "SourceType",
                table: "PE_ContentManage_PublicInformation",
                newName: "SendType");

            migrationBuilder.RenameColumn(
                name: "SourceType",
                table: "PE_ContentManage_Photo",
                newName: "SendType");

            migrationBuilder.RenameColumn(
                name: "SourceType",
                table: "PE_ContentManage_Video",
                newName: "SendType");

            // Only the name changes, so the stored results carry over unchanged into ImportStatus.
            migrationBuilder.RenameColumn(
                name: "OperationResult",
                table: "PE_ContentManage_ArticleImportHistory",
                newName: "ImportStatus");

            // This step must come after ImportTime is added and before OperationTime is dropped,
            // because it reads one column and writes the other. A row whose OperationTime is 12:00
            // on some day gets that ImportTime. A row whose OperationTime is null is skipped by
            // the WHERE clause and keeps ImportTime at DateTime.MinValue.
            migrationBuilder.Sql("UPDATE [PE_ContentManage_ArticleImportHistory] SET [ImportTime] = [OperationTime] WHERE [OperationTime] IS NOT NULL");

            // OperationTime is dropped last, once its values sit in ImportTime. Dropping it any
            // earlier would lose every import timestamp.
            migrationBuilder.DropColumn(
                name: "OperationTime",
                table: "PE_ContentManage_ArticleImportHistory");
        }

        /// <summary>
        /// Each config object comes from BaseConfig&lt;T&gt;.Instance, is changed in place and is
        /// saved once after all its fields are set. Any further field therefore has to be set
        /// before the matching Save call. Nothing in the shown code calls this method.
        /// </summary>
        private void UpdateConfig()
        {

            var config = Foundation.Config.BaseConfig<Models.ContentManageConfig>.Instance;
            // Upload settings for the default share image. FileSingleSizeLimit 3145728 is 3 ×
            // 1048576. Its path rule ends in {Guid}, while both archive rules below end in
            // {Random}.
            var contentDefaultShareImageUploadConfig = new Foundation.Upload.UploadImageConfig
            {
                EnableUpload = true, //是否启用上传
                FileSingleSizeLimit = 3145728, //文件上传大小限制
                Extensions = "bmp,gif,jpg,jpeg,png", //文件上传格式限制
                UploadPathRule = "{SiteIdentifier}/ContentManage/Share/image/{Year}/{Month}/{Day}/{Guid}", //文件上传路径规则。支持目录，和变量{Year}、{Month}、{Day}、{Hour}、{Minute}、{Second}、{Timestamp}、{Random}、{Guid}、{RawFileName}、{ModuleIdentifier}，如“/temp/{Year}/{Month}/{Day}/{Guid}”
                EnableWatermark = false, //是否启用水印
                ScaleWidth = 0, //缩放宽度 为0时则不生成缩略图
                ScaleHeight = 0, //缩放高度 为0时则不生成缩略图
                HoldOriginal = false, //是否保存原图
                Precompression = false //是否预压缩
            };

            // The assignment replaces whatever upload config object the instance held before,
            // rather than merging settings into it.
            config.ContentDefaultShareImageUploadConfig = contentDefaultShareImageUploadConfig; //内容默认共享缩略图上传配置

            config.PushToMainSiteApproveAllowCancel = false;
            config.PushToMainSiteApproveAllowModify = false;

            config.TimedPublishCycleConfiguration = 10;

            config.TimedPublishCycleConfiguration = 10;


            //以下为公文交换预留配置
            var archiveFileUrlUploadConfig = new Foundation.Upload.UploadFileConfig
            {
                EnableUpload = true, //是否启用上传
                FileSingleSizeLimit = 20971520, //文件上传大小限制
                Extensions = "rar,doc,docx,ppt,pptx,xls,xlsx,gif,jpg,png,pdf", //文件上传格式限制
                UploadPathRule = "{SiteIdentifier}/ContentManage/Archive/File/{Year}/{Month}/{Day}/{Random}", //文件上传路径规则。支持目录，和变量{Year}、{Month}、{Day}、{Hour}、{Minute}、{Second}、{Timestamp}、{Random}、{Guid}、{RawFileName}、{ModuleIdentifier}，如“/temp/{Year}/{Month}/{Day}/{Guid}”
            };

            config.ArchiveFileUrlUploadConfig = archiveFileUrlUploadConfig; //公文正文上传配置


            // The link-attachment rule uses the same path rule as the archive body files above, so
            // both land in the same directory tree. Its limit is ten times larger: 209715200 is
            // 200 × 1048576, against 20971520, which is 20 × 1048576. Its extension list is also
            // wider and adds txt, bmp and video formats such as mp4, avi and mkv.
            var archiveLinkUrlUrlUploadConfig = new Foundation.Upload.UploadFileConfig
            {
                EnableUpload = true, //是否启用上传
                FileSingleSizeLimit = 209715200, //文件上传大小限制
                Extensions = "rar,doc,docx,ppt,pptx,xls,xlsx,txt,png,jpg,gif,bmp,wmv,rm,rmvb,3gp,mp4,avi,mkv,flv", //文件上传格式限制
                UploadPathRule = "{SiteIdentifier}/ContentManage/Archive/File/{Year}/{Month}/{Day}/{Random}", //文件上传路径规则。支持目录，和变量{Year}、{Month}、{Day}、{Hour}、{Minute}、{Second}、{Timestamp}、{Random}、{Guid}、{RawFileName}、{ModuleIdentifier}，如“/temp/{Year}/{Month}/{Day}/{Guid}”
            };

            config.ArchiveLinkUrlUrlUploadConfig = archiveLinkUrlUrlUploadConfig; //公文相关链接附件上传配置

            // Serial number length and number rule are set together here, and the rule's
            // placeholders are described in the comment that follows.
            config.ArchiveFileNumberSerialNumberLength = 4; //公文流水号位数
            //公文文号 {Year}年 {DepartmentId}部门流水号，{SiteIdentifier}站点标识，{ConfidentialityPeriodId}保密期限Id，{FileBox}卷宗（FileBoxSerialNumber）
            config.ArchiveFileNumberRule = "{Year}-{DepartmentId}-{ConfidentialityPeriodId}-{FileBox}-";
            config.ArchivePasswordLength = 4;

            // Save is called once, after every ContentManageConfig field above has been set.
            config.Save();



            // The notice settings belong to a separate config type with its own singleton instance
            // and its own Save call below.
            var contentcofnig = Foundation.Config.BaseConfig<Models.ContentNoticeConfig>.Instance;

            var approveNoticeRemindConfig = new Models.ApproveNoticeRemindConfig()
            {
                EnabledMailNotice = true,
                MailNoticeTemplate = "<p>亲爱的{UserName}：</p><p>\u00A0 \u00A0 \u00A0 \u00A0 您好！非常高兴的通知您：您在本站的投稿《{Title}》已经被我们采用了！感谢您对我们的支持和认可，希望您再接再厉，为我们提供更多优质稿件！</p><p>\u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 {SiteName}\u3000{Editor}</p><p>\u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 {YEAR}年{MM}月{HH}日</p><p><br/></p>",
                EnabledMessageNotice = true,
                MessageNoticeTemplate = "<p>亲爱的{UserName}：</p><p>\u00A0 \u00A0 \u00A0 \u00A0 您好！非常高兴的通知您：您在本站的投稿《{Title}》已经被我们采用了！感谢您对我们的支持和认可，希望您再接再厉，为我们提供更多优质稿件！</p><p>\u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0{SiteName}\u3000{Editor}</p><p>\u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0{YEAR}年{MM}月{HH}日</p><p><br/></p>",
                EnabledPhoneMessageNotice = true,
                PhoneMessageNoticeTemplate = "亲爱的{UserName}，您好！非常高兴的通知您：您在本站的投稿《{Title}》已经被我们采用了！感谢您对我们的支持和认可，希望您再接再厉，为我们提供更多优质稿件！",
                EnabledPushMessageNotice = false
            };

            // The whole ApproveNoticeRemindConfig object is replaced, so any earlier template or
            // channel switch on the instance is overwritten.
            contentcofnig.ApproveNoticeRemindConfig = approveNoticeRemindConfig;


            // Rejection notices use the same channel switches and the same HTML and plain-text
            // split. They add an {Opinion} placeholder inside the quoted reason, and use
            // ideographic spaces for most of the signature indent.
            var notApproveNoticeRemindConfig = new Models.NotApproveNoticeRemindConfig()
            {
                EnabledMailNotice = true,
                MailNoticeTemplate = "<p>亲爱的{UserName}：</p><p><br/></p><p>\u3000\u3000您好！非常抱歉的通知您：您在本站的投稿《{Title}》因为“{Opinion}”原因，没有被我们采用。点此查阅稿件内容及退稿意见。</p><p><br/></p><p>\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u00A0 \u00A0 \u00A0\u3000\u3000{SiteName}\u3000{Editor}</p><p><br/></p><p>\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u3000\u3000{YEAR}年{MM}月{HH}日</p>",
                EnabledMessageNotice = true,
                MessageNoticeTemplate = "<p>亲爱的{UserName}：</p><p><br/></p><p>\u3000\u3000您好！非常抱歉的通知您：您在本站的投稿《{Title}》因为“{Opinion}”原因，没有被我们采用。点此查阅稿件内容及退稿意见。</p><p><br/></p><p>\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u00A0 \u00A0 \u00A0\u3000\u3000{SiteName}\u3000{Editor}</p><p><br/></p><p>\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u3000\u3000{YEAR}年{MM}月{HH}日</p>",
                EnabledPhoneMessageNotice = true,
                PhoneMessageNoticeTemplate = "亲爱的{UserName}，您好！非常抱歉的通知您：您在本站的投稿《{Title}》因为“{Opinion}”原因，没有被我们采用。",
                EnabledPushMessageNotice = false
            };

            contentcofnig.NotApproveNoticeRemindConfig = notApproveNoticeRemindConfig;

            // The three members are combined with bitwise OR so one field holds short-message,
            // phone-message and e-mail notification at once. This works only if each member has
            // its own distinct bit value.
            contentcofnig.NotificationType = Models.NotificationType.ShortMessage | Models.NotificationType.PhoneMessage | Models.NotificationType.EmailNotification;

            // This save runs after config.Save, so if this call throws, the content-management
            // settings saved above are not undone by this method.
            contentcofnig.Save();
        }
    }
}
