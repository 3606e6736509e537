/*
 * Entity holding one scoring row for an article. It carries five integer scores (content, photo,
 * merge, time and remuneration), a Scored flag, the score time and the scorer's name. It links to
 * its article through ContentId and to its site through SiteId.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.Common.Models;
using Toolbelt.ComponentModel.DataAnnotations.Schema.V5;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 文章评分
    /// </summary>
    [DisplayName("文章评分")]
    public class ArticleScore
    {
        #region Primitive Properties

        /// <summary>
        /// Key is set explicitly because the name ScoreId matches neither Id nor ArticleScoreId,
        /// which are the names EF picks up by convention.
        /// </summary>
        [Id]
        [Key]
        public int ScoreId { get; set; }

        /// <summary>
        /// 文章Id
        /// </summary>
        [SuperordinateId]
        [Integer("文章Id", Hidden = true)]
        public int ContentId { get; set; }

        /// <summary>
        /// Binds this navigation to ContentId rather than to a conventionally named ArticleId.
        /// </summary>
        [ForeignKey("ContentId")]
        public virtual Article Article { get; set; }

        /// <summary>
        /// The Toolbelt IndexColumn attribute puts a database index on SiteId, as it does on each
        /// score column below.
        /// </summary>
        [IndexColumn]
        [Integer("站点Id", ShowForEdit = false)]
        public int SiteId { get; set; }

        /// <summary>
        /// Pairs with SiteId by naming convention, since no ForeignKey attribute is given.
        /// </summary>
        public virtual Site Site { get; set; }

        /// <summary>
        /// 管理员名
        /// </summary>
        [Unmodifiable]
        [Text("管理员名", Hidden = true)]
        public string AdministratorName { get; set; }

        /// <summary>
        /// 内容分数
        /// </summary>
        [IndexColumn]
        [Integer("内容分数")]
        public int ContentScore { get; set; }

        /// <summary>
        /// 图片分数
        /// </summary>
        [IndexColumn]
        [Integer("图片分数")]
        public int PhotoScore { get; set; }

        /// <summary>
        /// 合稿分数
        /// </summary>
        [IndexColumn]
        [Integer("合稿分数")]
        public int MergeScore { get; set; }

        /// <summary>
        /// 时效分数
        /// </summary>
        [IndexColumn]
        [Integer("时效分数")]
        public int TimeScore { get; set; }

        /// <summary>
        /// 稿费分数
        /// </summary>
        [IndexColumn]
        [Integer("稿费分数")]
        public int Remuneration { get; set; }

        /// <summary>
        /// 是否已评分
        /// </summary>
        [Boolean("已评分", Hidden = true)]
        public bool Scored { get; set; }

        /// <summary>
        /// 评分时间
        /// </summary>
        [IndexColumn]
        [Unmodifiable]
        [CurrentDateTime("评分时间")]
        public DateTime ScoreTime { get; set; }
        #endregion Primitive Properties
    }
}
