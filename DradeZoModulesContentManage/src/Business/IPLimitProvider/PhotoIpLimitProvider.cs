/*
 * Supplies a photo's IP limit, preferring the model already placed in the current request's items
 * over a lookup through PhotoLogic. Photos have no parent limits.
 */
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.IPLimit;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;

namespace DradeZo.Modules.ContentManage.Business.IPLimitProvider;

public class PhotoIPLimitProvider : IIPLimitProvider
{
    private readonly PhotoLogic photoLogic;

    public PhotoIPLimitProvider(PhotoLogic photoLogic)
    {
        this.photoLogic = photoLogic;
    }

    /// <summary>
    /// When any object is stored under "ContetModel", no lookup is made. If that object is not a
    /// Photo, the cast gives null and so does the result.
    /// </summary>
    public string GetIPLimit(int id)
    {
        if (HttpContextTemp.Current.Items["ContetModel"] != null)
        {
            Photo contetModel = HttpContextTemp.Current.Items["ContetModel"] as Photo;
            return contetModel?.IPLimit;
        }
        Photo contet = photoLogic.GetEntity(id);
        return contet?.IPLimit;
    }

    public IEnumerable<string> GetParentIPLimit(int id)
    {
        return null;
    }
}
