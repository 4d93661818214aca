/*
 * Base controller for the api/[controller] routes. On first access it fetches a database context
 * from the injected UserService and reads the per-request user context from the HttpContext. It
 * then keeps both for the life of the controller instance.
 */
using Service.Core.Storage;
using Service.Models.AppDbContext;
using Microsoft.AspNetCore.Mvc;


namespace Service.Controllers
{
    [ApiController]
    [Route("api/[controller]")]

    public class ApiController : ControllerBase
    {
        AppDbContext _AppDbContext;
        protected readonly  UserService UserServiceInstance;

         /// <summary>
         /// The context is created on first use and then reused, so every action on one controller
         /// instance works against the same context and its tracked entities.
         /// </summary>
         protected AppDbContext AppDbContext{
            get {
                if (_AppDbContext == null) _AppDbContext = UserServiceInstance.GetAppDbContext();
                return _AppDbContext; 
            }
        }

        UserContext _UserContext;
        protected UserContext UserContext 
        {
        get {
            // UserContextRead is called on the UserService type with the current HttpContext, and
            // the result is cached so later reads in the same request return the same object.
            if (_UserContext == null) _UserContext = UserService.UserContextRead(HttpContext);
            return _UserContext; 
        }
    }

        
        //----------------------------------------------
        public ApiController(UserService userService)
        {
            UserServiceInstance = userService;
        }
    }  //- class
}  //- ns
