/*
 * Defines one site's audit process: a required name, a level count from 0 to 9, and two flags for
 * skipping levels and for sending returned content to the lowest level. The process owns a
 * collection of steps. Two unmapped members carry step data on the object only while it lives.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// Uses nameof, so the display column follows AuditProcessName through renames. Its label and
    /// remark describe IsStepAudit = true as allowing later steps to approve before earlier ones.
    /// </summary>
    [DisplayColumn(nameof(AuditProcessName))]
    [DisplayName("审核流程")]
    public class AuditProcess:ISiteConstraint
    {
        /// <summary>
        /// The name AuditProcessId matches the EF &lt;Type&gt;Id key convention.
        /// </summary>
        [Id]
        public int AuditProcessId { get; set; }

        /// <summary>
        /// 所属站点Id
        /// </summary>
        [Description("所属站点Id")]
        [SuperordinateId]
        public int SiteId { get; set; }

        /// <summary>
        /// 所属站点
        /// </summary>
        public virtual Common.Models.Site Site { get; set; }

        /// <summary>
        /// 审核流程名称
        /// </summary>
        [GridSearch]
        [GridColumn]
        [Required]
        [Text("流程名称", Order = 1)]
        public string AuditProcessName { get; set; }

        /// <summary>
        /// 审核流程级数
        /// </summary>
        [Integer("流程层级", TemplateHint = "Level", MinValue = 0, MaxValue = 9, DefaultValue = "0")]
        public int AuditProcessLevel { get; set; }

        /// <summary>
        /// 是否可以跨级进行审核
        /// </summary>
        [Boolean("是否允许跨级审核", DefaultValue = false,
            Remark =
                "当设置成“允许跨级审核”时，对于同一篇待审信息，流程中的所有步骤的管理员都可以在“待我审核的信息”列表中看到并进行审核操作，后面步骤的管理员可以跳过前面步骤直接审核通过。<br>" +
                "当设置成“不允许跨级审核”时，也就是设置为逐级审核，则对于同一篇待审信息，下一步骤的管理员必须等待上一步骤的管理员审核通过后才能在“待我审核的信息”列表中看到并进行审核操作。")]
        public bool IsStepAudit { get; set; }

        /// <summary>
        /// 退审稿是否直接退回最下级
        /// </summary>
        [ToolTip("退回内容时是否直接退回到最低级审核级别的待审核状态。")]
        [Boolean("是否直接退回", DefaultValue = false, ShowForDisplay = false, ShowForEdit = false)]
        public bool IsDirectNotApprove { get; set; }

        /// <summary>
        /// 审核流程备注
        /// </summary>
        [MultilineText("描述")]
        public string Description { get; set; }

        /// <summary>
        /// 流程步骤
        /// </summary>
        public virtual ICollection<AuditProcessStep> AuditProcessSteps { get; set; }

        /// <summary>
        /// Not stored in the database. It holds whatever calling code assigns, and it is null
        /// unless set.
        /// </summary>
        [NotMapped]
        public virtual Dictionary<string, List<int>> AuditProcessStepData { get; set; }

        /// <summary>
        /// Also unmapped and null unless assigned; nothing here fills it from AuditProcessSteps.
        /// </summary>
        [NotMapped]
        public virtual List<string> AuditProcessStepName { get; set; }
    }
}
