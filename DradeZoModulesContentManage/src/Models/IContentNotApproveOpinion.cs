using System;
using DradeZo.Modules.Common.Models;


namespace DradeZo.Modules.ContentManage.Models
{
/// <summary>
    /// 信息重审不占审核流程的打回修改意见表
    /// </summary>
    public interface IContentNotApproveOpinion
    {


        /// <summary>
        /// 打回意见Id
        /// </summary>
        int OpinionId { get; set; }

        /// <summary>
        /// 信息Id
        /// </summary>
        int ContentId { get; set; }

        /// <summary>
        /// 打回修改意见
        /// </summary>
        string NotApproveOpinion { get; set; }

        /// <summary>
        /// 管理员ID
        /// </summary>
        int AdministratorId { get; set; }


        /// <summary>
        /// 管理员对象
        /// </summary>
        Administrator Administrator { get; set; }


        /// <summary>
        /// 记录打回时间
        /// </summary>
        DateTime NotApproveTime { get; set; }
    }
}
