/*
 * Records a not-approved opinion for a content item through the shared base controller and, when
 * that succeeds, marks the content itself as not approved. The base action runs first. The
 * content's status and status time are changed only after it succeeds, and the content is then
 * passed with the opinion to the external site group sync.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 内容未审核意见管理
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class ContentNotApproveOpinionController : BaseNotApproveOpinionController<ContentNotApproveOpinion, ContentNotApproveOpinionLogic>
    {

        private readonly ContentLogic contentLogic;


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="logic"></param>
        public ContentNotApproveOpinionController(ContentNotApproveOpinionLogic logic, ContentLogic contentLogic, ILogger<ContentNotApproveOpinionController> logger)
            : base(logic, logger)
        {
            this.contentLogic = contentLogic;
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [ValidateInput(false)]
        public override ActionResult CreateNotApproveOpinion(ContentNotApproveOpinion model)
        {
            ActionResult actionResult = base.CreateNotApproveOpinion(model);
            // The cast requires the base action to return a ContentResult. Success is detected
            // only by the word success appearing in its text, and any other reply leaves the
            // content untouched.
            if (((ContentResult)actionResult).Content.Contains("success"))//内容未审核意见添加成功
            {
                //修改内容审核状态
                var content = contentLogic.GetEntity(c => c.ContentId == model.ContentId);//根据id获取内容对象
                content.Status = Status.NotApprove;//状态改为未审核
                content.StatusUpdateTime = DateTime.Now;//更新时间
                //判断同步
                contentLogic.SyncExternalSiteGroupNotApproveStatus(content, model);
            }

            return actionResult;
        }

        

    }
}
