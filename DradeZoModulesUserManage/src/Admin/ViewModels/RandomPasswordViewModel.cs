/*
 * Carries a newly generated password for a member, shown read-only, together with an email address
 * and a hidden department id passed along by the form.
 */
namespace DradeZo.Modules.UserManage.Admin.ViewModels
{
    using DradeZo.Foundation.Annotations;

    public class RandomPasswordViewModel
    {
        [Id]
        public int UserId { get; set; }

        [Text("新密码", ReadOnly = true)]
        public string Password { get; set; }

        [Email("电子邮箱")]
        public string Email { get; set; }

        [Text(Hidden = true)]
        public string TreeDepartmentId { get; set; }
    }
}
