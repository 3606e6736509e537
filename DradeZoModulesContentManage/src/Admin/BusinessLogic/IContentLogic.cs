/*
 * Contract for looking up one content entity by its integer id.
 */
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public interface IContentLogic
    {
        IContent GetContentEntity(int contentId);
    }
}
