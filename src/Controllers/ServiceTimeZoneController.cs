using Microsoft.AspNetCore.Mvc;
using Service.Models.AppDbContext;

namespace Service.Controllers
{
    using Service.Core.Permission;
    using Service.Core.Storage;
    using System.Net.WebSockets;
    using TimeZoneReadType = Int32;

    [Permission(Role.Any)]
    public class ServiceTimeZoneController : ApiController
    {
        public ServiceTimeZoneController(UserService userService) 
            : base(userService)
        {
        
        }

        [HttpPost]
        public double Handshake([FromBody]TimeZoneReadType clientTzOffset)
        {
            UserContext.TimeZoneOffset = clientTzOffset;
            return UserContext.ServiceTimezoneOffset;
        }
    }
}
