/*
 * Exposes api/Users endpoints that read module access per login, role types and the login list,
 * and write module access, each through one stored-procedure wrapper on AppDbContext. Every call
 * except the role-type lookup passes UserContext.OwnerID, so reads and writes are scoped to the
 * caller's owner. The class allows any role. The two access writes also carry a Permission
 * attribute naming the administrator role.
 */
using Microsoft.AspNetCore.Mvc;
using Service.Controllers.Web.Users.Models;
using Service.Core.Permission;
using Service.Core.Storage;
using Service.Models;
using Swashbuckle.AspNetCore.Annotations;

namespace Service.Controllers.Web.Users
{
    using AppDbContext = Service.Models.AppDbContext;

    [Permission(Role.Any)]
    [Route("api/Users")]
    public class UsersController : ApiController
    {
        /// <summary>
        /// UserService goes to the ApiController base; the actions read OwnerID from the inherited
        /// UserContext.
        /// </summary>
        public UsersController(UserService userService) : base(userService) { }

        [HttpGet]
        [Route("ModulesAccess")]
        [SwaggerOperation(Summary = "Получить доступ к модулям для пользователя")]
        public List<AppDbContext.WebLoginAccessGet_Result> ModulesAccessGet(int? loginID)
        {
            // A null loginID is passed through unchanged, so the procedure decides what a missing
            // login means; ToList materializes the rows before serialization.
            return AppDbContext.WebLoginAccessGet(loginID, UserContext.OwnerID).ToList();
        }

        [HttpGet]
        [Route("RoleTypes")]
        [SwaggerOperation(Summary = "Получить роли пользователей")]
        public List<AppDbContext.WebRoleTypesGet_Result> RoleTypes_Get()
        {
            // Role types take no owner argument and are the same list for every caller.
            return AppDbContext.WebRoleTypesGet().ToList();
        }

        [HttpGet]
        [SwaggerOperation(Summary = "Получить список пользователей")]
        public List<AppDbContext.WebLoginsGet_Result> List_Get(string searchString, int? sortID, int? filterID,
            int? sortDirection, int? rowsOnPage, int? rowsOffset)
        {
            // The procedure expects sortDirection before filterID, which is the reverse of this
            // action's parameter order, so the arguments are reordered here.
            return AppDbContext.WebLoginsGet(UserContext.OwnerID, searchString, sortID, sortDirection, filterID, rowsOnPage, rowsOffset).ToList();
        }

        [HttpPost]
        [Route("Access")]
        [Permission(Role.Администратор)]
        [SwaggerOperation(Summary = "Добавить права пользователя на доступ к модулям")]
        public bool Access_Post([FromBody] LoginAccessDTO access)
        {   
            // POST and PUT call the same modify procedure with identical arguments, so the
            // procedure handles both creating and editing. The flags are positional and must stay
            // in the order the procedure declares.
            AppDbContext.WebLoginAccessModify(access.LoginID, UserContext.OwnerID, access.IsViewMonitoring, access.IsViewEAS, access.IsViewSafeKeepers,
                               access.IsViewStations, access.IsViewSmartShelves, access.IsViewDesktopReaders,
                               access.IsViewACS, access.IsViewLibrarian, access.IsViewBookKeeping,
                               access.IsViewReports, access.IsViewKPIAnalytic, access.isViewFaceDetect, access.IsViewUsers, access.IsViewSettings);
            // The result is always true; a failing procedure call surfaces as an exception
            // instead.
            return true;
        }

        [HttpPut]
        [Route("Access")]
        [Permission(Role.Администратор)]
        [SwaggerOperation(Summary = "Редактировать права пользователя на доступ к модулям")]
        public bool Access_Put([FromBody] LoginAccessDTO access)
        {
            // Same call as Access_Post; only the HTTP verb differs.
            AppDbContext.WebLoginAccessModify(access.LoginID, UserContext.OwnerID, access.IsViewMonitoring, access.IsViewEAS, access.IsViewSafeKeepers,
                               access.IsViewStations, access.IsViewSmartShelves, access.IsViewDesktopReaders,
                               access.IsViewACS, access.IsViewLibrarian, access.IsViewBookKeeping,
                               access.IsViewReports, access.IsViewKPIAnalytic, access.isViewFaceDetect, access.IsViewUsers, access.IsViewSettings);
            return true;
        }
    }
}
