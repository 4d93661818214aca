/*
 * Serves update checks and update packages to desktop clients. The two LAS routes use the Update
 * folder under the application base directory. The two terminal routes look up the station type by
 * serial number and choose a subfolder of StationsUpdate from it. Checks go through
 * Updater.UpdateCheck and downloads through Updater.Update, each given the folder path and the
 * caller's version list. Every action catches all exceptions and answers false, 204 No Content or
 * null, so a failure looks the same as having no update.
 */
using Microsoft.AspNetCore.Mvc;
using System.IO;
using System.Text;
using Microsoft.AspNetCore.Authorization;
using Swashbuckle.AspNetCore.Annotations;
using Service.Core.Storage;
using Service.Helpers;
using Service.Utils.Updater;
using Service.Models.AppDbContext;
using Service.Controllers.Desktop.Models;

namespace Service.Controllers.Desktop
{
    /// <summary>
    /// Every route here can be called without authentication.
    /// </summary>
    [AllowAnonymous]
    [Route("api.svc")]
    public class UpdateController : ApiController
    {
        public UpdateController(UserService userService) : base(userService)
        {
        }

        [HttpPost]
        [Route("las/upd_IsUpdateAvailable")]
        [SwaggerOperation(Summary = "Проверка наличия обновления для LAS")]
        public bool LasIsUpdateAvailable([FromBody] List<string> versions)
        {
            try
            {
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Update");
                // The client's version list is passed to Updater.UpdateCheck unchanged.
                return Updater.UpdateCheck(path, versions);
            }
            catch
            {
                return false;
            }
        }

        [HttpPost]
        [Route("it/IsUpdateAvailable")]
        [SwaggerOperation(Summary = "Проверка наличия обновления для Intercative Terminal")]
        public bool ItIsUpdateAvailable([FromBody] ItUpdateCheckRequestDTO request)
        {
            try
            {
                // FirstOrDefault keeps the first row returned, and a serial number with no station
                // type ends the check as false.
                var stationType = AppDbContext.ItStationTypeGet(request.SerialNumber).FirstOrDefault();

                if (stationType == null)
                    return false;


                // Types 1, 3, 6 and 8 map to /SmartStand, 2 and 5 to /SelfReturn, and 4 to
                // /Safekeeper. Types 7, 9 and any other value throw, and the catch below turns
                // that into false. ItUpdateGet holds the same table but returns null where this
                // one throws, so change both together.
                var updateFolder =
                    stationType.StationTypeID switch
                    {
                        1 => "/SmartStand",
                        2 => "/SelfReturn",
                        3 => "/SmartStand",
                        4 => "/Safekeeper",
                        5 => "/SelfReturn",
                        6 => "/SmartStand",
                        7 => throw new InvalidOperationException("Update not available for type 7"),
                        8 => "/SmartStand",
                        9 => throw new InvalidOperationException("Update not available for type 9"),
                        _ => throw new InvalidOperationException("Unknown station type")
                    };

                // The slash sits inside the interpolated literal, so type 4 gives the relative
                // segment StationsUpdate/Safekeeper. Passed to Path.Combine as its own argument,
                // /Safekeeper would count as rooted and drop the base directory.
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, $"StationsUpdate{updateFolder}");

                return Updater.UpdateCheck(path, request.Versions);
            }
            catch
            {
                return false;
            }
        }

        [HttpPost]
        [Route("it/Update")]
        [SwaggerOperation(Summary = "Получить обновление для IT-станции по серийному номеру")]
        public IActionResult ItUpdateGet([FromBody] ItUpdateCheckRequestDTO request)
        {
            try
            {
                var stationType = AppDbContext.ItStationTypeGet(request.SerialNumber).FirstOrDefault();
                if (stationType == null)
                    return NoContent();

                // Unsupported types map to null here and lead to 204 through the check below, not
                // through an exception.
                var updateFolder = 
                    stationType.StationTypeID switch
                    {
                        1 => "/SmartStand",
                        2 => "/SelfReturn",
                        3 => "/SmartStand",
                        4 => "/Safekeeper",
                        5 => "/SelfReturn",
                        6 => "/SmartStand",
                        7 => null,
                        8 => "/SmartStand",
                        9 => null,
                        _ => null
                    };

                if (string.IsNullOrEmpty(updateFolder))
                    return NoContent();

                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, $"StationsUpdate{updateFolder}");
                // A null stream from Updater.Update means there is nothing to send and becomes
                // 204.
                var memoryStream = Updater.Update(path, request.Versions);

                if (memoryStream == null)
                    return NoContent();

                // The File result writes the stream as the response body and disposes it
                // afterwards.
                return File(memoryStream, "application/octet-stream");
            }
            catch
            {
                return NoContent();
            }
        }

        [HttpPost]
        [Route("las/upd_Update")]
        [SwaggerOperation(Summary = "Получить обновление для LAS")]
        public IActionResult UpdateGet([FromBody] List<string> versions)
        {
            try
            {
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Update");
                var memoryStream = Updater.Update(path, versions);

                if (memoryStream == null)
                    return NoContent();

                return File(memoryStream, "application/octet-stream");
            }
            catch
            {
                return NoContent();
            }
        }

        [HttpGet]
        [Route("las/upd_UpdateInfoGet")]
        [SwaggerOperation(Summary = "Получить лог обновления LAS")]
        public string[] UpdateInfoGet()
        {
            try
            {
                string logPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Update", "update_log.txt");
                // A missing log gives null, not an empty array.
                if (!System.IO.File.Exists(logPath))
                    return null;
                // The log is decoded as code page 1251. On .NET Core that code page needs
                // CodePagesEncodingProvider registered, or GetEncoding throws and the catch
                // returns null. Splitting on \n keeps any \r at line ends and adds a trailing
                // empty entry when the file ends with a newline.
                return System.IO.File.ReadAllText(logPath, Encoding.GetEncoding(1251)).Split("\n");
            }
            catch
            {
                return null;
            }
        }
    }
}
