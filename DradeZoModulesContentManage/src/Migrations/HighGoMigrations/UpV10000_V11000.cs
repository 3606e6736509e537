/*
 * Rolls back the content-manage schema in a PostgreSQL-style database (column types are written as
 * character varying and integer), and also holds a helper that writes default settings for the
 * content module and its notices. Down undoes one version step: it drops new tables, indexes and
 * columns, shrinks and re-comments some columns, and renames SourceType and the import-history
 * columns back. The Entity Framework Core migration runner calls Down when the schema is rolled
 * back. UpdateConfig works apart from the schema. It fills the shared ContentManageConfig and
 * ContentNoticeConfig instances with upload limits, archive numbering rules and approval notice
 * templates, and saves each after its values are set.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using DradeZo.Foundation.Upload;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Migrations.HighGoMigrations
{
    public partial class UpV10000_V11000 : Migration
    {
        /// <summary>
        /// Rolls the schema back in this order: drop the archive and lookup tables, drop indexes on
        /// columns that are about to change, drop the added columns, restore earlier column sizes
        /// and comments, then bring back the SendType name, its indexes and the other old column
        /// names. Data in every dropped table and column is lost and cannot be recovered by running
        /// Up again.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Tables are dropped first so that no later step touches them. The archive audit,
            // history and opinion tables go before PE_ContentManage_Archive, and the archive table
            // goes before its category and lookup tables. That is the order needed if foreign keys
            // point from the former to the latter.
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

            migrationBuilder.DropTable(
                name: "PE_ContentManage_Archive");

            migrationBuilder.DropTable(
                name: "PE_ContentManage_ArchiveCategory");

            // The lookup tables dropped from here on are not referenced again anywhere in this
            // method. No later step depends on them still existing.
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

            // Each SourceType index is dropped even though its column survives. After the rename
            // further down, the index would still carry the SourceType name, so it is replaced by
            // a matching SendType index once the column has been renamed.
            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Video_SourceType",
                table: "PE_ContentManage_Video");

            // The TimedApproveWaitTime indexes are removed before their columns. When the
            // DropColumn calls below run, no index still depends on those columns.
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

            // The same four columns (PushState, Remuneration, RemunerationStatus,
            // TimedApproveWaitTime) are dropped from Video, PublicInformation, Photo, Content and
            // Article, and any values stored in them are discarded. Article also loses
            // IsStudyMaterial and StudyMaterialTime.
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

            // Seven columns are removed from the site configuration table. After rollback,
            // per-site values for share images, image download handling, sign-in, user
            // contributions, related photos and remuneration are gone from the table.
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

            // NodeCollectRelation loses only IsAutoPush. The five Node columns that follow include
            // both study-node settings.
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

            // AllowCrossMoldPush on ContentMold goes here. Its companion table,
            // AllowCrossMoldPushTargetContentMold, was already dropped at the start of the method.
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

            // Only OperationType is dropped from ArticleImportHistory. OperationResult and
            // OperationTime in the same table are kept and renamed at the very end, so their data
            // survives the rollback under the ImportStatus and ImportTime names.
            migrationBuilder.DropColumn(
                name: "OperationType",
                table: "PE_ContentManage_ArticleImportHistory");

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

            // VideoUrl shrinks from 8000 to character varying(1000). In a PostgreSQL-style
            // database, any stored URL longer than 1000 characters makes this type change fail,
            // which aborts the rest of the rollback. Nullability and the column comment are
            // unchanged.
            migrationBuilder.AlterColumn<string>(
                name: "VideoUrl",
                table: "PE_ContentManage_Video",
                type: "character varying(1000)",
                maxLength: 1000,
                nullable: true,
                comment: "视频地址",
                oldClrType: typeof(string),
                oldMaxLength: 8000,
                oldNullable: true,
                oldComment: "视频地址");

            // This is a comment-only change: the type stays integer and the column stays nullable
            // on both sides, so only the column comment goes back to its earlier text. The same
            // holds for every TargetMoldType and HistoryId call below.
            migrationBuilder.AlterColumn<int>(
                name: "TargetMoldType",
                table: "PE_ContentManage_Video",
                type: "integer",
                nullable: true,
                comment: "目标内容的内容模型",
                oldClrType: typeof(int),
                oldNullable: true,
                oldComment: "源内容的内容模型");

            // HistoryId keeps nullable: false, and oldNullable is left at its default of false. No
            // NOT NULL change is issued, so existing rows are not checked or rewritten.
            migrationBuilder.AlterColumn<int>(
                name: "HistoryId",
                table: "PE_ContentManage_Video",
                type: "integer",
                nullable: false,
                comment: "原数据库节点Id",
                oldClrType: typeof(int),
                oldComment: "原数据库信息Id");

            migrationBuilder.AlterColumn<int>(
                name: "TargetMoldType",
                table: "PE_ContentManage_PublicInformation",
                type: "integer",
                nullable: true,
                comment: "目标内容的内容模型",
                oldClrType: typeof(int),
                oldNullable: true,
                oldComment: "源内容的内容模型");

            migrationBuilder.AlterColumn<int>(
                name: "HistoryId",
                table: "PE_ContentManage_PublicInformation",
                type: "integer",
                nullable: false,
                comment: "原数据库节点Id",
                oldClrType: typeof(int),
                oldComment: "原数据库信息Id");

            migrationBuilder.AlterColumn<int>(
                name: "TargetMoldType",
                table: "PE_ContentManage_Photo",
                type: "integer",
                nullable: true,
                comment: "目标内容的内容模型",
                oldClrType: typeof(int),
                oldNullable: true,
                oldComment: "源内容的内容模型");

            migrationBuilder.AlterColumn<int>(
                name: "HistoryId",
                table: "PE_ContentManage_Photo",
                type: "integer",
                nullable: false,
                comment: "原数据库节点Id",
                oldClrType: typeof(int),
                oldComment: "原数据库信息Id");

            // Node.DepartmentId likewise changes only its comment; its type and nullability stay
            // the same.
            migrationBuilder.AlterColumn<int>(
                name: "DepartmentId",
                table: "PE_ContentManage_Node",
                type: "integer",
                nullable: true,
                comment: "发文部门",
                oldClrType: typeof(int),
                oldNullable: true,
                oldComment: "默认发文部门");

            migrationBuilder.AlterColumn<int>(
                name: "TargetMoldType",
                table: "PE_ContentManage_Content",
                type: "integer",
                nullable: true,
                comment: "目标内容的内容模型",
                oldClrType: typeof(int),
                oldNullable: true,
                oldComment: "源内容的内容模型");

            migrationBuilder.AlterColumn<int>(
                name: "TargetMoldType",
                table: "PE_ContentManage_Article",
                type: "integer",
                nullable: true,
                comment: "目标内容的内容模型",
                oldClrType: typeof(int),
                oldNullable: true,
                oldComment: "源内容的内容模型");

            migrationBuilder.AlterColumn<int>(
                name: "HistoryId",
                table: "PE_ContentManage_Article",
                type: "integer",
                nullable: false,
                comment: "原数据库节点Id",
                oldClrType: typeof(int),
                oldComment: "原数据库信息Id");

            // The renames run after the SourceType indexes were dropped and before the SendType
            // indexes are created. The CreateIndex calls below name the SendType column, which
            // exists only once these renames have run. Renaming keeps the stored values.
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

            // The recreated indexes are non-unique, single-column indexes, because CreateIndex
            // defaults to unique: false when no flag is passed.
            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Video_SendType",
                table: "PE_ContentManage_Video",
                column: "SendType");

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_PublicInformation_SendType",
                table: "PE_ContentManage_PublicInformation",
                column: "SendType");

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Photo_SendType",
                table: "PE_ContentManage_Photo",
                column: "SendType");

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Content_SendType",
                table: "PE_ContentManage_Content",
                column: "SendType");

            migrationBuilder.CreateIndex(
                name: "IX_PE_ContentManage_Article_SendType",
                table: "PE_ContentManage_Article",
                column: "SendType");

            // These two renames come last and involve no index in this method. With OperationType
            // already dropped above, ArticleImportHistory ends with ImportStatus and ImportTime.
            migrationBuilder.RenameColumn(
                name: "OperationResult",
                table: "PE_ContentManage_ArticleImportHistory",
                newName: "ImportStatus");

            migrationBuilder.RenameColumn(
                name: "OperationTime",
                table: "PE_ContentManage_ArticleImportHistory",
                newName: "ImportTime");
        }

        /// <summary>
        /// Writes one fixed set of defaults into the content module configuration and the notice
        /// configuration, saving each once. It uses no migrationBuilder and makes no schema change;
        /// it depends only on the two Instance objects and their Save methods. Calling it twice
        /// writes the same values again.
        /// </summary>
        private void UpdateConfig()
        {
            // Settings are assigned onto the object returned by Instance and persisted only by the
            // Save call after the archive rules. Properties not assigned here stay as they are on
            // that object.
            var contentManageConfig = ContentManageConfig.Instance;
            // For share images, 3 * 1024 * 1024 = 3,145,728 bytes, so a 3 MB file is the largest
            // single upload. The extensions form a comma-separated list, and the path rule is
            // built from placeholders such as {SiteIdentifier}, {Year} and {Guid}. Scale width and
            // height are 0, and watermarking, keeping the original and precompression are all
            // switched off.
            var uploadImageConfig = new UploadImageConfig
            {
                EnableUpload = true,
                FileSingleSizeLimit = 3 * 1024 * 1024,
                Extensions = "bmp,gif,jpg,jpeg,png",
                UploadPathRule = "{SiteIdentifier}/ContentManage/Share/image/{Year}/{Month}/{Day}/{Guid}",
                ScaleWidth = 0,
                ScaleHeight = 0,
                EnableWatermark = false,
                HoldOriginal = false,
                Precompression = false
            };

            // The share-image upload settings are attached here, and both push-to-main-site
            // approval options are then turned off.
            contentManageConfig.ContentDefaultShareImageUploadConfig = uploadImageConfig;
            contentManageConfig.PushToMainSiteApproveAllowCancel = false;
            contentManageConfig.PushToMainSiteApproveAllowModify = false;

            contentManageConfig.TimedPublishCycleConfiguration = 10;
            contentManageConfig.TimedPublishCycleConfiguration = 10;

            // 20971520 = 20 * 1024 * 1024 bytes, a 20 MB cap per archive file. Accepted types are
            // office documents, PDF, three image types and rar.
            var archiveFileUrlUploadConfig = new UploadFileConfig
            {
                EnableUpload = true,
                FileSingleSizeLimit = 20971520,
                Extensions = "rar,doc,docx,ppt,pptx,xls,xlsx,gif,jpg,png,pdf",
                UploadPathRule = "{SiteIdentifier}/ContentManage/Archive/File/{Year}/{Month}/{Day}/{Random}"
            };
            contentManageConfig.ArchiveFileUrlUploadConfig = archiveFileUrlUploadConfig;
            // 209715200 = 200 * 1024 * 1024 bytes, ten times the file cap above. The extension
            // list adds txt, bmp and several video formats. Both archive upload configs use the
            // same path rule ending in {Random}.
            var archiveLinkUrlUrlUploadConfig = new UploadFileConfig
            {
                EnableUpload = true,
                FileSingleSizeLimit = 209715200,
                Extensions = "rar,doc,docx,ppt,pptx,xls,xlsx,txt,png,jpg,gif,bmp,wmv,rm,rmvb,3gp,mp4,avi,mkv,flv",
                UploadPathRule = "{SiteIdentifier}/ContentManage/Archive/File/{Year}/{Month}/{Day}/{Random}"
            };
            contentManageConfig.ArchiveLinkUrlUrlUploadConfig = archiveLinkUrlUrlUploadConfig;
            // The archive number rule fills {Year}, {DepartmentId}, {ConfidentialityPeriodId} and
            // {FileBox} and ends with a hyphen. The serial number length and the archive password
            // length are both set to 4.
            contentManageConfig.ArchiveFileNumberSerialNumberLength = 4;
            contentManageConfig.ArchiveFileNumberRule = "{Year}-{DepartmentId}-{ConfidentialityPeriodId}-{FileBox}-";
            contentManageConfig.ArchivePasswordLength = 4;

            // The content module settings are saved before any notice setting is touched. If
            // building or saving the notice config fails afterwards, this Save has already run.
            contentManageConfig.Save();
            var contentNoticeConfig = ContentNoticeConfig.Instance;
            var approveNoticeRemindConfig = new ApproveNoticeRemindConfig
            {
                EnabledMailNotice = true,
                MailNoticeTemplate = "<p>亲爱的{UserName}：</p><p>\u00A0 \u00A0 \u00A0 \u00A0 您好！非常高兴的通知您：您在本站的投稿《{Title}》已经被我们采用了！感谢您对我们的支持和认可，希望您再接再厉，为我们提供更多优质稿件！</p><p>\u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 {SiteName}\u3000{Editor}</p><p>\u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 {YEAR}年{MM}月{HH}日</p><p><br/></p>",
                EnabledMessageNotice = true,
                MessageNoticeTemplate = "<p>亲爱的{UserName}：</p><p>\u00A0 \u00A0 \u00A0 \u00A0 您好！非常高兴的通知您：您在本站的投稿《{Title}》已经被我们采用了！感谢您对我们的支持和认可，希望您再接再厉，为我们提供更多优质稿件！</p><p>\u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0{SiteName}\u3000{Editor}</p><p>\u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0{YEAR}年{MM}月{HH}日</p><p><br/></p>",
                EnabledPhoneMessageNotice = true,
                PhoneMessageNoticeTemplate = "亲爱的{UserName}，您好！非常高兴的通知您：您在本站的投稿《{Title}》已经被我们采用了！感谢您对我们的支持和认可，希望您再接再厉，为我们提供更多优质稿件！",
                EnabledPushMessageNotice = false
            };
            contentNoticeConfig.ApproveNoticeRemindConfig = approveNoticeRemindConfig;

            // The rejection notice follows the same channel layout as the approval notice. It adds
            // {Opinion} to all three templates so the recipient sees the reason entered for the
            // rejection. Push notices again stay off.
            var notApproveNoticeRemindConfig = new NotApproveNoticeRemindConfig
            {
                EnabledMailNotice = true,
                MailNoticeTemplate = "<p>亲爱的{UserName}：</p><p><br/></p><p>\u3000\u3000您好！非常抱歉的通知您：您在本站的投稿《{Title}》因为“{Opinion}”原因，没有被我们采用。点此查阅稿件内容及退稿意见。</p><p><br/></p><p>\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u00A0 \u00A0 \u00A0\u3000\u3000{SiteName}\u3000{Editor}</p><p><br/></p><p>\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u3000\u3000{YEAR}年{MM}月{HH}日</p>",
                EnabledMessageNotice = true,
                MessageNoticeTemplate = "<p>亲爱的{UserName}：</p><p><br/></p><p>\u3000\u3000您好！非常抱歉的通知您：您在本站的投稿《{Title}》因为“{Opinion}”原因，没有被我们采用。点此查阅稿件内容及退稿意见。</p><p><br/></p><p>\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u00A0 \u00A0 \u00A0\u3000\u3000{SiteName}\u3000{Editor}</p><p><br/></p><p>\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u3000\u3000{YEAR}年{MM}月{HH}日</p>",
                EnabledPhoneMessageNotice = true,
                PhoneMessageNoticeTemplate = "亲爱的{UserName}，您好！非常抱歉的通知您：您在本站的投稿《{Title}》因为“{Opinion}”原因，没有被我们采用。",
                EnabledPushMessageNotice = false
            };
            // Both template objects are attached before the single Save below, so they are
            // persisted together.
            contentNoticeConfig.NotApproveNoticeRemindConfig = notApproveNoticeRemindConfig;

            // The NotificationType values are combined with bitwise OR, so the property holds the
            // ShortMessage, PhoneMessage and EmailNotification channels at once. This relies on
            // those enum members occupying separate bits.
            contentNoticeConfig.NotificationType = NotificationType.ShortMessage | NotificationType.PhoneMessage | NotificationType.EmailNotification;
            // This is the second and last Save in the method, and it persists the notice settings
            // assigned above.
            contentNoticeConfig.Save();
        }
    }
}
