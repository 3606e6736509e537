/*
 * Holds one rejection opinion on content, together with the administrator's name and the time it
 * was given.
 */
using System;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    public class ContentNotApproveOpinionViewModel
    {
        public string NotApproveOpinion { get; set; }

        public string AdministratorName { get; set; }

        public DateTime NotApproveTime { get; set; }
    }
}
