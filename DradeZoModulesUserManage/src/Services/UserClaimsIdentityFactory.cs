/*
 * Builds the sign-in claims identity for a User keyed by int. The base factory creates the
 * identity, then email and mobile phone claims are added only when those fields are non-empty.
 */
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNet.Identity;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.UserManage.Services
{
    public class UserClaimsIdentityFactory : ClaimsIdentityFactory<User, int>
    {
        public override async Task<ClaimsIdentity> CreateAsync(UserManager<User, int> manager, User user, string authenticationType)
        {
            var identity = await base.CreateAsync(manager, user, authenticationType);
            if (!string.IsNullOrEmpty(user.Email))
            {
                identity.AddClaim(new Claim(ClaimTypes.Email, user.Email));
            }
            if (!string.IsNullOrEmpty(user.PhoneNumber))
            {
                identity.AddClaim(new Claim(ClaimTypes.MobilePhone, user.PhoneNumber));
            }
            // Claim rejects a null value, so this step needs UserName to be set.
            identity.AddClaim(new Claim(ClaimTypes.Name, user.UserName));
            return identity;
        }
    }
}
