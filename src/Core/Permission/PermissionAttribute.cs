/*
 * An MVC authorization filter for controllers or actions that admits a request only when the
 * current user holds every listed plain role and, for each role that carries sub-IDs, owns the
 * sub-ID the request names in its query string or body. The constructor sorts the given roles into
 * plain and sub roles using UserService.RolesWithSub. OnAuthorization skips endpoints marked
 * AllowAnonymous, reads the user context from the HttpContext and runs CheckRoles and
 * CheckSubRoles. Sub-role checks read the body from the string that HttpContext.Items holds under
 * "BufferedRequestBody".
 */
using System.Net;
using System.Text.Json;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Service.Core.Permission;
using Service.Core.Storage;

namespace Service.Core.Permission
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class PermissionAttribute : Attribute, IAuthorizationFilter
    {
        readonly IList<Role> _roles;
        readonly IList<Role> _rolesSub;
        /// <summary>
        /// A role goes to _rolesSub when RolesWithSub contains it, otherwise to _roles, so a role
        /// is never in both lists.
        /// </summary>
        public PermissionAttribute(params Role[] roles)
        {
            _roles = roles.Where(r => !UserService.RolesWithSub.Contains(r)).ToArray();
            _rolesSub = roles.Where(r => UserService.RolesWithSub.Contains(r)).ToArray();
        }

        /// <summary>
        /// With Role.Any listed, any non-null user passes; otherwise every listed role must be in
        /// the user's set. An empty _roles gives 0 == 0, which passes.
        /// </summary>
        bool CheckRoles(UserContext user)
        {
            if (user != null && _roles.Contains(Role.Any))
            {
                return true;
            }
            else
            {
                int coincidences = 0;
                var ownedRoles = user.GetRoles();

                foreach (var role in _roles)
                {
                    if (ownedRoles.Contains((int)role))
                    {
                        coincidences++;
                    }
                }

                return coincidences == _roles.Count;
            }
        }

        /// <summary>
        /// A value of -1 in the user's sub-ID set matches any sub-ID. The query parameter is looked
        /// up by the enum member's name exactly as written.
        /// </summary>
        async Task<bool> CheckSubRoles(UserContext user, HttpContext context)
        {
            if (_rolesSub.Count == 0) return true;

            int rolesSucceed = 0, rolesFound = 0; //Без Any
            var userSubRoles = user.GetSubRoles();
            foreach (var roleSub in _rolesSub)
            {
                string roleSubName = roleSub.ToString();
                var roleSubValueStr = context.Request.Query[roleSubName].ToString();
                if (roleSubValueStr.Length > 0) //subID присутствует и не null
                {
                    bool isParsed = int.TryParse(roleSubValueStr, out int subValue);
                    rolesFound++;
                    if (!userSubRoles.ContainsKey((int)roleSub)) //Нет такой подроли
                    {
                        return false;
                    }
                    var roleSubRoles = userSubRoles[(int)roleSub];
                    if (isParsed && (roleSubRoles.Contains(-1) || roleSubRoles.Contains(subValue)))
                    {
                        rolesSucceed++;
                    }
                }
            }
            // With two sub roles both present in the query and only one matching, rolesSucceed is
            // 1 and rolesFound is 2, so the second test returns false without reading the body.
            if (rolesSucceed == _rolesSub.Count) return true;
            if (rolesFound == _rolesSub.Count) return false;

            // The body is lowercased so its JSON keys compare with the lowercased enum names used
            // below.
            var bodyStr = (context.Items["BufferedRequestBody"] as string).ToLower();
            if (bodyStr.Length > 0)
            {
                // With a single sub role, a body that is only an integer counts as that sub-ID.
                if (_rolesSub.Count == 1)
                {
                    bool isParsed = int.TryParse(bodyStr, out int subValue);
                    if (isParsed && userSubRoles.ContainsKey((int)_rolesSub[0]))
                    {
                        var roleSubRoles = userSubRoles[(int)_rolesSub[0]];
                        if (roleSubRoles.Contains(-1) || roleSubRoles.Contains(subValue))
                        {
                            return true;
                        }
                    }
                }
                // Only sub roles absent from the query are counted here, so no role is counted
                // twice. A deserialization error, a non-numeric value or a role type the user
                // lacks throws, and the catch keeps the count reached so far.
                try
                {
                    var bodyOb = JsonSerializer.Deserialize<Dictionary<string, object>>(bodyStr);
                    foreach (var roleSub in _rolesSub)
                    {
                        string roleSubName = roleSub.ToString().ToLower();
                        if (bodyOb != null && bodyOb.ContainsKey(roleSubName) && context.Request.Query[roleSub.ToString()].ToString().Length == 0) //подроль из query уже учтена
                        {
                            var roleSubValueStr = bodyOb[roleSubName].ToString();
                            int subValue = int.Parse(roleSubValueStr);
                            var roleSubRoles = userSubRoles[(int)roleSub];
                            if (roleSubRoles.Contains(-1) || roleSubRoles.Contains(subValue))
                            {
                                rolesSucceed++;
                            }
                        }
                    }
                }
                catch { }
            }

            return rolesSucceed == _rolesSub.Count;
        }

        public async void OnAuthorization(AuthorizationFilterContext context)
        {
            bool allowAnonymous = context.ActionDescriptor.EndpointMetadata.OfType<AllowAnonymousAttribute>().Any();
            if (allowAnonymous) return;

            //Проверка прав
            bool isRoleCheckFailed = false;
            // When no user context is found, the request is denied with 401. A user who fails
            // either check gets 403.
            var user = UserService.UserContextRead(context.HttpContext);
            if (user != null)
            {
                bool rolesSucceed = CheckRoles(user);
                bool subRolesSucceed = await CheckSubRoles(user, context.HttpContext);
                if (rolesSucceed && subRolesSucceed) return;
                isRoleCheckFailed = true;
            }

            Deny(context, isRoleCheckFailed);
        }

        /// <summary>
        /// The response body reads "Unauthorized" in both cases. Only the status code differs.
        /// </summary>
        static void Deny(AuthorizationFilterContext context, bool isForbidden)
        {
            context.Result = new JsonResult(new ValuePack<string>("Unauthorized"))
            {
                StatusCode = isForbidden ? (int)HttpStatusCode.Forbidden : (int)HttpStatusCode.Unauthorized
            };
        }
    }
}
