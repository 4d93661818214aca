/*
 * Exposes service-type, employee and service endpoints under api/Personal, each a thin wrapper
 * that forwards request values to one AppDbContext routine and returns its rows as a list or its
 * row count. All actions except Types_Get also pass UserContext.OwnerID. The owner id's position
 * in the argument list differs between routines, so each call must follow its own routine's
 * parameter order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Service.Core.Permission;
using Service.Core.Storage;
using Service.Models;
using Service.Controllers.Web.Personal.Models;
using Swashbuckle.AspNetCore.Annotations;

namespace Service.Controllers.Web.Personal
{
    using AppDbContext = Service.Models.AppDbContext;

    [Permission(Role.Any)]
    [Route("api/Personal")]
    public class PersonalController : ApiController
    {
        public PersonalController(UserService userService) : base(userService) { }

        #region Типы услуг

        [HttpGet, Route("Types")]
        [SwaggerOperation(Summary = "Получить типы услуг")]
        public List<AppDbContext.WebKpiServicesTypesGet_Result> Types_Get()
        {
            return AppDbContext.WebKpiServicesTypesGet().ToList();
        }

        #endregion

        #region Сотрудники

        /// <summary>
        /// With no route of its own this action answers GET on api/Personal itself.
        /// </summary>
        [HttpGet]
        [SwaggerOperation(Summary = "Получить список сотрудников")]
        public List<AppDbContext.WebKpiEployeesGet_Result> Employees_Get(Guid? libraryID, string searchString)
        {
            // Owner id goes second here, between libraryID and searchString; in Services_Get it
            // goes last.
            return AppDbContext.WebKpiEployeesGet(libraryID, UserContext.OwnerID, searchString).ToList();
        }

        [HttpGet, Route("Employee/Dashboard")]
        [SwaggerOperation(Summary = "Получить дашборд по сотруднику")]
        public List<AppDbContext.WebKpiServicesCountByEmployeeGet_Result> EmployeeDashboard_Get(int? loginID)
        {
            return AppDbContext.WebKpiServicesCountByEmployeeGet(loginID, UserContext.OwnerID).ToList();
        }

        [HttpGet, Route("Employee/Report")]
        [SwaggerOperation(Summary = "Получить отчёт по сотруднику для отрисовки графика")]
        public List<AppDbContext.WebKpiReportByEmployeeGet_Result> EmployeeReport_Get(int? loginID, DateTime? dateStart, DateTime? dateEnd)
        {
            return AppDbContext.WebKpiReportByEmployeeGet(loginID, UserContext.OwnerID, dateStart, dateEnd).ToList();
        }

        #endregion

        #region Услуги

        [HttpGet, Route("Services")]
        [SwaggerOperation(Summary = "Получить список услуг")]
        public List<AppDbContext.WebKpiServicesGet_Result> Services_Get(Guid? libraryID, string searchString)
        {
            return AppDbContext.WebKpiServicesGet(libraryID, searchString, UserContext.OwnerID).ToList();
        }

        [HttpPost, Route("Service")]
        [SwaggerOperation(Summary = "Добавить услугу")]
        public int? Services_Post([FromBody] KpiServiceDTO s)
        {
            // Starts at -1 and is returned as the ref call leaves it.
            int? rowscount = -1;
            // Services_Post and Services_Put send exactly the same arguments, so the HTTP verb
            // alone does not tell the routine whether to add, edit or delete; only the body values
            // differ.
            AppDbContext.WebKpiServiceModify(s.ID, s.Name, s.TypeID, s.IsAuthRequired, s.IsDeleted, s.LibraryID, UserContext.OwnerID, ref rowscount);
            return rowscount;
        }

        [HttpPut, Route("Service")]
        [SwaggerOperation(Summary = "Редактировать или удалить услугу", Description = "Чтобы удалить услугу, необходимо передать isDeleted: true")]
        public int? Services_Put([FromBody] KpiServiceDTO s)
        {
            int? rowscount = -1;
            // Deletion goes through this same call with IsDeleted true; nothing in the action
            // distinguishes it.
            AppDbContext.WebKpiServiceModify(s.ID, s.Name, s.TypeID, s.IsAuthRequired, s.IsDeleted, s.LibraryID, UserContext.OwnerID, ref rowscount);
            return rowscount;
        }

        [HttpGet, Route("Services/Report")]
        [SwaggerOperation(Summary = "Получить отчёт по оказанным услугам")]
        public List<AppDbContext.WebKpiReportServicesGet_Result> ServicesReport_Get(Guid? libraryID, DateTime? dateStart, DateTime? dateEnd, string searchString, int? sortID, int? sortDirection)
        {
            // sortID and sortDirection are passed through unchecked; their meaning is left to the
            // routine.
            return AppDbContext.WebKpiReportServicesGet(libraryID, UserContext.OwnerID, dateStart, dateEnd, searchString, sortID, sortDirection).ToList();
        }
        [HttpGet, Route("Service/Report")]
        [SwaggerOperation(Summary = "Получить отчёт по отдельной услуге")]
        public List<AppDbContext.WebKpiReportByServiceGet_Result> ServiceReport_Get(int? serviceID, DateTime? dateStart, DateTime? dateEnd)
        {
            // A serviceID or date absent from the query binds as null and reaches the routine as
            // null.
            return AppDbContext.WebKpiReportByServiceGet(serviceID, UserContext.OwnerID, dateStart, dateEnd).ToList();
        }

        [HttpGet, Route("Service/History")]
        [SwaggerOperation(Summary = "Получить историю по отдельной услуге")]
        public List<AppDbContext.WebKpiHistoryByServiceGet_Result> ServiceHistory_Get(int? serviceID, DateTime? dateStart, DateTime? dateEnd, int? sortID, int sortDirection, int? rowsOnPage, int? rowsOffset)
        {
            // sortDirection is a non-nullable int here, so an omitted query value binds as 0
            // instead of null as in ServicesReport_Get.
            return AppDbContext.WebKpiHistoryByServiceGet(serviceID, UserContext.OwnerID, dateStart, dateEnd, sortID, sortDirection, rowsOnPage, rowsOffset).ToList();
        }
        #endregion Услуги
    }
}
