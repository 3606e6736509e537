using System;

namespace DradeZo.SiteFactory.Model.Work
{
    /// <summary>
    /// 工作分类所绑定的自定义表单（PE_WorkCategoryCustomForm）及其模板
    /// </summary>
    [Serializable]
    public class WorkCategoryCustomFormInfo
    {
        /// <summary>
        /// 初始化 WorkCategoryCustomFormInfo 类的新实例。
        /// </summary>
        public WorkCategoryCustomFormInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public WorkCategoryCustomFormInfo(bool isNull)
        {
            IsNull = isNull;
        }

        /// <summary>
        /// 是否为空记录
        /// </summary>
        public bool IsNull { get; private set; }

        /// <summary>
        /// 绑定ID
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 工作分类ID
        /// </summary>
        public int WorkCategoryId { get; set; }

        /// <summary>
        /// 自定义表单（模型）ID
        /// </summary>
        public int CustomFormId { get; set; }

        /// <summary>
        /// 后台录入模板
        /// </summary>
        public string TemplateOfAdmin { get; set; }

        /// <summary>
        /// 会员录入模板
        /// </summary>
        public string TemplateOfUser { get; set; }

        /// <summary>
        /// 后台查看模板
        /// </summary>
        public string TemplateOfAdminView { get; set; }
    }
}
