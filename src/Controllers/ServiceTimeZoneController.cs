/*
 * Lets any signed-in client report its time-zone offset, stores it on the request's user context
 * and returns the service's own offset.
 */
using Microsoft.AspNetCore.Mvc;
using Service.Models.AppDbContext;

namespace Service.Controllers
{
    using Service.Core.Permission;
    using Service.Core.Storage;
    using System.Net.WebSockets;

    [Permission(Role.Any)]
    public class ServiceTimeZoneController : ApiController
    {
        public ServiceTimeZoneController(UserService userService) 
            : base(userService)
        {
        
        }

        [HttpPost]
        public double Handshake([FromBody]int clientTzOffset)
        {
            // The value is stored on the UserContext object read and cached for this request.
            UserContext.TimeZoneOffset = clientTzOffset;
            return UserContext.ServiceTimezoneOffset;
        }
    }
}
