/*
 * Reverses a MySQL schema upgrade for the content module and defines default settings for the
 * features that upgrade adds. Down drops the archive tables, removes columns added to the content,
 * node and site settings tables, restores older column sizes and descriptions, and renames
 * SourceType back to SendType along with its indexes. UpdateConfig writes fixed upload rules,
 * workflow flags, archive numbering and contributor notice templates into ContentManageConfig and
 * ContentNoticeConfig, then saves each one. The two methods share no state: Down works only
 * through the migration builder, and UpdateConfig touches only the configuration objects.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Upload;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Migrations.MySqlMigrations
{
    public partial class UpV10000_V11000 : Migration
    {
        /// <summary>
        /// EF Core runs these operations in the order they are listed: tables first, then indexes,
        /// then columns, then type and description reverts, then renames. None of the drops is
        /// conditional, so running Down against a database that lacks any of these objects stops at
        /// the first missing table, index or column.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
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

            // Indexes on SourceType and TimedApproveWaitTime are removed before their columns
            // change. The TimedApproveWaitTime columns are dropped further down. SourceType is
            // renamed, and an index named after the old column would no longer match it.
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

            // PushState, Remuneration, RemunerationStatus and TimedApproveWaitTime are removed
            // from Video here, and from PublicInformation, Photo, Content and Article below.
            // Article also loses IsStudyMaterial and StudyMaterialTime. Any values stored in these
            // columns are discarded.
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

            // Seven per-site switches are removed from the site settings table: share image type
            // and default image, image download error handling, sign-in, user contribution,
            // related photos and remuneration. Each site's stored choice for them is lost.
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

            migrationBuilder.DropColumn(
                name: "IsAutoPush",
                table: "PE_ContentManage_NodeCollectRelation");

            // Nodes lose five columns: comment default, sensitive-information filtering, study
            // node flag, study node default time and contributor auto-approve.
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

            // VideoUrl shrinks from 8000 to 1000 characters. A stored URL longer than 1000
            // characters does not fit, and MySQL then rejects the change or truncates the value,
            // depending on its SQL mode.
            migrationBuilder.AlterColumn<string>(
                name: "VideoUrl",
                table: "PE_ContentManage_Video",
                type: "varchar(1000) CHARACTER SET utf8mb4",
                maxLength: 1000,
                nullable: true,
                comment: "视频地址",
                oldClrType: typeof(string),
                oldMaxLength: 8000,
                oldNullable: true,
                oldComment: "视频地址");

            // Only the column description changes here; the int type and the nullability stay the
            // same. The comment goes back from the source content mold to the target content mold.
            // The same revert repeats for PublicInformation, Photo, Content and Article.
            migrationBuilder.AlterColumn<int>(
                name: "TargetMoldType",
                table: "PE_ContentManage_Video",
                type: "int",
                nullable: true,
                comment: "目标内容的内容模型",
                oldClrType: typeof(int),
                oldNullable: true,
                oldComment: "源内容的内容模型");

            // HistoryId stays a non-null int. Only its description goes back from an information
            // Id to a node Id, and this repeats for PublicInformation, Photo and Article; Content
            // has no HistoryId change.
            migrationBuilder.AlterColumn<int>(
                name: "HistoryId",
                table: "PE_ContentManage_Video",
                type: "int",
                nullable: false,
                comment: "原数据库节点Id",
                oldClrType: typeof(int),
                oldComment: "原数据库信息Id");

            migrationBuilder.AlterColumn<int>(
                name: "TargetMoldType",
                table: "PE_ContentManage_PublicInformation",
                type: "int",
                nullable: true,
                comment: "目标内容的内容模型",
                oldClrType: typeof(int),
                oldNullable: true,
                oldComment: "源内容的内容模型");

            migrationBuilder.AlterColumn<int>(
                name: "HistoryId",
                table: "PE_ContentManage_PublicInformation",
                type: "int",
                nullable: false,
                comment: "原数据库节点Id",
                oldClrType: typeof(int),
                oldComment: "原数据库信息Id");

            migrationBuilder.AlterColumn<int>(
                name: "TargetMoldType",
                table: "PE_ContentManage_Photo",
                type: "int",
                nullable: true,
                comment: "目标内容的内容模型",
                oldClrType: typeof(int),
                oldNullable: true,
                oldComment: "源内容的内容模型");

            migrationBuilder.AlterColumn<int>(
                name: "HistoryId",
                table: "PE_ContentManage_Photo",
                type: "int",
                nullable: false,
                comment: "原数据库节点Id",
                oldClrType: typeof(int),
                oldComment: "原数据库信息Id");

            // Like the mold comments, this changes only the description of DepartmentId, from the
            // default issuing department back to the issuing department.
            migrationBuilder.AlterColumn<int>(
                name: "DepartmentId",
                table: "PE_ContentManage_Node",
                type: "int",
                nullable: true,
                comment: "发文部门",
                oldClrType: typeof(int),
                oldNullable: true,
                oldComment: "默认发文部门");

            migrationBuilder.AlterColumn<int>(
                name: "TargetMoldType",
                table: "PE_ContentManage_Content",
                type: "int",
                nullable: true,
                comment: "目标内容的内容模型",
                oldClrType: typeof(int),
                oldNullable: true,
                oldComment: "源内容的内容模型");

            migrationBuilder.AlterColumn<int>(
                name: "TargetMoldType",
                table: "PE_ContentManage_Article",
                type: "int",
                nullable: true,
                comment: "目标内容的内容模型",
                oldClrType: typeof(int),
                oldNullable: true,
                oldComment: "源内容的内容模型");

            migrationBuilder.AlterColumn<int>(
                name: "HistoryId",
                table: "PE_ContentManage_Article",
                type: "int",
                nullable: false,
                comment: "原数据库节点Id",
                oldClrType: typeof(int),
                oldComment: "原数据库信息Id");

            // RenameColumn keeps the existing values, unlike a drop and add. The same rename
            // follows for Content, PublicInformation, Photo and Video.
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
        /// Takes no input and reads none of the current settings. Every field it sets is
        /// overwritten with the fixed value below, so any site customization of these fields is
        /// replaced when it runs. It works on two configuration objects in sequence, each saved
        /// with its own Save call.
        /// </summary>
        private void UpdateConfig()
        {
            var contentManageConfig = ContentManageConfig.Instance;

            //默认分享图片
            var defaultShareImageUploadImageConfig = new UploadImageConfig
            {
                EnableUpload = true,
                FileSingleSizeLimit = 3145728,
                Extensions = "bmp,gif,jpg,jpeg,png",
                UploadPathRule = "{SiteIdentifier}/ContentManage/Share/image/{Year}/{Month}/{Day}/{Guid}",
                EnableWatermark = false,
                ScaleWidth = 0,
                ScaleHeight = 0,
                HoldOriginal = false,
                Precompression = false
            };
            // Share images accept five image formats up to 3145728 (3 × 1024 × 1024) per file.
            // Each file is placed under a per-site, per-day folder and named by {Guid}.
            // Watermarking, keeping the original and precompression are off, and both scale sizes
            // are 0.
            contentManageConfig.ContentDefaultShareImageUploadConfig = defaultShareImageUploadImageConfig;

            //内容流程配置
            contentManageConfig.PushToMainSiteApproveAllowCancel = false;
            contentManageConfig.PushToMainSiteApproveAllowModify = false;
            contentManageConfig.TimedPublishCycleConfiguration = 10;
            contentManageConfig.TimedPublishCycleConfiguration = 10;


            //公文流转上传附件配置
            var archiveFileUrlUploadConfig = new UploadFileConfig
            {
                EnableUpload = true,
                FileSingleSizeLimit = 20971520,
                Extensions = "rar,doc,docx,ppt,pptx,xls,xlsx,gif,jpg,png,pdf",
                UploadPathRule = "{SiteIdentifier}/ContentManage/Archive/File/{Year}/{Month}/{Day}/{Random}"
            };
            // Archive attachments allow office documents, three image formats, pdf and rar up to
            // 20971520 (20 × 1024 × 1024) per file. The path ends in {Random} rather than the
            // {Guid} used for share images.
            contentManageConfig.ArchiveFileUrlUploadConfig = archiveFileUrlUploadConfig;

            //公文流转超链接附件上传配置
            var archiveLinkUrlUrlUploadConfig = new UploadFileConfig
            {
                EnableUpload = true,
                FileSingleSizeLimit = 209715200,
                Extensions = "rar,doc,docx,ppt,pptx,xls,xlsx,txt,png,jpg,gif,bmp,wmv,rm,rmvb,3gp,mp4,avi,mkv,flv",
                UploadPathRule = "{SiteIdentifier}/ContentManage/Archive/File/{Year}/{Month}/{Day}/{Random}"
            };
            // Linked attachments get 209715200 (200 × 1024 × 1024), ten times the attachment
            // limit. Their list adds txt, bmp and video formats but leaves out pdf. Because both
            // archive upload configs use the same path rule, their files land in the same per-day
            // Archive/File folders.
            contentManageConfig.ArchiveLinkUrlUrlUploadConfig = archiveLinkUrlUrlUploadConfig;

            // The file number rule joins the {Year}, {DepartmentId}, {ConfidentialityPeriodId} and
            // {FileBox} placeholders with hyphens and ends in a hyphen. The serial number length
            // and the archive password length are both set to 4.
            contentManageConfig.ArchiveFileNumberSerialNumberLength = 4;
            contentManageConfig.ArchiveFileNumberRule = "{Year}-{DepartmentId}-{ConfidentialityPeriodId}-{FileBox}-";
            contentManageConfig.ArchivePasswordLength = 4;
            // Called only after every ContentManageConfig field above has been assigned.
            contentManageConfig.Save();

            //投稿通知、提醒配置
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
            contentNoticeConfig.NotApproveNoticeRemindConfig = notApproveNoticeRemindConfig;

            // The three NotificationType values are combined with a bitwise OR, so the field holds
            // all three channels at once. No push channel is included, which lines up with
            // EnabledPushMessageNotice being false in both remind configs.
            contentNoticeConfig.NotificationType = NotificationType.ShortMessage | NotificationType.PhoneMessage | NotificationType.EmailNotification;
            contentNoticeConfig.Save();
        }
    }

}
