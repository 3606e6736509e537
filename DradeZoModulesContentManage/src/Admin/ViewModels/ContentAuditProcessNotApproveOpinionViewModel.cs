/*
 * Holds one rejection opinion from an audit process: its text, the administrator who gave it, and
 * when.
 */
using System;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    public class ContentAuditProcessNotApproveOpinionViewModel
    {
        public string NotApproveOpinion { get; set; }

        public string AdministratorName { get; set; }

        public DateTime NotApproveTime { get; set; }
    }
}
