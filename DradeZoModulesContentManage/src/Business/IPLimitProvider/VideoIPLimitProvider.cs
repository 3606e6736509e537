/*
 * Supplies a video's IP limit from the request-scoped "ContetModel" item, or else from VideoLogic
 * by id. It never reports parent limits.
 */
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.IPLimit;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;

namespace DradeZo.Modules.ContentManage.Business.IPLimitProvider;

public class VideoIPLimitProvider : IIPLimitProvider
{
    private readonly VideoLogic videoLogic;

    public VideoIPLimitProvider(VideoLogic videoLogic)
    {
        this.videoLogic = videoLogic;
    }

    public string GetIPLimit(int id)
    {
        // A non-null item under this key short-circuits the lookup. If the item is not a Video,
        // the result is null.
        if (HttpContextTemp.Current.Items["ContetModel"] != null)
        {
            Video contetModel = HttpContextTemp.Current.Items["ContetModel"] as Video;
            return contetModel?.IPLimit;
        }
        Video contet = videoLogic.GetEntity(id);
        return contet?.IPLimit;
    }

    public IEnumerable<string> GetParentIPLimit(int id)
    {
        return null;
    }
}
