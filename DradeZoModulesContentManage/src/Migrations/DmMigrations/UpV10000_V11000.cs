/*
 * Rolls back a schema upgrade of the content-management tables and holds a helper that writes
 * default values into two shared settings objects. Down works in four phases whose order matters:
 * it drops whole tables, then indexes, then columns, and finally changes sizes and comments,
 * renames columns and rebuilds indexes. UpdateConfig fills ContentManageConfig and
 * ContentNoticeConfig through their shared Instance objects, replacing upload rules, archive
 * numbering settings and notice templates, and saves each object once its edits are done. Indexes
 * are dropped before their columns, and columns are renamed before new indexes name them, so each
 * statement points at something that still exists.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DradeZo.Modules.ContentManage.Migrations.DmMigrations
{
    public partial class UpV10000_V11000 : Migration
    {
        /// <summary>
        /// Reverts the upgrade: drops the new tables, indexes and columns, then restores column
        /// sizes, comments, names and indexes. Data held in the dropped tables and columns is lost,
        /// and nothing here copies it out first.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            //删除表
            migrationBuilder.DropTable("PE_ContentManage_AllowCrossMoldPushTargetContentMold");
            // Each DropTable removes the table and every row in it. The names must match the
            // tables the upgrade created exactly, because the database reports an error for a
            // table that does not exist.
            migrationBuilder.DropTable("PE_ContentManage_ArchiveAuditProcessNotApproveOpinion");
            migrationBuilder.DropTable("PE_ContentManage_ArchiveAuditRecord");
            migrationBuilder.DropTable("PE_ContentManage_ArchiveHistory");
            migrationBuilder.DropTable("PE_ContentManage_ArchiveNotApproveOpinion");
            migrationBuilder.DropTable("PE_ContentManage_Archive");
            migrationBuilder.DropTable("PE_ContentManage_ArchiveCategory");
            migrationBuilder.DropTable("PE_ContentManage_ConfidentialityLevel");
            migrationBuilder.DropTable("PE_ContentManage_ConfidentialityPeriod");
            migrationBuilder.DropTable("PE_ContentManage_EmergencyLevel");
            migrationBuilder.DropTable("PE_ContentManage_FileCategory");
            migrationBuilder.DropTable("PE_ContentManage_UndertakeOffice");

            //删除索引
            migrationBuilder.DropIndex("IX_PE_ContentManage_Video_SourceType", "PE_ContentManage_Video");
            // Both indexes on each content table go first: TimedApproveWaitTime is dropped further
            // down and SourceType is renamed, and the index on the renamed column is rebuilt later
            // under the SendType name.
            migrationBuilder.DropIndex("IX_PE_ContentManage_Video_TimedApproveWaitTime", "PE_ContentManage_Video");
            migrationBuilder.DropIndex("IX_PE_ContentManage_PublicInformation_SourceType", "PE_ContentManage_PublicInformation");
            migrationBuilder.DropIndex("IX_PE_ContentManage_PublicInformation_TimedApproveWaitTime", "PE_ContentManage_PublicInformation");
            migrationBuilder.DropIndex("IX_PE_ContentManage_Photo_SourceType", "PE_ContentManage_Photo");
            migrationBuilder.DropIndex("IX_PE_ContentManage_Photo_TimedApproveWaitTime", "PE_ContentManage_Photo");
            migrationBuilder.DropIndex("IX_PE_ContentManage_Content_SourceType", "PE_ContentManage_Content");
            migrationBuilder.DropIndex("IX_PE_ContentManage_Content_TimedApproveWaitTime", "PE_ContentManage_Content");
            migrationBuilder.DropIndex("IX_PE_ContentManage_Article_SourceType", "PE_ContentManage_Article");
            migrationBuilder.DropIndex("IX_PE_ContentManage_Article_TimedApproveWaitTime", "PE_ContentManage_Article");
            // Only the index is removed here. The UserMoldId column on PE_Common_User is not
            // touched anywhere in this method.
            migrationBuilder.DropIndex("IX_PE_Common_User_UserMoldId", "PE_Common_User");

            //删除字段
            migrationBuilder.DropColumn("PushState", "PE_ContentManage_Video");
            // Video, PublicInformation, Photo and Content each lose the same four columns:
            // PushState, Remuneration, RemunerationStatus and TimedApproveWaitTime. Article loses
            // those four plus IsStudyMaterial and StudyMaterialTime. Keep these groups in step if
            // one content table gains or loses a column.
            migrationBuilder.DropColumn("Remuneration", "PE_ContentManage_Video");
            migrationBuilder.DropColumn("RemunerationStatus", "PE_ContentManage_Video");
            // This column can go only because its index was already dropped in the block above.
            migrationBuilder.DropColumn("TimedApproveWaitTime", "PE_ContentManage_Video");

            // Seven site-level settings columns come off the site configuration table. Any values
            // stored in them are gone after the rollback.
            migrationBuilder.DropColumn("DefaultShareImage", "PE_ContentManage_SiteContentManageConfig");
            migrationBuilder.DropColumn("DownloadImageExceptionHandle", "PE_ContentManage_SiteContentManageConfig");
            migrationBuilder.DropColumn("EnableSignin", "PE_ContentManage_SiteContentManageConfig");
            migrationBuilder.DropColumn("EnableUserContribute", "PE_ContentManage_SiteContentManageConfig");
            migrationBuilder.DropColumn("EnabledRelatedPhotos", "PE_ContentManage_SiteContentManageConfig");
            migrationBuilder.DropColumn("EnabledRemuneration", "PE_ContentManage_SiteContentManageConfig");
            migrationBuilder.DropColumn("ShareImageType", "PE_ContentManage_SiteContentManageConfig");

            migrationBuilder.DropColumn("PushState", "PE_ContentManage_PublicInformation");
            migrationBuilder.DropColumn("Remuneration", "PE_ContentManage_PublicInformation");
            migrationBuilder.DropColumn("RemunerationStatus", "PE_ContentManage_PublicInformation");
            migrationBuilder.DropColumn("TimedApproveWaitTime", "PE_ContentManage_PublicInformation");

            migrationBuilder.DropColumn("PushState", "PE_ContentManage_Photo");
            migrationBuilder.DropColumn("Remuneration", "PE_ContentManage_Photo");
            migrationBuilder.DropColumn("RemunerationStatus", "PE_ContentManage_Photo");
            migrationBuilder.DropColumn("TimedApproveWaitTime", "PE_ContentManage_Photo");

            // The per-relation auto-push flag is removed, along with the push-related columns
            // dropped on the content tables.
            migrationBuilder.DropColumn("IsAutoPush", "PE_ContentManage_NodeCollectRelation");

            // Five node-level options are dropped, including the study-node pair IsStudyNode and
            // StudyNodeDefaultTime. The pair matches the study-material columns removed from
            // Article below.
            migrationBuilder.DropColumn("DefaultEnabledContentComment", "PE_ContentManage_Node");
            migrationBuilder.DropColumn("IsCloseSensitiveInformationFiltering", "PE_ContentManage_Node");
            migrationBuilder.DropColumn("IsStudyNode", "PE_ContentManage_Node");
            migrationBuilder.DropColumn("StudyNodeDefaultTime", "PE_ContentManage_Node");
            migrationBuilder.DropColumn("UserContributeAutoApprove", "PE_ContentManage_Node");

            // The cross-mold push switch is dropped here. The table listing allowed target molds
            // was already removed at the top of the method.
            migrationBuilder.DropColumn("AllowCrossMoldPush", "PE_ContentManage_ContentMold");

            migrationBuilder.DropColumn("PushState", "PE_ContentManage_Content");
            migrationBuilder.DropColumn("Remuneration", "PE_ContentManage_Content");
            migrationBuilder.DropColumn("RemunerationStatus", "PE_ContentManage_Content");
            migrationBuilder.DropColumn("TimedApproveWaitTime", "PE_ContentManage_Content");

            // OperationType is dropped, while OperationResult and OperationTime on the same table
            // are renamed back further down, so their data is kept.
            migrationBuilder.DropColumn("OperationType", "PE_ContentManage_ArticleImportHistory");

            migrationBuilder.DropColumn("IsStudyMaterial", "PE_ContentManage_Article");
            migrationBuilder.DropColumn("PushState", "PE_ContentManage_Article");
            migrationBuilder.DropColumn("Remuneration", "PE_ContentManage_Article");
            migrationBuilder.DropColumn("RemunerationStatus", "PE_ContentManage_Article");
            migrationBuilder.DropColumn("StudyMaterialTime", "PE_ContentManage_Article");
            migrationBuilder.DropColumn("TimedApproveWaitTime", "PE_ContentManage_Article");

            // Shrinks VideoUrl from 8000 back to 1000 characters as NVARCHAR2(1000). The old and
            // new comment texts are the same, so only the size changes. The change needs every
            // stored URL to fit within 1000 characters.
            migrationBuilder.AlterColumn<string>(
                "VideoUrl",
                "PE_ContentManage_Video",
                type: "NVARCHAR2(1000)",
                nullable: true,
                maxLength: 1000,
                oldClrType: typeof(string),
                oldMaxLength: 8000,
                oldNullable: true,
                comment: "视频地址",
                oldComment: "视频地址");


            // HistoryId stays a non-null INT. Only the column comment is swapped back to its
            // earlier wording, and the same change is repeated below for PublicInformation, Photo
            // and Article.
            migrationBuilder.AlterColumn<int>(
                name: "HistoryId",
                table: "PE_ContentManage_Video",
                type: "INT",
                nullable: false,
                oldClrType: typeof(int),
                comment: "原数据库节点Id",
                oldComment: "原数据库信息Id");


            migrationBuilder.AlterColumn<int>(
                name: "HistoryId",
                table: "PE_ContentManage_PublicInformation",
                type: "INT",
                nullable: false,
                oldClrType: typeof(int),
                comment: "原数据库节点Id",
                oldComment: "原数据库信息Id");


            migrationBuilder.AlterColumn<int>(
                name: "HistoryId",
                table: "PE_ContentManage_Photo",
                type: "INT",
                nullable: false,
                oldClrType: typeof(int),
                comment: "原数据库节点Id",
                oldComment: "原数据库信息Id");


            // DepartmentId on Node stays a nullable INT. Only its column comment changes back.
            migrationBuilder.AlterColumn<int>(
                name: "DepartmentId",
                table: "PE_ContentManage_Node",
                type: "INT",
                nullable: true,
                oldClrType: typeof(int),
                oldNullable: true,
                comment: "发文部门",
                oldComment: "默认发文部门");


            migrationBuilder.AlterColumn<int>(
                name: "HistoryId",
                table: "PE_ContentManage_Article",
                type: "INT",
                nullable: false,
                oldClrType: typeof(int),
                comment: "原数据库节点Id",
                oldComment: "原数据库信息Id");

            // RenameColumn takes the current name, the table and the new name, so SourceType
            // becomes SendType on all five content tables. Unlike the drops above, a rename keeps
            // the stored values.
            migrationBuilder.RenameColumn("SourceType", "PE_ContentManage_Article", "SendType");
            migrationBuilder.RenameColumn("SourceType", "PE_ContentManage_Content", "SendType");
            migrationBuilder.RenameColumn("SourceType", "PE_ContentManage_PublicInformation", "SendType");
            migrationBuilder.RenameColumn("SourceType", "PE_ContentManage_Photo", "SendType");
            migrationBuilder.RenameColumn("SourceType", "PE_ContentManage_Video", "SendType");
            // Two import-history columns go back to ImportStatus and ImportTime. OperationType on
            // the same table was dropped earlier rather than renamed.
            migrationBuilder.RenameColumn("OperationResult", "PE_ContentManage_ArticleImportHistory", "ImportStatus");
            migrationBuilder.RenameColumn("OperationTime", "PE_ContentManage_ArticleImportHistory", "ImportTime");

            // The SendType indexes can be created only after the renames above, since before that
            // no SendType column exists. They are plain, non-unique indexes on that single column.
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
        }

        /// <summary>
        /// Writes a fixed set of defaults into the two settings singletons. Each assignment swaps
        /// in a whole new object or value, so anything customized earlier in these settings is
        /// overwritten. The edits are persisted only through the two Save calls.
        /// </summary>
        private void UpdateConfig()
        {
            // The shared ContentManageConfig instance is edited in place. The Save call after the
            // edits persists it.
            var config = Foundation.Config.BaseConfig<Models.ContentManageConfig>.Instance;
            // The limit is 3145728 bytes, which is 3 × 1024 × 1024, or 3 MiB per image. Stored
            // paths are split by site and by date and end in a {Guid} token.
            config.ContentDefaultShareImageUploadConfig = new Foundation.Upload.UploadImageConfig
            {
                EnableUpload = true,
                FileSingleSizeLimit = 3145728L,
                Extensions = "bmp,gif,jpg,jpeg,png",
                UploadPathRule = "{SiteIdentifier}/ContentManage/Share/image/{Year}/{Month}/{Day}/{Guid}",
                EnableWatermark = false,
                ScaleWidth = 0,
                ScaleHeight = 0,
                HoldOriginal = false,
                Precompression = false
            };
            // Turns both options off for approvals of content pushed to the main site.
            config.PushToMainSiteApproveAllowCancel = false;
            config.PushToMainSiteApproveAllowModify = false;
            config.TimedPublishCycleConfiguration = 10;

            config.TimedPublishCycleConfiguration = 10;

            // The limit here is 20971520 bytes, which is 20 × 1024 × 1024, or 20 MiB. The path
            // ends in a {Random} token rather than the {Guid} used for share images.
            config.ArchiveFileUrlUploadConfig = new Foundation.Upload.UploadFileConfig()
            {
                EnableUpload = true,
                FileSingleSizeLimit = 20971520L,
                Extensions = "rar,doc,docx,ppt,pptx,xls,xlsx,gif,jpg,png,pdf",
                UploadPathRule = "{SiteIdentifier}/ContentManage/Archive/File/{Year}/{Month}/{Day}/{Random}"
            };
            // The limit here is 209715200 bytes, which is 200 MiB, and the extension list adds
            // video formats. This config uses the same path rule as the archive file upload above,
            // so both kinds of upload land in one folder tree.
            config.ArchiveLinkUrlUrlUploadConfig = new Foundation.Upload.UploadFileConfig()
            {
                EnableUpload = true,
                FileSingleSizeLimit = 209715200L,
                Extensions = "rar,doc,docx,ppt,pptx,xls,xlsx,txt,png,jpg,gif,bmp,wmv,rm,rmvb,3gp,mp4,avi,mkv,flv",
                UploadPathRule = "{SiteIdentifier}/ContentManage/Archive/File/{Year}/{Month}/{Day}/{Random}"
            };

            // The numbering rule joins year, department, confidentiality period and file-box
            // tokens with hyphens and ends with a hyphen. The serial-number length of 4 is set
            // alongside it, and the archive password length is also set to 4.
            config.ArchiveFileNumberSerialNumberLength = 4;
            config.ArchiveFileNumberRule = "{Year}-{DepartmentId}-{ConfidentialityPeriodId}-{FileBox}-";
            config.ArchivePasswordLength = 4;

            // ContentManageConfig is saved on its own before the notice settings are touched. If
            // the second save fails, this first one has already been written.
            config.Save();

            // The notice settings are built the same way: whole template objects are replaced,
            // then the object is saved.
            var noticeConfig = Foundation.Config.BaseConfig<Models.ContentNoticeConfig>.Instance;
            // Approval notices turn on mail, in-site message and phone notices and leave push
            // notices off. The mail and message templates are the same HTML with {UserName},
            // {Title}, {SiteName}, {Editor} and date tokens, while the phone template is plain
            // text with no markup.
            noticeConfig.ApproveNoticeRemindConfig = new Models.ApproveNoticeRemindConfig
            {
                EnabledMailNotice = true,
                MailNoticeTemplate =
                    "<p>亲爱的{UserName}：</p><p>\u00A0 \u00A0 \u00A0 \u00A0 您好！非常高兴的通知您：您在本站的投稿《{Title}》已经被我们采用了！感谢您对我们的支持和认可，希望您再接再厉，为我们提供更多优质稿件！</p><p>\u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 {SiteName}\u3000{Editor}</p><p>\u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 {YEAR}年{MM}月{HH}日</p><p><br/></p>",
                EnabledMessageNotice = true,
                MessageNoticeTemplate =
                    "<p>亲爱的{UserName}：</p><p>\u00A0 \u00A0 \u00A0 \u00A0 您好！非常高兴的通知您：您在本站的投稿《{Title}》已经被我们采用了！感谢您对我们的支持和认可，希望您再接再厉，为我们提供更多优质稿件！</p><p>\u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0{SiteName}\u3000{Editor}</p><p>\u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0{YEAR}年{MM}月{HH}日</p><p><br/></p>",
                EnabledPhoneMessageNotice = true,
                PhoneMessageNoticeTemplate = "亲爱的{UserName}，您好！非常高兴的通知您：您在本站的投稿《{Title}》已经被我们采用了！感谢您对我们的支持和认可，希望您再接再厉，为我们提供更多优质稿件！",
                EnabledPushMessageNotice = false
            };
            // Rejection notices follow the same layout and add an {Opinion} token, which carries
            // the reason given for rejecting the submission.
            noticeConfig.NotApproveNoticeRemindConfig = new Models.NotApproveNoticeRemindConfig
            {
                EnabledMailNotice = true,
                MailNoticeTemplate =
                    "<p>亲爱的{UserName}：</p><p><br/></p><p>\u3000\u3000您好！非常抱歉的通知您：您在本站的投稿《{Title}》因为“{Opinion}”原因，没有被我们采用。点此查阅稿件内容及退稿意见。</p><p><br/></p><p>\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u00A0 \u00A0 \u00A0\u3000\u3000{SiteName}\u3000{Editor}</p><p><br/></p><p>\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u3000\u3000{YEAR}年{MM}月{HH}日</p>",
                EnabledMessageNotice = true,
                MessageNoticeTemplate =
                    "<p>亲爱的{UserName}：</p><p><br/></p><p>\u3000\u3000您好！非常抱歉的通知您：您在本站的投稿《{Title}》因为“{Opinion}”原因，没有被我们采用。点此查阅稿件内容及退稿意见。</p><p><br/></p><p>\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u00A0 \u00A0 \u00A0\u3000\u3000{SiteName}\u3000{Editor}</p><p><br/></p><p>\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u3000\u3000{YEAR}年{MM}月{HH}日</p>",
                EnabledPhoneMessageNotice = true,
                PhoneMessageNoticeTemplate = "亲爱的{UserName}，您好！非常抱歉的通知您：您在本站的投稿《{Title}》因为“{Opinion}”原因，没有被我们采用。",
                EnabledPushMessageNotice = false
            };
            // The three channels are combined with bitwise OR, so all three are stored together in
            // one value. This works only while each NotificationType member used here is a
            // distinct bit.
            noticeConfig.NotificationType = Models.NotificationType.ShortMessage | Models.NotificationType.PhoneMessage | Models.NotificationType.EmailNotification;
            // Persists the notice settings. This is the second and last save in UpdateConfig.
            noticeConfig.Save();
        }
    }
}
