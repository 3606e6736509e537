/*
 * Returns a mold's type as an integer. It asks ContentMoldLogic for the mold with the given id and
 * casts that mold's MoldType enum.
 */
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class ContentMoldProvider : IContentMoldProvider, IInjectedService
    {

        private readonly ContentMoldLogic contentMoldLogic;

        public ContentMoldProvider(ContentMoldLogic contentMoldLogic)
        {
            this.contentMoldLogic = contentMoldLogic;
        }

        public int GetModeType(int moldId)
        {
            // The cast gives the enum's numeric value. The entity is used without a null check, so
            // moldId must exist.
            return (int)contentMoldLogic.GetEntity(c => c.MoldId == moldId).MoldType;
           
        }
    }
}
