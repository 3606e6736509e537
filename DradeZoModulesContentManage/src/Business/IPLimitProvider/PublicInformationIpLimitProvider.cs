/*
 * Supplies the IP limit of a public-information item. It takes the model cached for the current
 * request under "ContetModel" when one exists; otherwise it loads the item by id through
 * PublicInformationLogic. No parent limits are reported.
 */
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.IPLimit;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;

namespace DradeZo.Modules.ContentManage.Business.IPLimitProvider;

public class PublicInformationIPLimitProvider : IIPLimitProvider
{
    private readonly PublicInformationLogic publicInformationLogic;

    public PublicInformationIPLimitProvider(PublicInformationLogic publicInformationLogic)
    {
        this.publicInformationLogic = publicInformationLogic;
    }

    /// <summary>
    /// Any non-null request item wins over the id. If that item is some other type, null is
    /// returned even if a record with this id has a limit.
    /// </summary>
    public string GetIPLimit(int id)
    {
        if (HttpContextTemp.Current.Items["ContetModel"] != null)
        {
            PublicInformation contetModel = HttpContextTemp.Current.Items["ContetModel"] as PublicInformation;
            return contetModel?.IPLimit;
        }
        PublicInformation contet = publicInformationLogic.GetEntity(id);
        return contet?.IPLimit;
    }

    public IEnumerable<string> GetParentIPLimit(int id)
    {
        return null;
    }
}
