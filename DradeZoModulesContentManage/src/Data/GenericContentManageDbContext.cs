/*
 * Maps the content management module's data to Entity Framework Core through one generic context,
 * which a concrete context uses by passing its own type as TContext. The context exposes sets for
 * nodes and their permissions, articles, photos, videos and other content kinds, specials, audit
 * workflows and their records, history, tags, traffic and user activity. Model building runs in a
 * fixed order: first this module's relationship, key and delete rules, then the base context's
 * model, then the JSON and string conversions for the statistics entity. Tag links are join
 * entities with composite keys. Explicit delete behaviors decide whether a deletion removes
 * dependent rows or is blocked.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Newtonsoft.Json;
using DradeZo.Foundation.EChart;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.WebChart;
using Microsoft.Extensions.Configuration;
using DradeZo.Foundation.Data;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;
using DradeZo.Modules.DataCenter.Models;

namespace DradeZo.Modules.ContentManage.Data
{
    /// <summary>
    /// 内容管理数据库上下文
    /// </summary>
    public class GenericContentManageDbContext<TContext> : BaseCommonDbContext<TContext> where TContext : BaseDbContext<TContext>
    {
        /// <summary>
        /// Takes options typed for TContext rather than for this class, so a concrete context
        /// deriving from this one can pass its own options straight through. The options and the
        /// configuration are both handed to the base context unchanged.
        /// </summary>
        public GenericContentManageDbContext(DbContextOptions<TContext> options,IConfiguration configuration) : base(options, configuration)
        {
        }

        #region 元数据
        /// <summary>
        /// 模型表
        /// </summary>
        public DbSet<ContentMold> ContentMolds { get; set; }
        /// <summary>
        /// 扩展字段表
        /// </summary>
        public DbSet<ContentExtendField> ContentExtendFields { get; set; }
        /// <summary>
        /// 节点模型表
        /// </summary>
        public DbSet<NodeMold> NodeMolds { get; set; }
        /// <summary>
        /// 内容管理配置表
        /// </summary>
        public DbSet<SiteContentManageConfig> SiteContentManageConfig { get; set; }
        /// <summary>
        /// 审核流程表
        /// </summary>
        public DbSet<AuditProcess> AuditProcesses { get; set; }
        /// <summary>
        /// 节点自动更新周期配置表
        /// </summary>
        public DbSet<NodeUpdateCycle> NodeUpdateCycles { get; set; }
        /// <summary>
        /// 文章工作流未通过意见表
        /// </summary>
        public DbSet<ArticleNotApproveOpinion> ArticleNotApproveOpinions { get; set; }
        /// <summary>
        /// 图片工作流未通过意见表
        /// </summary>
        public DbSet<PhotoNotApproveOpinion> PhotoNotApproveOpinions { get; set; }
        /// <summary>
        /// 视频工作流未通过意见表
        /// </summary>
        public DbSet<VideoNotApproveOpinion> VideoNotApproveOpinions { get; set; }
        /// <summary>
        /// 内容工作流未通过意见表
        /// </summary>
        public DbSet<ContentNotApproveOpinion> ContentNotApproveOpinions { get; set; }
        /// <summary>
        /// 文件工作流未通过意见表
        /// </summary>
        public DbSet<PublicInformationNotApproveOpinion> PublicInformationNotApproveOpinions { get; set; }
        /// <summary>
        /// 档案工作流未通过意见表
        /// </summary>
        public DbSet<ArchiveNotApproveOpinion> ArchiveNotApproveOpinions { get; set; }
        /// <summary>
        /// 文章自定义工作流未通过意见表
        /// </summary>
        public DbSet<ArticleAuditProcessNotApproveOpinion> ArticleAuditProcessNotApproveOpinions { get; set; }
        /// <summary>
        /// 图片自定义工作流未通过意见表
        /// </summary>
        public DbSet<PhotoAuditProcessNotApproveOpinion> PhotoAuditProcessNotApproveOpinions { get; set; }
        /// <summary>
        /// 视频自定义工作流未通过意见表
        /// </summary>
        public DbSet<VideoAuditProcessNotApproveOpinion> VideoAuditProcessNotApproveOpinions { get; set; }
        /// <summary>
        /// 内容自定义工作流未通过意见表
        /// </summary>
        public DbSet<ContentAuditProcessNotApproveOpinion> ContentAuditProcessNotApproveOpinions { get; set; }
        /// <summary>
        /// 文件自定义工作流未通过意见表
        /// </summary>
        public DbSet<PublicInformationAuditProcessNotApproveOpinion>  PublicInformationAuditProcessNotApproveOpinions { get; set; }
        /// <summary>
        /// 档案自定义工作流未通过意见表
        /// </summary>
        public DbSet<ArchiveAuditProcessNotApproveOpinion> ArchiveAuditProcessNotApproveOpinions { get; set; }
        #endregion

        #region 权限
        /// <summary>
        /// 内容发布中节点
        /// </summary>
        public DbSet<Node> Nodes { get; set; }
        /// <summary>
        /// 节点权限集合表
        /// </summary>
        public DbSet<NodePermissionSet> NodePermissionSets { get; set; }
        /// <summary>
        /// 权限集合与所有可用管理员关系表
        /// </summary>
        public DbSet<NodePermissionSetRelation> NodePermissionSetRelations { get; set; }
        /// <summary>
        /// 管理员对节点所拥有的权限表
        /// </summary>
        public DbSet<NodePermission> NodePermissions { get; set; }
        #endregion

        #region 文章系统
        /// <summary>
        /// 文章表
        /// </summary>
        public DbSet<Article> Articles { get; set; }
        /// <summary>
        /// 文章评分表
        /// </summary>
        public DbSet<ArticleScore> ArticleScores { get; set; }
        /// <summary>
        /// 文章Tag表
        /// </summary>
        public DbSet<ArticleTag> ArticleTags { get; set; }
        #endregion

        #region 视频系统
        /// <summary>
        /// 视频表
        /// </summary>
        public DbSet<Video> Videos { get; set; }
        #endregion

        #region 图片系统
        /// <summary>
        /// 图片表
        /// </summary>
        public DbSet<Photo> Photos { get; set; }
        /// <summary>
        /// Tag表
        /// </summary>
        public DbSet<PhotoTag> PhotoTags { get; set; }
        /// <summary>
        /// Tag关系表
        /// </summary>
        public DbSet<PhotoTagRelation> PhotoTagRelations { get; set; }
        #endregion

        #region 内容系统
        /// <summary>
        /// 内容表
        /// </summary>
        public DbSet<Content> Contents { get; set; }
        /// <summary>
        /// 用以统计数据
        /// </summary>
        public DbSet<ContentManageStatistic> ContentManageStatistics { get; set; }
        #endregion

        #region 专题系统
        /// <summary>
        /// 专题表
        /// </summary>
        public DbSet<Special> Specials { get; set; }
        /// <summary>
        /// 专题栏目表
        /// </summary>
        public DbSet<SpecialMold> SpecialMolds { get; set; }
        /// <summary>
        /// 专题扩展字段表
        /// </summary>
        public DbSet<SpecialExtendField> SpecialExtendFields { get; set; }
        /// <summary>
        /// 专题Tag表
        /// </summary>
        public DbSet<SpecialTag> SpecialTags { get; set; }
        /// <summary>
        /// 栏目分类表
        /// </summary>
        public DbSet<SpecialSection> SpecialSections { get; set; }

        #endregion

        #region 扩展字段系统
        /// <summary>
        /// 节点扩展字段表
        /// </summary>
        public DbSet<NodeExtendField> NodeExtendFields { get; set; }
        #endregion

        #region 标识性数应系统
        /// <summary>
        /// 相关内容关系表
        /// </summary>
        public DbSet<RelatedContentRelation> RelatedContentRelations { get; set; }
        #endregion

        #region 历史记录系统
        /// <summary>
        /// 文章发布
        /// </summary>
        public DbSet<ArticleHistory> ArticleHistories { get; set; }
        /// <summary>
        /// 文章导入
        /// </summary>
        public DbSet<ArticleImportHistory> ArticleImportHistories { get; set; }
        /// <summary>
        /// 图片发布
        /// </summary>
        public DbSet<PhotoHistory> PhotoHistories { get; set; }
        /// <summary>
        /// 视频发布
        /// </summary>
        public DbSet<VideoHistory> VideoHistories { get; set; }
        /// <summary>
        /// 内容发布
        /// </summary>
        public DbSet<ContentHistory> ContentHistories { get; set; }
        /// <summary>
        /// 文件发布
        /// </summary>
        public DbSet<PublicInformationHistory> PublicInformationHistories { get; set; }
        /// <summary>
        /// 档案发布
        /// </summary>
        public DbSet<ArchiveHistory> ArchiveHistories { get; set; }
        #endregion

        #region 引用关系
        /// <summary>
        /// 权限集合与可用栏目关系表
        /// </summary>
        public DbSet<NodePermissionSetAllRelation> NodePermissionSetAllRelations { get; set; }

        /// <summary>
        /// 节点引用表
        /// </summary>
        public DbSet<NodeReferenceRelation> NodeReferenceRelations { get; set; }
        /// <summary>
        /// 查询规则
        /// </summary>
        public DbSet<NodeCollectRelation> NodeCollectRelations { get; set; }
        /// <summary>
        /// 专题栏目内容表
        /// </summary>
        public DbSet<SpecialSectionContent>  SpecialSectionContents { get; set; }
        /// <summary>
        /// 共享数据
        /// </summary>
        public DbSet<SharedData> SharedDataSet { get; set; }
        /// <summary>
        /// 站点
        /// </summary>
        public DbSet<Site> Sites { get; set; }
        /// <summary>
        /// 外部站点（url引用）
        /// </summary>
        public DbSet<ExternalSite> ExternalSite { get; set; }
        /// <summary>
        /// 管理员
        /// </summary>
        public DbSet<Administrator> Administrators { get; set; }
        /// <summary>
        /// 栏目字段权限
        /// </summary>
        public DbSet<FieldPermission> FieldPermissions { get; set; }
        /// <summary>
        /// 文章Tag关系表
        /// </summary>
        public DbSet<ArticleTagRelation> ArticleTagRelations { get; set; }
        /// <summary>
        /// 审核步骤表
        /// </summary>
        public DbSet<AuditProcessStep> AuditProcessSteps { get; set; }
        /// <summary>
        /// 节点权限集合自定义步骤关系
        /// </summary>
        public DbSet<NodePermissionSetAuditProcessStep> NodePermissionSetAuditProcessSteps { get; set; }
        /// <summary>
        /// 文章审批记录
        /// </summary>
        public DbSet<ArticleAuditRecord> ArticleAuditRecords { get; set; }
        /// <summary>
        /// 内容审批记录
        /// </summary>
        public DbSet<ContentAuditRecord> ContentAuditRecords { get; set; }
        /// <summary>
        /// 图片审批记录
        /// </summary>
        public DbSet<PhotoAuditRecord> PhotoAuditRecords { get; set; }
        /// <summary>
        /// 视频审批记录
        /// </summary>
        public DbSet<VideoAuditRecord> VideoAuditRecords { get; set; }
        /// <summary>
        /// 文件审批记录
        /// </summary>
        public DbSet<PublicInformationAuditRecord> PublicInformationAuditRecords { get; set; }
        /// <summary>
        /// 档案审批记录
        /// </summary>
        public DbSet<ArchiveAuditRecord> ArchiveAuditRecords { get; set; }
        /// <summary>
        /// 文章回复表
        /// </summary>
        public DbSet<ArticleComment> ArticleComments { get; set; }
        /// <summary>
        /// 存在待审批的文章集合表
        /// </summary>
        public DbSet<NodeExistsPendingAudit> NodeExistsPendingAudits { get; set; }
        /// <summary>
        /// 存在待审批的文章回复集合表
        /// </summary>
        public DbSet<NodeExistsPendingAuditComment> NodeExistsPendingAuditComments { get; set; }
        /// <summary>
        /// 统计记录史表
        /// </summary>
        public DbSet<StatisticalRecord> StatisticalRecords { get; set; }
        /// <summary>
        /// 栏目UserGroup权限
        /// </summary>
        public DbSet<NodeUserGroupPurview> NodeUserGroupPurviews { get; set; }
        /// <summary>
        /// 栏目流量
        /// </summary>
        public DbSet<NodeTraffic> NodeTraffics { get; set; }
        /// <summary>
        /// 栏目独立访客流量
        /// </summary>
        public DbSet<NodeUniqueVisitorTraffic> NodeUniqueVisitorTraffics { get; set; }
        /// <summary>
        /// 栏目指定站点关联表
        /// </summary>
        public DbSet<NodeAllowDesignatedSiteRelation> NodeAllowDesignatedSiteRelations { get; set; }
        /// <summary>
        /// 栏目订阅状态表
        /// </summary>
        public DbSet<UserNodeSubscribe> UserNodeSubscribes { get; set; }
        /// <summary>
        /// 用户浏览记录表
        /// </summary>
        public DbSet<UserBrowseRecord> UserBrowseRecords { get; set; }
        /// <summary>
        /// 用户点赞记录表
        /// </summary>
        public DbSet<UserLikesRecord> UserLikesRecords { get; set; }
        /// <summary>
        /// 用户收藏记录表
        /// </summary>
        public DbSet<UserFavoritesRecord> UserFavoritesRecords { get; set; }

        #endregion

        #region 分类
        /// <summary>
        /// 政府信息
        /// </summary>
        public DbSet<PublicInformation> PublicInformations { get; set; }

        /// <summary>
        /// 档案
        /// </summary>
        public DbSet<Archive> Archives { get; set; }

        /// <summary>
        /// 自定义分类
        /// </summary>
        public DbSet<CustomerCategory> CustomerCategories { get; set; }

        /// <summary>
        /// 专题分类
        /// </summary>
        public DbSet<ThemeCategory> ThemeCategories { get; set; }
        /// <summary>
        /// 专项分类
        /// </summary>
        public DbSet<GroupCategory> GroupCategories { get; set; }
        #endregion

        #region 视图模型

        /// <summary>
        /// 上下篇表
        /// </summary>
        public DbSet<PrevAndNextViewModel> PrevAndNextViewModels { get; set; }
        #endregion

        /// <summary>
        /// 登录日志表
        /// </summary>
        public DbSet<SigninLog> SigninLogs { get; set; }
        /// <summary>
        /// 特殊模型类型推送规则
        /// </summary>
        public DbSet<AllowCrossMoldPushTargetContentMold> AllowCrossMoldPushTargetContentMolds { get; set; }

        /// <summary>
        /// 政务服务事项分类
        /// </summary>
        public DbSet<ArchiveCategory> ArchiveCategories { get; set; }
        /// <summary>
        /// 承办处室
        /// </summary>
        public DbSet<UndertakeOffice> UndertakeOffices { get; set; }
        /// <summary>
        /// 保密级别
        /// </summary>
        public DbSet<ConfidentialityLevel> ConfidentialityLevels { get; set; }
        /// <summary>
        /// 登记批次
        /// </summary>
        public DbSet<FileCategory> FileCategories { get; set; }
        /// <summary>
        /// 保密期限
        /// </summary>
        public DbSet<ConfidentialityPeriod> ConfidentialityPeriods { get; set; }
        /// <summary>
        /// 缓急程度
        /// </summary>
        public DbSet<EmergencyLevel> EmergencyLevels { get; set; }
        /// <summary>
        /// 字段用户权限
        /// </summary>
        public DbSet<FieldUserPermission> FieldUserPermissions { get; set; }
        /// <summary>
        /// The DbSet properties above register their entity types. This override adds what
        /// conventions cannot infer: optional or required links, delete behavior, composite keys,
        /// keyless types and property access. This module's rules come before the base call and the
        /// statistics configuration comes after it, so where two calls set the same property, the
        /// later call wins.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {

            // The administrator link is optional, so a relation row can point to an administrator
            // group instead. With Cascade, deleting an administrator deletes its relation rows
            // instead of leaving them with a dangling key.
            modelBuilder.Entity<NodePermissionSetRelation>().HasOne(n => n.Administrator).WithMany().IsRequired(false)
                .HasForeignKey(n => n.AdministratorId)
                .OnDelete(DeleteBehavior.Cascade);
            // Administrator groups follow the same pattern: deleting a group removes every
            // relation row that names it, so permission sets lose that group without separate
            // cleanup.
            modelBuilder.Entity<NodePermissionSetRelation>().HasOne(n => n.AdministratorGroup).WithMany().IsRequired(false)
                .HasForeignKey(n => n.AdministratorGroupId)
                .OnDelete(DeleteBehavior.Cascade);
            // A relation row cannot exist without its permission set, and deleting the set
            // cascades to all of its relation rows. No foreign key property is named here, so EF
            // Core chooses it by convention.
            modelBuilder.Entity<NodePermissionSet>().HasMany(r => r.NodePermissionSetRelations)
                .WithOne(s => s.NodePermissionSet)
                .IsRequired(true).OnDelete(DeleteBehavior.Cascade);
            // Restrict means a site cannot be deleted while any special tag still references it.
            // Those tags must be removed or reassigned first, or the save fails.
            modelBuilder.Entity<SpecialTag>().HasOne(r => r.Site).WithMany().IsRequired(true).HasForeignKey(a => a.SiteId).OnDelete(DeleteBehavior.Restrict);
            // The TagId and ContentId pair is the primary key, so an article carries a given tag
            // at most once. Adding the same pair a second time fails.
            modelBuilder.Entity<ArticleTagRelation>().HasKey(x => new { x.TagId, x.ContentId });
            // Together with the next line, this turns the relation into a many-to-many join:
            // Tag.Articles lists the join rows for one tag, and Content.Tags lists those for one
            // article.
            modelBuilder.Entity<ArticleTagRelation>().HasOne(x => x.Tag).WithMany(x => x.Articles).HasForeignKey(x => x.TagId);
            modelBuilder.Entity<ArticleTagRelation>().HasOne(x => x.Content).WithMany(x => x.Tags).HasForeignKey(x => x.ContentId);
            // Photos use the same composite-key join as articles, so each photo and tag pair is
            // also unique.
            modelBuilder.Entity<PhotoTagRelation>().HasKey(x => new { x.TagId, x.ContentId });
            // Tag.Photos and Content.Tags are the two sides of the photo join.
            modelBuilder.Entity<PhotoTagRelation>().HasOne(x => x.Tag).WithMany(x => x.Photos).HasForeignKey(x => x.TagId);
            modelBuilder.Entity<PhotoTagRelation>().HasOne(x => x.Content).WithMany(x => x.Tags).HasForeignKey(x => x.ContentId);
            // Special tags are keyed by TagId and SpecialId, and their rows are reached through
            // the Special.Tags and SpecialTag.Specials navigations.
            modelBuilder.Entity<SpecialTagRelation>().HasKey(x => new { x.TagId, x.SpecialId });
            modelBuilder.Entity<SpecialTagRelation>().HasOne(x => x.SpecialTag).WithMany(x => x.Specials).HasForeignKey(x => x.TagId);
            modelBuilder.Entity<SpecialTagRelation>().HasOne(x => x.Special).WithMany(x => x.Tags).HasForeignKey(x => x.SpecialId);
            // A node that another node references cannot be deleted while the reference exists.
            // Using Restrict here, while the owning-node link below uses Cascade, stops two
            // foreign keys from the node table into this table from both cascading. Some
            // providers, such as SQL Server, reject that combination as multiple cascade paths.
            modelBuilder.Entity<NodeReferenceRelation>().HasOne(r=>r.ReferenceNode).WithMany().IsRequired(true)
                .HasForeignKey(n=>n.ReferenceNodeId)
                .OnDelete(DeleteBehavior.Restrict);
            // A content mold cannot be deleted while any field permission points to it.
            modelBuilder.Entity<FieldPermission>().HasOne(pi => pi.ContentMold).WithMany().IsRequired(true).OnDelete(DeleteBehavior.Restrict);
            // Field permissions may exist without an extend field. When an extend field is
            // deleted, its permissions are deleted with it.
            modelBuilder.Entity<ContentExtendField>().HasMany(pi => pi.FieldPermissions).WithOne(pi=>pi.ContentExtendField).IsRequired(false).OnDelete(DeleteBehavior.Cascade);
            // Deleting the owning node removes its own reference rows, while the ReferenceNode
            // link above blocks deleting the target. For example, if node A references node B,
            // deleting A removes the row, but deleting B fails until that row is gone.
            modelBuilder.Entity<NodeReferenceRelation>().HasOne(n => n.Node).WithMany(x=>x.NodeReferenceRelations).IsRequired(true).OnDelete(DeleteBehavior.Cascade);
            // This type is keyless, so EF Core never tracks, inserts or updates these rows; they
            // are read-only query results. ToView(null) clears any view mapping, so the rows come
            // only from queries the caller writes.
            modelBuilder.Entity<PrevAndNextViewModel>().HasNoKey().ToView(null);
            // EF Core reads and writes TopPriorityDate through the property getter and setter
            // instead of a backing field. Any logic in those accessors therefore runs both when
            // rows are loaded and when they are saved. The same applies to the five content types
            // below.
            modelBuilder.Entity<Article>().Property(o => o.TopPriorityDate).UsePropertyAccessMode(PropertyAccessMode.Property);
            modelBuilder.Entity<Photo>().Property(o => o.TopPriorityDate).UsePropertyAccessMode(PropertyAccessMode.Property);
            modelBuilder.Entity<Video>().Property(o => o.TopPriorityDate).UsePropertyAccessMode(PropertyAccessMode.Property);
            modelBuilder.Entity<PublicInformation>().Property(o => o.TopPriorityDate).UsePropertyAccessMode(PropertyAccessMode.Property);
            modelBuilder.Entity<Archive>().Property(o => o.TopPriorityDate).UsePropertyAccessMode(PropertyAccessMode.Property);
            modelBuilder.Entity<Content>().Property(o => o.TopPriorityDate).UsePropertyAccessMode(PropertyAccessMode.Property);

            // This call runs after this module's rules. If the base context configures the same
            // relationships or properties, its settings are applied later and take precedence.
            base.OnModelCreating(modelBuilder);

            // The statistics configuration is applied last, so its conversions replace any earlier
            // conversion on the same statistics properties.
            modelBuilder.ApplyConfiguration(new ContentManageStatisticConfiguration());
        }

        /// <summary>
        /// Keeps the column mapping for the statistics entity in one place; it is applied only from
        /// OnModelCreating.
        /// </summary>
        private class ContentManageStatisticConfiguration : IEntityTypeConfiguration<ContentManageStatistic>
        {
            public ContentManageStatisticConfiguration()
            {
            }

            /// <summary>
            /// 图表配置、筛选条件与系列以 JSON 文本保存
            /// </summary>
            public void Configure(EntityTypeBuilder<ContentManageStatistic> builder)
            {
                // Option is stored as JSON text through Newtonsoft.Json. On read, a stored JSON
                // literal null deserializes to null and is replaced by a new Option, so readers
                // get an object instead of null for that value.
                builder.Property(s => s.Option).HasConversion(o => JsonConvert.SerializeObject(o), s => JsonConvert.DeserializeObject<Option>(s) ?? new Option());
                // The search constraint round-trips through its own Serialized text. Create must
                // accept exactly what Serialized produces, or a loaded row will not match what was
                // saved.
                builder.Property(s => s.SearchConstraint).HasConversion(c => c.Serialized, s => SearchConstraint.Create(s));
                // Series constraints follow the same Serialized and Create round trip as search
                // constraints.
                builder.Property(s => s.SeriesConstraint).HasConversion(c => c.Serialized, s => SeriesConstraint.Create(s));
            }
        }
    }
}
