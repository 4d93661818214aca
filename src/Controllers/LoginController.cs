/*
 * Exposes login endpoints for the current request's login and owner. It reads module access, user
 * info and settings, and it creates, edits and soft-deletes logins within the caller's owner. It
 * also issues, refreshes and closes sessions through UserService, changes the caller's password
 * and, for SA, signs in as another login. Queries go through the lazily created AppDbContext and
 * the UserContext inherited from ApiController. Creates, edits and deletes each take a fresh stamp
 * from StampGenerator before SaveChanges.
 */
using Service.Core;
using authModel = Service.Core.Models;
using Service.Core.Storage;
using Service.Models;
using Service.Models.AppDbContext;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.IdentityModel.Tokens;
using Swashbuckle.AspNetCore.Annotations;
using WebUserDTO = Service.Controllers.Web.Users.Models.LoginInfoDTO;
using Service.Utils.StampGenerator;
using Service.Controllers.Web.Base.Models;
using Service.Core.Permission;

namespace Service.Controllers
{
    //----------------------------------------------
    public class LoginController(UserService userService
                        ) : ApiController(userService)
    {
        /// <summary>
        /// This is the same injected instance the base stores as UserServiceInstance. Inside this
        /// class, calls such as UserService.Auth and GetPassAndSalt resolve to this field.
        /// </summary>
        readonly UserService UserService = userService;
        //----------------------------------------------
        [HttpGet]
        [Route("ModulesAccess")]
        [SwaggerOperation(Summary = "Получить доступ к модулям")]
        public List<WebLoginAccessGet_Result> ModulesAccessGet()
        {
            // The query is scoped by both login and owner from the request context, and ToList
            // materialises the rows before the action returns.
            return AppDbContext.WebLoginAccessGet(UserContext.LoginID, UserContext.OwnerID).ToList();
        }
        //----------------------------------------------
        [HttpGet]
        [Route("Info")]
        [SwaggerOperation(Summary = "Получить информацию о пользователе")]
        public List<WebLoginInfoGet_Result> Info()
        {
            return AppDbContext.WebLoginInfoGet(UserContext.LoginID, UserContext.OwnerID).ToList();
        }
        //----------------------------------------------
        [HttpGet]
        [Route("Settings")]
        [SwaggerOperation(Summary = "Получить настройки пользователя")]
        public SettingsDTO Settings()
        {
            // Each settings group takes the first row returned, or a default-constructed object
            // when the query yields none, so the DTO never carries a null group.
            var ais         = (AppDbContext.PropAisGet(UserContext.LoginID, UserContext.OwnerID))               .FirstOrDefault() ?? new ();
            var common      = (AppDbContext.PropCommonGet(UserContext.LoginID, UserContext.OwnerID))            .FirstOrDefault() ?? new ();
            var email       = (AppDbContext.PropEmailGet(UserContext.LoginID, UserContext.OwnerID))             .FirstOrDefault() ?? new ();
            var faceDetect  = (AppDbContext.PropFaceDetectGet(UserContext.LoginID, UserContext.OwnerID))        .FirstOrDefault() ?? new ();
            var proxy       = (AppDbContext.PropProxyGet(UserContext.LoginID, UserContext.OwnerID))             .FirstOrDefault() ?? new ();

            return new SettingsDTO() { AIS = ais, Common = common, Email = email, FaceDetect = faceDetect, Proxy = proxy };
        }
        //----------------------------------------------
        [HttpPost]
        [Route("Info")]
        [SwaggerOperation(Summary = "Добавить нового пользователя")]
        public ActionResult<int?> Post([FromBody]WebUserDTO login)
        {        
            // Names are compared after trimming and lowercasing, and only within the caller's
            // owner, so " Admin " and "admin" collide for one owner but not across owners. A clash
            // returns the LoginAlreadyInUse status value as an ordinary result, and it is checked
            // before the role type.
            if (AppDbContext.AuthLogins.Any(x => x.Login == login.Login.Trim().ToLower() && x.OwnerId == UserContext.OwnerID)) return (int)EnumLoginStatus.LoginAlreadyInUse;
            if (login.RoleTypeID == null) return BadRequest("invalid role type");
            
            // Only the hash and salt produced by UserService are stored on the new login, in
            // PassMd5 and PassSalt.
            var (passHash, passSalt) = UserService.GetPassAndSalt(login.Password);

            // Blank or whitespace-only name parts fall back to the default name text instead of
            // being stored empty.
            var firstName   = string.IsNullOrWhiteSpace(login.FirstName)    ? "Администратор" : login.FirstName.Trim();
            var secondName  = string.IsNullOrWhiteSpace(login.SecondName)   ? "Администратор" : login.SecondName.Trim();
            var lastName    = string.IsNullOrWhiteSpace(login.LastName)     ? "Администратор" : login.LastName.Trim();
            var now = DateTime.UtcNow;

                                    
            var stamp = StampGenerator.NextStamp(AppDbContext);
            // The login is stored trimmed and lowercased, matching the duplicate check above, and
            // it expires ten years after its creation time.
            var newLogin = new AuthLogin() { OwnerId = UserContext.OwnerID, Login = login.Login.Trim().ToLower(),PassMd5 = passHash,  PassSalt = passSalt, FirstName = firstName, SecondName = secondName, LastName = lastName, DateCreated = now, Expired = now.AddYears(10), IsDeleted = false, Stamp = stamp };
            AppDbContext.AuthLogins.Add( newLogin);
            // This save comes first so the database assigns newLogin.Id, which the role row below
            // needs as its LoginId.
            AppDbContext.SaveChanges();

            AppDbContext.AuthLoginRoles.Add(new AuthLoginRole() { LoginId = newLogin.Id, RoleTypeId = login.RoleTypeID.Value });
            AppDbContext.SaveChanges();

            return newLogin.Id;
        }
        //----------------------------------------------
        [HttpPut]
        [Route("Info")]
        [SwaggerOperation(Summary = "Редактировать карточку пользователя")]
        public int? Put([FromBody] WebUserDTO login)
        {
            // The login is matched exactly as sent, without trimming or lowercasing, so it finds
            // only a value equal to the stored form.
            var existingLogin = AppDbContext.AuthLogins.FirstOrDefault(x => x.Login == login.Login && x.OwnerId == UserContext.OwnerID);

            if (existingLogin == null) return (int)EnumLoginStatus.LoginDoesntExist;

            existingLogin.FirstName  = string.IsNullOrWhiteSpace(login.FirstName) ? "Администратор" : login.FirstName.Trim();
            existingLogin.SecondName = string.IsNullOrWhiteSpace(login.SecondName) ? "Администратор" : login.SecondName.Trim();
            existingLogin.LastName   = string.IsNullOrWhiteSpace(login.LastName) ? "Администратор" : login.LastName.Trim();

            // Only the first role row for the login is updated. When the login has no role row or
            // RoleTypeID is null, the role is left unchanged and no row is added.
            var existingRole = AppDbContext.AuthLoginRoles.FirstOrDefault(r => r.LoginId == existingLogin.Id);
            if (existingRole != null && login.RoleTypeID != null)
            {
                existingRole.RoleTypeId = login.RoleTypeID.Value;
            }

            // The name changes, the role change and the new stamp are persisted together in one
            // SaveChanges.
            existingLogin.Stamp = StampGenerator.NextStamp(AppDbContext);
            AppDbContext.SaveChanges();

            return existingLogin.Id;
        }
        //----------------------------------------------
        [HttpDelete]
        [Route("Info")]
        [SwaggerOperation(Summary = "Удалить пользователя")]
        public int? Delete([FromBody] WebUserDTO login)
        {
            // Same exact-match lookup as Put, limited to the caller's owner.
            var existingLogin = AppDbContext.AuthLogins.FirstOrDefault(x => x.Login == login.Login && x.OwnerId == UserContext.OwnerID);
            if (existingLogin == null) return (int)EnumLoginStatus.LoginDoesntExist;
            // This is a soft delete: the row stays, with IsDeleted set and a new stamp.
            existingLogin.IsDeleted = true;
            existingLogin.Stamp     = StampGenerator.NextStamp(AppDbContext);
            AppDbContext.SaveChanges();
            return existingLogin.Id;
        }
        //----------------------------------------------
        [HttpPost]
        [ProducesResponseType(typeof(authModel.AuthPack), 200)]
        [SwaggerOperation(Summary = "Получить bearer токен (Basic-auth)")]
        [JsFlatParameters]
        public IActionResult Authenticate([FromBody] AuthenticateModel model)
        {
            // Client details from the request go to UserService.Auth with the credentials and
            // remember-me flag. A null user yields 401 carrying the service's message, otherwise
            // the AuthPack is returned with 200.
            var clientMetaData = new authModel.ClientMetaData(HttpContext);
            var (user,message) = UserService.Auth(model.Login, model.Pass, model.IsRememberMe, clientMetaData);
            
            if (user == null)
            {
                return Unauthorized(message);
            }
            return Ok(user);
        }
        //----------------------------------------------
        [HttpPost]
        [Route("ChangePass")]
        [SwaggerOperation(Summary = "Изменить пароль текущего пользователя пользователя")]
        [Permission(Role.Any)]
        public int ChangePass([FromBody] string newPass)
        {
            // This acts on the caller's own login from the request context. It returns -1 when
            // that row is missing and 1 after the new hash and salt are saved.
            var (passHash, passSalt) = UserService.GetPassAndSalt(newPass);
            var login = AppDbContext.AuthLogins.FirstOrDefault(x => x.Id == UserContext.LoginId);
            if (login == null) return -1;
            login.PassSalt = passSalt;
            login.PassMd5 = passHash;
            AppDbContext.SaveChanges();
            return 1;
        }
        //----------------------------------------------
        [HttpPost]
        [Route("Refresh")]
        [SwaggerOperation(Summary = "Обновить сессию пользователя")]
        [AllowAnonymous]
        public ActionResult<authModel.AuthPack> Refresh([FromBody]Guid? refreshToken)
        {
            
            // This endpoint is anonymous. A missing token is rejected with 400 before UserService
            // is consulted, and a token the service rejects also gives 400.
            if (refreshToken == null)
            {
                return BadRequest("invalid token");
            };
            var clientMetaData = new authModel.ClientMetaData(HttpContext);
            var user = UserService.Auth(refreshToken.Value, clientMetaData);
            if (user == null)
            {
                return BadRequest("invalid user or password");
            }

            return user;
        }
        //----------------------------------------------
        [HttpPost]
        [Route("LogOut")]
        [SwaggerOperation(Summary = "Закрыть сессию пользователя")]
        public int LogOut([FromBody]Guid refreshToken)
        {
            // Returns 1 once UnAuth completes, without inspecting any outcome of that call.
            UserService.UnAuth(refreshToken, false);
            return 1;
        }
        //----------------------------------------------
        [HttpPost]
        [Route("LoginAsById")]
        [Permission(Role.SA)]
        public ActionResult<authModel.AuthPack> As(int loginID)
        {
            // Restricted to SA. The id is checked to exist before a session is generated for it.
            var login = AppDbContext.AuthLogins.Where(x => x.Id == loginID).FirstOrDefault();
            if (login == null) return BadRequest("invalid user");
            return LoginAsGenContext(loginID);
        }
        //----------------------------------------------
        [HttpPost]
        [Route("LoginAsByLogin")]
        [Permission(Role.SA)]
        public ActionResult<authModel.AuthPack> AsByLogin(string login)
        {
            // A null name becomes empty and is rejected. Otherwise the name is lowercased and
            // compared with each stored login lowercased, with no owner filter, so the first match
            // across all owners wins.
            login = login?.ToLower() ?? "";
            if (login.Length < 1) return BadRequest("invalid user");
            var authLogin = AppDbContext.AuthLogins.Where(x => x.Login.ToLower() == login).FirstOrDefault();
            if (authLogin == null)
            {
                return BadRequest("invalid user");
            }
            return LoginAsGenContext(authLogin.Id);
        }
        //----------------------------------------------
        [NonAction]
        ActionResult<authModel.AuthPack> LoginAsGenContext(int loginID)
        {
            // Shared by both sign-in-as actions. UserService.Auth receives only the login id and
            // current client details, with no password, and a null result gives 400.
            var user = UserService.Auth(loginID, new authModel.ClientMetaData(HttpContext));
            
            if (user == null)
            {
                return BadRequest("invalid user or password");
            }
            return user;
        }
    } //- class
}  //- ns
