/*
 * Claim-type names for the login and login ID values in JWT tokens.
 */
using System.Diagnostics.CodeAnalysis;

namespace Service.Core
{
    public struct JwtClaimTypeCustom
    {
        public const string Login = "login";

        public const string LoginId = "login_id";
    }
}
