using System.Threading.Tasks;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Utilities;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// Stand-in for the site-group notice channel, an outside service: no site of this repository receives these
    /// notices (the module's Api has no action for them). Each notice is written to the file log with its type, the
    /// external site and the content it concerns.
    /// </summary>
    public static class NoticeConfig
    {
        /// <summary>
        /// 向外部站点 externalSiteId 发出关于内容 contentId 的通知
        /// </summary>
        public static Task Notice(string message, NoticeType noticeType, int? externalSiteId, int contentId)
        {
            Logger.AddFileLogByAsync($"站群通知（{noticeType.GetDisplayName()}）外部站点 {externalSiteId}，内容 {contentId}：{message}");
            return Task.CompletedTask;
        }
    }
}
