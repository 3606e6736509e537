/*
 * Adds a settable Inputter string to the private nested ScoreByApproveDataCountTempViewModel,
 * extending both partial ArticleScoreLogic and its partial nested class.
 */
using DradeZo.Foundation;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using Microsoft.EntityFrameworkCore;
using DradeZo.Modules.Weibo.Models;
using Microsoft.AspNetCore.Http;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class ArticleScoreLogic : BaseLogic<ArticleScore, GenericRepository<ArticleScore, ContentManageDbContext>>
    {
        private partial class ScoreByApproveDataCountTempViewModel
        {
            /// <summary>
            /// Has no initializer, so it is null until assigned; only ArticleScoreLogic code can
            /// use it.
            /// </summary>
            public string Inputter { get; set; }
        }
    }
}
