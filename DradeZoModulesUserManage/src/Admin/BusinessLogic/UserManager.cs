/*
 * Identity user manager for User with int keys. The store constructor sets a custom claims
 * factory, a validator that allows non-alphanumeric user names, an 8-character minimum password
 * length, and email and SMS services. Create builds one over the request's UserDbContext and adds
 * a token provider when data protection is available.
 */
namespace DradeZo.Modules.UserManage.Admin.BusinessLogic
{
    using Microsoft.AspNet.Identity;
    using DradeZo.Modules.Common.Models;
    using DradeZo.Modules.UserManage.Models;
    using DradeZo.Modules.UserManage.Data;
    using DradeZo.Modules.UserManage.Services;

    using Microsoft.AspNet.Identity.Owin;
    using Microsoft.Owin;

    public class UserManager : UserManager<User, int>
    {
        public UserManager(IUserStore<User, int> store)
            : base(store)
        {
            ClaimsIdentityFactory = new UserClaimsIdentityFactory();
            UserValidator = new UserValidator<User, int>(this){AllowOnlyAlphanumericUserNames = false};
            PasswordValidator = new PasswordValidator{RequiredLength = 8};
            EmailService = new EmailService();
            SmsService = new SmsService();
        }

        /// <summary>
        /// This constructor uses MemberStore and skips the validators and services set above.
        /// </summary>
        public UserManager() : base(new MemberStore())
        {

        }

        public static UserManager Create(IdentityFactoryOptions<UserManager> options, IOwinContext context)
        {
            var manager = new UserManager(new UserStore(context.Get<UserDbContext>()));

            var dataProtectionProvider = options.DataProtectionProvider;
            if (dataProtectionProvider != null)
            {
                // Without this provider, generating reset tokens fails, which ModifyPassword in
                // UserLogic depends on.
                manager.UserTokenProvider =
                    new DataProtectorTokenProvider<User, int>(dataProtectionProvider.Create("ASP.NET Identity"));
            }
            return manager;
        }
    }
}
