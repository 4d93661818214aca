/*
 * Application roles with display names. SA is -1 and Any is 0, so the named roles start at 1, and
 * three members have empty Display names.
 */
using System.ComponentModel.DataAnnotations;
using Service.Core;

namespace Service.Core.Permission
{
    [JsEnum]
    public enum Role
    {
        [Display(Name = "Суперадмин")]
        SA = -1,

        [Display(Name = "Любой авторизированный пользователь")]
        Any = 0,

        [Display(Name = "")]
        Администратор = 1,

        [Display(Name = "")]
        Пользователь = 2,

        [Display(Name = "")]
        Mobile = 3,
    }
}
