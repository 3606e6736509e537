/*
 * Kinds of contact address: a phone number or an email address.
 */
namespace DradeZo.Modules.UserManage.Models
{
    public enum ContactAddressType
    {
        PhoneNumber, EmailAddress
    }
}
