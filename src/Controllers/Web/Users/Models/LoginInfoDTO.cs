/*
 * Holds a login name, current and new passwords, an optional role type and three name parts as a
 * plain data shape.
 */
namespace Service.Controllers.Web.Users.Models
{
    public class LoginInfoDTO
    {
        public string Login { get; set; }
        public string Password { get; set; }
        public string NewPassword { get; set; }
        /// <summary>
        /// Nullable, so a body may omit the role entirely.
        /// </summary>
        public int? RoleTypeID { get; set; }
        public string FirstName { get; set; }
        public string SecondName { get; set; }
        public string LastName { get; set; }
    }
}
