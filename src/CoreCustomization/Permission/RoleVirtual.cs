/*
 * Extra role value Anonymous, set at 10000, far above every Role value.
 */
using Service.Core;
using System.ComponentModel.DataAnnotations;

namespace Service.CoreCustomization.Permission
{
    [JsEnum]
    public enum RoleVirtual
    {
        [Display(Name = "anonymous")]
        Anonymous = 10000
    }
}
