using Service.Frame.DataReader2JsObject;
using Service.Models.AppDbContext;
using Service.Utils;
using AppContextBase = Service.Core.Storage.UserContext;
using authLogin = Service.Models.AppDbContext.AuthLogin;
using DBUtils = Service.Utils.DBUtils;
using static System.Console;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.AspNetCore.Builder;
using Microsoft.EntityFrameworkCore.Internal;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.AspNetCore.Http.Headers;
using Microsoft.Extensions.Primitives;
using Npgsql;
using System.Security.Policy;
using Service.Core.Permission;

namespace Service.Core.Storage
{
    public partial class UserService
    {
        void CheckForManualDbChanges(IConfiguration configuration) { 
            var appDbContext    = GetAppDbContext();
        }
        [JsStatic]
        public static readonly HashSet<Role> RolesWithSub = [];
    }  //- Class
}  //- Namespace
