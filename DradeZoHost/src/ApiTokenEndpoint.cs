/*
 * Handles a client-credentials token request from a posted form. It checks grant_type and a
 * numeric client_id, then looks for an enabled data exchange interface with that Id and a matching
 * secret. On success it returns a bearer token issued by ApiTokenStore.
 */
using System.Linq;
using System.Threading.Tasks;
using DradeZo.Foundation.Power;
using DradeZo.Modules.Common.Data;
using Microsoft.AspNetCore.Http;

namespace DradeZo.Host
{
    /// <summary>
    /// 接口访问令牌（/token/）：以数据交换接口的 Id（client_id）和密钥（client_secret）换取令牌，即 WebApiHelper.GetApiToken 所请求的
    /// </summary>
    public static class ApiTokenEndpoint
    {
        public static async Task<IResult> Issue(HttpRequest request, CommonDbContext dbContext)
        {
            var form = await request.ReadFormAsync();
            // A missing or non-numeric client_id fails TryParse and gives invalid_request, just
            // like a wrong grant_type.
            if (form["grant_type"] != "client_credentials" || !int.TryParse(form["client_id"], out var interfaceId))
            {
                return Results.BadRequest(new { error = "invalid_request" });
            }
            string secret = form["client_secret"];
            var valid = dbContext.DataExchangeInterfaces.Any(d => d.DataExchangeInterfaceId == interfaceId && d.Enable && d.SecretKey == secret);
            if (!valid)
            {
                return Results.BadRequest(new { error = "invalid_client" });
            }
            // expires_in is in seconds, so ExpiresMinutes is multiplied by 60; for example, 30
            // minutes gives 1800.
            return Results.Json(new { access_token = ApiTokenStore.Issue(interfaceId), token_type = "bearer", expires_in = ApiTokenStore.ExpiresMinutes * 60 });
        }
    }
}
