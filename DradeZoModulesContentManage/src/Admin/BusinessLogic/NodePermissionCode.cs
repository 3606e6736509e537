using AutoMapper;
using AutoMapper.QueryableExtensions;
using System.ComponentModel.DataAnnotations;
using DradeZo.Foundation.Abstractions;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;


namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// These are permission codes checked for node operations. The string value is what gets
    /// compared, not the constant name, so editing a value changes which checks match.
    /// AuditProcess, AuditProcessCancel, AuditProcessEdit and AuditProcessDelete are separate
    /// codes: granting one does not grant the others. Manage covers the information wizard page,
    /// and Recycle covers the recycle bin.
    /// </summary>
    public static class NodePermissionCode
    {
        /// <summary>
        /// 编辑
        /// </summary>
        public const string Edit = "Edit";


        /// <summary>
        /// 删除
        /// </summary>
        public const string Delete = "Delete";


        /// <summary>
        /// 审核
        /// </summary>
        public const string Audit = "Audit";



        /// <summary>
        /// 详情
        /// </summary>
        public const string Details = "Details";


        /// <summary>
        /// 标签
        /// </summary>
        public const string Tag = "Tag";



        /// <summary>
        /// 评分
        /// </summary>
        public const string Score = "Score";



        /// <summary>
        /// 历史版本
        /// </summary>
        public const string History = "History";

        /// <summary>
        /// 信息向导（管理页面）
        /// </summary>
        public const string Manage = "Manage";

        /// <summary>
        /// 回收站管理
        /// </summary>
        public const string Recycle = "Recycle";

        /// <summary>
        /// 审核流程
        /// </summary>
        public const string AuditProcess = "AuditProcess";

        /// <summary>
        /// 撤销审核
        /// </summary>
        public const string AuditProcessCancel = "AuditProcessCancel";

        /// <summary>
        /// 评论列表
        /// </summary>
        public const string Comment = "Comment";

        /// <summary>
        /// 管理列表查看审核流程删除
        /// </summary>
        public const string AuditProcessDelete = "AuditProcessDelete";

        /// <summary>
        /// 管理列表查看审核流程编辑
        /// </summary>
        public const string AuditProcessEdit = "AuditProcessEdit";





    }
}
