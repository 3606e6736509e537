/*
 * Routes Identity messages to the mailer synchronously and returns an already completed task, so
 * awaiting callers resume only after the mail call has returned.
 */
using Microsoft.AspNet.Identity;
using System;
using System.Net.Mail;
using System.Threading.Tasks;
namespace DradeZo.Modules.UserManage.Services
{
    public class EmailService : IIdentityMessageService
    {

        public Task SendAsync(IdentityMessage message)
        {
            try
            {
                DradeZo.Foundation.Mail.Mailer.Send(message.Destination, message.Subject, message.Body);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Task.FromResult(0);
        }
    }
}
