/*
 * Lets callers fetch all extended fields of a content model by sending a MediatR request carrying
 * the model id. The handler queries the field logic, builds the list synchronously and returns it
 * as an already completed task. A model id with no fields gives an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using MediatR;

namespace DradeZo.Modules.ContentManage.Business;

/// <summary>
///     获取扩展字段的请求
/// </summary>
public class GetExtendFieldsRequest : IRequest<List<ContentExtendField>>
{
    public GetExtendFieldsRequest(int moldId)
    {
        MoldId = moldId;
    }

    /// <summary>
    /// 模型Id
    /// </summary>
    public int MoldId { get; set; }
}

/// <summary>
///     获取扩展字段的请求处理器
/// </summary>
public class GetExtendFieldsRequestHandler : IRequestHandler<GetExtendFieldsRequest, List<ContentExtendField>>
{
    private readonly ContentExtendFieldLogic contentExtendFieldLogic;

    public GetExtendFieldsRequestHandler(ContentExtendFieldLogic contentExtendFieldLogic)
    {
        this.contentExtendFieldLogic = contentExtendFieldLogic;
    }

    /// <summary>
    /// 获取扩展字段
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    public Task<List<ContentExtendField>> Handle(GetExtendFieldsRequest request, CancellationToken cancellationToken)
    {
        var moldId = request.MoldId;
        // ToList runs the query now, so the returned task already holds the finished list.
        var result = contentExtendFieldLogic.GetMany(x => x.MoldId == moldId).ToList();
        return Task.FromResult(result);
    }
}
