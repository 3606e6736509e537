/*
 * Sends Identity messages as SMS by posting a form-encoded From/To/Body request to an HTTP API
 * under Basic authentication. Each SendAsync call creates its own HttpClient, sets the
 * Authorization header from BasicAuthToken, and posts the content GetBody builds from the
 * message's destination and body. The message subject is not sent.
 */
using Microsoft.AspNet.Identity;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace DradeZo.Modules.UserManage.Services
{
    public class SmsService : IIdentityMessageService
    {
        private string Url => "https://api.twilio.com/2010-04-01/Accounts/YOUR_TWILIO_ACCOUNT_SID/SMS/Messages";
        private string BasicAuthToken
        {
            get
            {
                // HTTP Basic credentials are the account id and token joined by a colon, UTF-8
                // encoded, then Base64.
                var strcat = "YOUR_TWILIO_ACCOUNT_SID" + ":" + "YOUR_TWILIO_AUTH_TOKEN";
                var credentialBytes = Encoding.UTF8.GetBytes(strcat);
                return Convert.ToBase64String(credentialBytes);
            }
        }
        private const string Sid = "YOUR_TWILIO_ACCOUNT_SID"; //账号Id
        private const string Token = "YOUR_TWILIO_AUTH_TOKEN";//授权令牌
        private const string FromPhone = "YOUR_TWILIO_FROM_PHONE";
        public async Task SendAsync(IdentityMessage message)
        {
            HttpClient client = new HttpClient();
            client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", BasicAuthToken);
            await client.PostAsync(Url, GetBody(message));
        }

        private HttpContent GetBody(IdentityMessage msg)
        {
            // FormUrlEncodedContent percent-encodes these values, so a leading plus in an
            // international number survives transport.
            var nameValueCollection = new[]
            {
                new KeyValuePair<string, string>("From", FromPhone),
                new KeyValuePair<string, string>("To", msg.Destination),
                new KeyValuePair<string, string>("Body", msg.Body)
            };
            return new FormUrlEncodedContent(nameValueCollection);
        }
    }
}
