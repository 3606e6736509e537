/*
 * Records a not-approved opinion for an article. Once the base controller reports success, it
 * marks the related article as not approved, stamps the current time, and passes the article with
 * the opinion to ArticleLogic to sync that status to the other sites in the group.
 */
using System;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Security;
using System.Linq;
using DradeZo.Foundation.Mvc;
using Microsoft.Extensions.Logging;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 文章未通过意见管理
    /// </summary>
    [LicensedModule("ContentManage"), Area("ContentManage")]
    public class ArticleNotApproveOpinionController : BaseNotApproveOpinionController<ArticleNotApproveOpinion, ArticleNotApproveOpinionLogic>
    {
        private readonly ArticleLogic articleLogic;

        public ArticleNotApproveOpinionController(ArticleNotApproveOpinionLogic logic, ArticleLogic articleLogic, ILogger<ArticleNotApproveOpinionController> logger) : base(logic, logger)
        {
            this.articleLogic = articleLogic;
        }

        /// <summary>
        /// 创建未通过意见
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [ValidateInput(false)]
        [ValidateAntiForgeryToken, HttpPost]
        public override ActionResult CreateNotApproveOpinion(ArticleNotApproveOpinion model)
        {
            var result = base.CreateNotApproveOpinion(model);

            // Success is detected by the text "success" inside the response body. The cast assumes
            // the base action returns a ContentResult, and any other result type would throw here.
            if (((ContentResult)result).Content.Contains("success"))
            {
                //未通过，必须修改文章状态
                var article = articleLogic.GetEntity(c => c.ContentId == model.ContentId);
                // The article is found by the opinion's ContentId, and its status and time are set
                // on this instance before the sync call receives it.
                article.Status = Status.NotApprove;
                article.StatusUpdateTime = DateTime.Now;

                //同步其他站点的文章状态
                articleLogic.SyncExternalSiteGroupNotApproveStatus(article, model);
            }
            return result;
        }
    }
}
