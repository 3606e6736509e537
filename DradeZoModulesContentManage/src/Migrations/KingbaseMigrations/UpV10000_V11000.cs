/*
 * Reverts the V10000→V11000 content-management schema upgrade and sets default site and
 * notification configuration. Down undoes the upgrade in dependency order. It drops the new
 * tables, then the indexes on columns that are about to change. It then drops the added columns,
 * restores column types and comments, and renames SourceType back to SendType before rebuilding
 * that column's index under its old name. UpdateConfig works separately on the ContentManageConfig
 * and ContentNoticeConfig instances. It fills upload, archive-numbering and notification-template
 * settings on each and saves each one on its own.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using DradeZo.Foundation.Upload;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

#pragma warning disable 1591, 8612
namespace DradeZo.Modules.ContentManage.Migrations.KingbaseMigrations
{
    public partial class UpV10000_V11000 : Migration
    {
        /// <summary>
        /// Runs its steps strictly in sequence, so each step assumes the earlier ones have
        /// succeeded. Indexes go before the columns they cover. Renames come before the indexes
        /// created on the renamed columns. Reordering these steps can make a later operation refer
        /// to a name that no longer exists or does not exist yet.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Each of these twelve tables is dropped whole, together with its data, so rolling
            // back loses anything stored in them.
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

            // The archive audit, history and opinion tables are dropped above, before
            // PE_ContentManage_Archive itself. If they hold foreign keys to it, this order lets
            // every drop succeed without cascading.
            migrationBuilder.DropTable(
                name: "PE_ContentManage_Archive");

            // The category and level tables come after Archive, which would matter if Archive rows
            // reference them.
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

            // These index names follow the IX_{Table}_{Column} pattern. They must be dropped while
            // SourceType still carries that name, because the rename further down would otherwise
            // leave the indexes named after a column that is gone.
            migrationBuilder.DropIndex(
                name: "IX_PE_ContentManage_Video_SourceType",
                table: "PE_ContentManage_Video");

            // The TimedApproveWaitTime indexes are removed here so that dropping the column below
            // does not trip over an index that still covers it.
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

            // The Video, PublicInformation, Photo, Content and Article tables each lose the same
            // four columns: PushState, Remuneration, RemunerationStatus and TimedApproveWaitTime.
            // Article also loses two extra ones, IsStudyMaterial and StudyMaterialTime.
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

            // The settings columns added for sharing images, sign-in, user contributions, related
            // photos and remuneration are removed from the site configuration table.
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

            // Only the IsAutoPush flag is removed from the node/collect relation table.
            migrationBuilder.DropColumn(
                name: "IsAutoPush",
                table: "PE_ContentManage_NodeCollectRelation");

            // These five node columns hold per-node switches for comments, sensitive-word
            // filtering, study nodes and auto-approval of contributions. Each of them is
            // discarded.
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

            // This column pairs with the PE_ContentManage_AllowCrossMoldPushTargetContentMold
            // table dropped at the top of the method.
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

            // The import history keeps its other columns. Only OperationType is dropped here, and
            // two columns get their old names back at the end of the method.
            migrationBuilder.DropColumn(
                name: "OperationType",
                table: "PE_ContentManage_ArticleImportHistory");

            // The two study-material columns exist only on Article, not on the other content
            // tables.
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

            // This narrows VideoUrl from 8000 back to 1000 characters. Existing URLs longer than
            // 1000 characters do not fit the restored type.
            migrationBuilder.AlterColumn<string>(
              name: "VideoUrl",
              table: "PE_ContentManage_Video",
              type: "character varying(1000)",
              maxLength: 1000,
              nullable: true,
              comment: "视频地址",
              oldClrType: typeof(String),
              oldMaxLength: 8000,
              oldNullable: true,
              oldComment: "视频地址");

            // The type and nullability stay the same on every table where TargetMoldType is
            // altered. Only the stored column comment returns to its earlier text.
            migrationBuilder.AlterColumn<int>(
              name: "TargetMoldType",
              table: "PE_ContentManage_Video",
              type: "integer",
              nullable: true,
              comment: "目标内容的内容模型",
              oldClrType: typeof(Int32),
              oldNullable: true,
              oldComment: "源内容的内容模型");

            // HistoryId stays a non-nullable integer. As with TargetMoldType, the only thing that
            // changes is the column comment.
            migrationBuilder.AlterColumn<int>(
              name: "HistoryId",
              table: "PE_ContentManage_Video",
              type: "integer",
              nullable: false,
              comment: "原数据库节点Id",
              oldClrType: typeof(Int32),
              oldComment: "原数据库信息Id");

            migrationBuilder.AlterColumn<int>(
              name: "TargetMoldType",
              table: "PE_ContentManage_PublicInformation",
              type: "integer",
              nullable: true,
              comment: "目标内容的内容模型",
              oldClrType: typeof(Int32),
              oldNullable: true,
              oldComment: "源内容的内容模型");

            migrationBuilder.AlterColumn<int>(
              name: "HistoryId",
              table: "PE_ContentManage_PublicInformation",
              type: "integer",
              nullable: false,
              comment: "原数据库节点Id",
              oldClrType: typeof(Int32),
              oldComment: "原数据库信息Id");

            migrationBuilder.AlterColumn<int>(
              name: "TargetMoldType",
              table: "PE_ContentManage_Photo",
              type: "integer",
              nullable: true,
              comment: "目标内容的内容模型",
              oldClrType: typeof(Int32),
              oldNullable: true,
              oldComment: "源内容的内容模型");

            migrationBuilder.AlterColumn<int>(
              name: "HistoryId",
              table: "PE_ContentManage_Photo",
              type: "integer",
              nullable: false,
              comment: "原数据库节点Id",
              oldClrType: typeof(Int32),
              oldComment: "原数据库信息Id");

            // DepartmentId on Node keeps its type and nullability. Only its comment reverts.
            migrationBuilder.AlterColumn<int>(
              name: "DepartmentId",
              table: "PE_ContentManage_Node",
              type: "integer",
              nullable: true,
              comment: "发文部门",
              oldClrType: typeof(Int32),
              oldNullable: true,
              oldComment: "默认发文部门");

            migrationBuilder.AlterColumn<int>(
              name: "TargetMoldType",
              table: "PE_ContentManage_Content",
              type: "integer",
              nullable: true,
              comment: "目标内容的内容模型",
              oldClrType: typeof(Int32),
              oldNullable: true,
              oldComment: "源内容的内容模型");

            migrationBuilder.AlterColumn<int>(
              name: "TargetMoldType",
              table: "PE_ContentManage_Article",
              type: "integer",
              nullable: true,
              comment: "目标内容的内容模型",
              oldClrType: typeof(Int32),
              oldNullable: true,
              oldComment: "源内容的内容模型");

            migrationBuilder.AlterColumn<int>(
              name: "HistoryId",
              table: "PE_ContentManage_Article",
              type: "integer",
              nullable: false,
              comment: "原数据库节点Id",
              oldClrType: typeof(Int32),
              oldComment: "原数据库信息Id");

            // SourceType goes back to SendType on all five content tables. The data in the column
            // is kept, because this is a rename and not a drop.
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

            // These indexes recreate the SendType indexes under the names they had before the
            // upgrade. They are only possible now that the renames above have run.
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

            // The two import-history columns get their earlier names back. OperationType has
            // already been dropped, so no operation-prefixed column remains.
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
        /// Builds default settings and writes them to two separate configuration objects, saving
        /// each one as soon as it is filled. If the second save fails, the content-manage settings
        /// from the first save stay stored. Existing values of every property assigned here are
        /// overwritten.
        /// </summary>
        private void UpdateConfig()
        {
            // All properties below are set on this shared instance and reach storage only through
            // the Save call after the archive settings.
            var systemConfig = ContentManageConfig.Instance;

            // 3145728 is 3 × 1024 × 1024. Watermarking, scaling (0 width and 0 height), keeping
            // the original and pre-compression are all switched off for share images.
            var DefaultShareImage = new UploadImageConfig
            {
                EnableUpload = true,
                FileSingleSizeLimit = 3145728,
                Extensions = "bmp,gif,jpg,jpeg,png",
                UploadPathRule = @"{SiteIdentifier}/ContentManage/Share/image/{Year}/{Month}/{Day}/{Guid}",
                EnableWatermark = false,
                ScaleWidth = 0,
                ScaleHeight = 0,
                HoldOriginal = false,
                Precompression = false,
            };
            // Assigning the new object replaces any share-image upload settings the instance
            // already held.
            systemConfig.ContentDefaultShareImageUploadConfig = DefaultShareImage;
            // Both options for cancelling and modifying a main-site push approval start out
            // disabled.
            systemConfig.PushToMainSiteApproveAllowCancel = false;
            systemConfig.PushToMainSiteApproveAllowModify = false;
            // The timed-publish cycle is set to 10. The assignment on the next line repeats it
            // with the same value, so the result is still 10.
            systemConfig.TimedPublishCycleConfiguration = 10;
            systemConfig.TimedPublishCycleConfiguration = 10;

            // 20971520 is 20 × 1024 × 1024. The path rule ends in {Random} rather than the {Guid}
            // used for share images.
            var archiveFileUrlUpload = new UploadFileConfig()
            {
                EnableUpload = true,
                FileSingleSizeLimit = 20971520,
                Extensions = "rar,doc,docx,ppt,pptx,xls,xlsx,gif,jpg,png,pdf",
                UploadPathRule = @"{SiteIdentifier}/ContentManage/Archive/File/{Year}/{Month}/{Day}/{Random}"
            };
            systemConfig.ArchiveFileUrlUploadConfig = archiveFileUrlUpload;

            // 209715200 is 200 × 1024 × 1024, ten times the archive file limit. The extension list
            // adds text and several video formats. It uses the same path rule as archive files, so
            // both kinds of upload share one folder layout.
            var archiveLinkUrlUrlUpload = new UploadFileConfig()
            {
                EnableUpload = true,
                FileSingleSizeLimit = 209715200,
                Extensions = "rar,doc,docx,ppt,pptx,xls,xlsx,txt,png,jpg,gif,bmp,wmv,rm,rmvb,3gp,mp4,avi,mkv,flv",
                UploadPathRule = @"{SiteIdentifier}/ContentManage/Archive/File/{Year}/{Month}/{Day}/{Random}"
            };
            // The property name doubles "Url" and must be kept exactly as written, because it is
            // the member the configuration class exposes.
            systemConfig.ArchiveLinkUrlUrlUploadConfig = archiveLinkUrlUrlUpload;

            // The serial-number length is stored separately from the number rule on the next line.
            // That rule ends in a hyphen and contains no serial placeholder of its own.
            systemConfig.ArchiveFileNumberSerialNumberLength = 4;
            // The braces name the parts of the archive file number: year, department,
            // confidentiality period and file box, in that order.
            systemConfig.ArchiveFileNumberRule = "{Year}-{DepartmentId}-{ConfidentialityPeriodId}-{FileBox}-";
            systemConfig.ArchivePasswordLength = 4;

            // Saving here persists every content-manage setting assigned above before the
            // notification configuration is touched.
            systemConfig.Save();
            // This is a second, independent configuration instance. Nothing set on systemConfig
            // affects it.
            var config = ContentNoticeConfig.Instance;
            var approveNoticeRemindConfig = new ApproveNoticeRemindConfig
            {
                //邮件提醒
                EnabledMailNotice = true,
                MailNoticeTemplate =
                "<p>亲爱的{UserName}：</p><p>\u00A0 \u00A0 \u00A0 \u00A0 您好！非常高兴的通知您：您在本站的投稿《{Title}》已经被我们采用了！感谢您对我们的支持和认可，希望您再接再厉，为我们提供更多优质稿件！</p><p>\u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 {SiteName}\u3000{Editor}</p><p>\u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 {YEAR}年{MM}月{HH}日</p><p><br/></p>",

                //短信提醒
                EnabledMessageNotice = true,
                MessageNoticeTemplate =
                "<p>亲爱的{UserName}：</p><p>\u00A0 \u00A0 \u00A0 \u00A0 您好！非常高兴的通知您：您在本站的投稿《{Title}》已经被我们采用了！感谢您对我们的支持和认可，希望您再接再厉，为我们提供更多优质稿件！</p><p>\u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0{SiteName}\u3000{Editor}</p><p>\u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0{YEAR}年{MM}月{HH}日</p><p><br/></p>",

                //手机短信
                EnabledPhoneMessageNotice = true,
                PhoneMessageNoticeTemplate = @"亲爱的{UserName}，您好！非常高兴的通知您：您在本站的投稿《{Title}》已经被我们采用了！感谢您对我们的支持和认可，希望您再接再厉，为我们提供更多优质稿件！",

                //推送
                EnabledPushMessageNotice = false,
            };

            var notApproveNoticeRemindConfig = new NotApproveNoticeRemindConfig
            {
                //邮件提醒
                EnabledMailNotice = true,
                MailNoticeTemplate =
                "<p>亲爱的{UserName}：</p><p><br/></p><p>\u3000\u3000您好！非常抱歉的通知您：您在本站的投稿《{Title}》因为“{Opinion}”原因，没有被我们采用。点此查阅稿件内容及退稿意见。</p><p><br/></p><p>\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u00A0 \u00A0 \u00A0\u3000\u3000{SiteName}\u3000{Editor}</p><p><br/></p><p>\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u3000\u3000{YEAR}年{MM}月{HH}日</p>",


                //短信提醒
                EnabledMessageNotice = true,
                MessageNoticeTemplate =
                "<p>亲爱的{UserName}：</p><p><br/></p><p>\u3000\u3000您好！非常抱歉的通知您：您在本站的投稿《{Title}》因为“{Opinion}”原因，没有被我们采用。点此查阅稿件内容及退稿意见。</p><p><br/></p><p>\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u00A0 \u00A0 \u00A0\u3000\u3000{SiteName}\u3000{Editor}</p><p><br/></p><p>\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u00A0 \u3000\u3000{YEAR}年{MM}月{HH}日</p>",


                //手机短信
                EnabledPhoneMessageNotice = true,
                PhoneMessageNoticeTemplate = @"亲爱的{UserName}，您好！非常抱歉的通知您：您在本站的投稿《{Title}》因为“{Opinion}”原因，没有被我们采用。",

                //推送
                EnabledPushMessageNotice = false,
            };
            // Both reminder objects replace whatever the instance held before, so any custom
            // templates are lost.
            config.ApproveNoticeRemindConfig = approveNoticeRemindConfig;
            config.NotApproveNoticeRemindConfig = notApproveNoticeRemindConfig;
            // The bitwise OR combines three NotificationType values into the single stored
            // setting.
            config.NotificationType = NotificationType.ShortMessage | NotificationType.PhoneMessage | NotificationType.EmailNotification;
            // This second save is the last step. Until it runs, the notice templates and
            // notification type exist only in memory.
            config.Save();
        }
    }
}
