/*
 * Authenticates logins against a database and issues signed access tokens paired with stored
 * refresh sessions. Password, refresh-token, login-id, API-key and Windows sign-ins each resolve a
 * login id, create or update an AuthSession row with a fresh refresh Guid, and then hand over to
 * the private Auth(AuthSession) overload, which builds an HMAC-SHA256 JWT. UserContext objects are
 * cached per login id in a dictionary guarded by a lock, and UnAuth and DropOtherContext evict
 * entries from it. Password attempts are written to a login log, and recent failures in that log
 * drive a temporary block. The constructor must set the connection string before the database
 * check runs, because GetAppDbContext depends on it.
 */
using Microsoft.Extensions.Configuration;
using System.Text;
using Microsoft.IdentityModel.Tokens;
using System.Collections.Concurrent;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Security.Cryptography;
using Service.Utils;
using Microsoft.AspNetCore.Http;
using Service.Models.AppDbContext;
using Microsoft.EntityFrameworkCore;
using Service.Core.Models;
using System.DirectoryServices;
using Service.Services;
using System.Net.Sockets;

namespace Service.Core.Storage
{
    public partial class UserService
    {
        /// <summary>
        /// Set by Extension in the constructor and read by GetAppDbContext, so no context can be
        /// opened before Extension has run.
        /// </summary>
        string ConnectionStringAppDbContext;

        private readonly IConfiguration Configuration;
        public readonly AppSettings AppSettings;

        /// <summary>
        /// Any exception from the one-row probe is treated as a missing table, and createString is
        /// then run. A successful probe leaves the table untouched.
        /// </summary>
        void DbEnsureCreatedTable(AppDbContext dbContext, string tableName, string createString)
        {
            try
            {
                dbContext.Database.ExecuteSqlRaw($"SELECT TOP(1) * FROM {tableName}");
            }
            catch (Exception)
            {
                dbContext.Database.ExecuteSqlRaw(createString);
                Console.WriteLine($"[{nameof(UserService)}] Database table: <{tableName}> was created.");
            }
        }

        /// <summary>
        /// Each call returns a new context that the caller owns and should dispose, as the Auth
        /// methods do with using.
        /// </summary>
        public AppDbContext GetAppDbContext() => new(ConnectionStringAppDbContext);


        /// <summary>
        /// The host zone's offset from UTC in minutes, taken once when the instance is built. For
        /// example, a host at UTC+02:00 gives 120. Later daylight-saving changes are not picked up.
        /// </summary>
        public readonly double ServiceTimezoneOffset = TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).TotalMinutes;

        /// <summary>
        /// Cache of contexts keyed by login id. Every access in this class happens inside lock
        /// (UserContexts), because Dictionary does not support concurrent writers.
        /// </summary>
        Dictionary<int, UserContext> UserContexts = new Dictionary<int, UserContext>();
        /// <summary>
        /// Extension must run before CheckDatabase, because CheckDatabase opens a context with the
        /// connection string that Extension sets.
        /// </summary>
        public UserService(IConfiguration configuration)
        {
            Configuration = configuration;
            AppSettings = Configuration.GetSection(nameof(AppSettings)).Get<AppSettings>();

            Extension(configuration);
            CheckDatabase(configuration);
        }

        /// <summary>
        /// Reads the entry stored by UserContextAttach under the same "User" key. The cast throws
        /// if an object of another type was stored there.
        /// </summary>
        public static UserContext UserContextRead(HttpContext httpContext) => (UserContext)httpContext.Items["User"];

        public static void UserContextAttach(HttpContext httpContext, UserContext userContext) => httpContext.Items["User"] = userContext;

        public UserContext GetUserContext(JwtSecurityToken jwtToken)
        {
            // First throws if the token has no LoginId claim, and Parse throws if its value is not
            // an integer. Unlike the int overload, this one does not reject ids below 1.
            var loginId = Int32.Parse(jwtToken.Claims.First(x => x.Type == JwtClaimTypeCustom.LoginId).Value);

            lock (UserContexts)
            {
                var userContext = UserContexts.GetValueOrDefault(loginId);
                if (userContext == null)
                {
                    // The context is built inside the lock, so concurrent requests for the same
                    // login share one instance.
                    userContext = new UserContext(jwtToken, this);
                    UserContexts.Add(loginId, userContext);
                }

                return userContext;
            }
        }

        public UserContext GetUserContext(int loginId)
        {
            // An id below 1 means "no match": FirstOrDefault on an int query returns 0, and
            // callers treat the null returned here as a rejected login.
            if (loginId < 1) return null;

            lock (UserContexts)
            {
                var userContext = UserContexts.GetValueOrDefault(loginId);
                if (userContext == null)
                {
                    userContext = new UserContext(loginId, this);
                    UserContexts.Add(loginId, userContext);
                }

                return userContext;
            }
        }

        /// <summary>
        /// Returns a pack with an empty message on success, or null with "request limit" or "wrong
        /// credentials". The limit check runs before the password is compared, so a blocked login
        /// is refused even when the password is correct.
        /// </summary>
        public (AuthPack pack, string msg) Auth(string username, string password, bool isRemember, ClientMetaData clientInfo)
        {
            using var ctx = GetAppDbContext();

            // The stored value is compared with the lowercased username, so "Admin" matches a row
            // saved as "admin" but not one saved as "Admin".
            var passwordSalt = ctx.AuthLogins.Where(x => x.Login == username.ToLower()).Select(x => x.PassSalt).FirstOrDefault();

            #region Validations

            // log warning to db if too much wrong @login or success was made but too much same tries was made also.
            var isLoggingPassed = IsCheckLoggingPassed(ctx, username, clientInfo);
            if (!isLoggingPassed)
            {
                return (null, "request limit");
            }

            // Wrong @Login
            if (passwordSalt == null)
            {
                // An unknown login is still logged as a failure, so it counts toward the limit
                // checked by IsCheckLoggingPassed.
                AddLoginLog(ctx, username, password, clientInfo, null);
                return (null, "wrong credentials");
            }

            var passwordSalted = GetPwdSalted(password, passwordSalt);

            // Wrong @Pass
            var loginId = ctx.AuthLogins.Where(x => x.Login == username.ToLower() && x.PassMd5 == passwordSalted).Select(x => x.Id).FirstOrDefault();
            // loginId is 0 when the salted hash does not match, and GetUserContext turns that into
            // null. A match also creates and caches the user's context.
            var userContext = GetUserContext(loginId);
            if (userContext == null)
            {
                AddLoginLog(ctx, username, password, clientInfo, null);
                return (null, "wrong credentials");
            }

            #endregion Validations

            #region Success
            // success
            AddLoginLog(ctx, username, password, clientInfo, loginId);

            AuthSession authSession = null;

            // Each password sign-in adds a new session row, whereas the login-id, API-key and
            // Windows paths reuse a row with the same fingerprint and user agent.
            if (authSession == null)
            {
                authSession = new AuthSession() { DateCreated = DateTime.Now, LoginId = loginId, Fingerprint = clientInfo.Fingerprint, Ip = clientInfo.IP, UserAgent = clientInfo.UserAgent };
                ctx.AuthSessions.Add(authSession);
            }

            authSession.RefreshToken = Guid.NewGuid();
            authSession.DateUpdated = DateTime.Now;

            // isRemember selects which configured lifetime is stored on the session. Both the
            // refresh overload and Auth(AuthSession) measure expiry from DateUpdated using this
            // stored value.
            if (isRemember)
                authSession.RefreshTokenExpirationTimeMinutes = AppSettings.RefreshTokenExpirationTimeWhenRememberMinutes;
            else
                authSession.RefreshTokenExpirationTimeMinutes = AppSettings.RefreshTokenExpirationTimeMinutes;

            // Saving before the token is built gives a new session its Id, which Auth(AuthSession)
            // uses to keep this session when multiple sessions are not allowed.
            ctx.SaveChanges();

            return (Auth(authSession), "");
            #endregion
        }

        /// <summary>
        /// Rotates the refresh token, so the presented Guid stops working once the change is saved.
        /// Returns null if the token is unknown or expired, or if the fingerprint or user agent
        /// changed while the matching setting is on.
        /// </summary>
        public AuthPack Auth(Guid refreshToken, ClientMetaData clientInfo)
        {
            using var ctx = GetAppDbContext();

            #region Validations

            var authSession = ctx.AuthSessions.FirstOrDefault(x => x.RefreshToken == refreshToken);
            if (authSession == null) return null;

            if (AppSettings.IsInvalidateOnChangeFingerPrint && authSession.Fingerprint != clientInfo.Fingerprint)
                return null;

            if (AppSettings.IsInvalidateOnChangeUserAgent && authSession.UserAgent != clientInfo.UserAgent)
                return null;


            // Example: DateUpdated 10:00 with a 60-minute lifetime expires at 11:00. A call at
            // 10:59:59.5 has less than one second left and is refused.
            var timeLeft = authSession.DateUpdated.AddMinutes(authSession.RefreshTokenExpirationTimeMinutes) - DateTime.Now;
            if (timeLeft.TotalSeconds < 1) return null;

            #endregion

            // The stored lifetime is kept, but moving DateUpdated to now restarts the full window,
            // so a session that is refreshed regularly does not lapse.
            authSession.RefreshToken = Guid.NewGuid();
            authSession.DateUpdated = DateTime.Now;
            ctx.SaveChanges();

            return Auth(authSession);
        }

        /// <summary>
        /// Signs in an already identified login id. It reuses the session for the same login,
        /// fingerprint and user agent, and always applies the non-remember lifetime.
        /// </summary>
        public AuthPack Auth(int loginId, ClientMetaData clientInfo)
        {
            using var ctx = GetAppDbContext();

            #region Validations

            var userContext = GetUserContext(loginId);
            if (userContext == null) return null;


            #endregion

            var authSession = ctx.AuthSessions.Where(x => x.LoginId == loginId && x.Fingerprint == clientInfo.Fingerprint && x.UserAgent == clientInfo.UserAgent).FirstOrDefault();
            if (authSession == null)
            {
                authSession = new AuthSession() { DateCreated = DateTime.Now, LoginId = loginId, Fingerprint = clientInfo.Fingerprint, Ip = clientInfo.IP, UserAgent = clientInfo.UserAgent };
                ctx.AuthSessions.Add(authSession);
            }

            authSession.RefreshToken = Guid.NewGuid();
            authSession.DateUpdated = DateTime.Now;
            authSession.RefreshTokenExpirationTimeMinutes = AppSettings.RefreshTokenExpirationTimeMinutes;

            ctx.SaveChanges();

            return Auth(authSession);
        }

        /// <summary>
        /// Unknown tokens are ignored. With isUnAuthAll, every session of the same login is
        /// removed. In both cases the cached context is evicted, so the next request rebuilds it.
        /// </summary>
        public void UnAuth(Guid refreshToken, bool isUnAuthAll = false)
        {
            using var ctx = GetAppDbContext();

            var session = ctx.AuthSessions.FirstOrDefault(x => x.RefreshToken == refreshToken);
            if (session != null)
            {
                if (isUnAuthAll)
                    ctx.AuthSessions.RemoveRange(ctx.AuthSessions.Where(x => x.LoginId == session.LoginId));
                else
                    ctx.AuthSessions.Remove(session);

                ctx.SaveChanges();

                lock (UserContexts)
                    UserContexts.Remove(session.LoginId);
            }
        }

        /// <summary>
        /// Final step shared by all sign-in paths. It expects authSession to be saved already,
        /// because its Id and refresh token are used here.
        /// </summary>
        AuthPack Auth(AuthSession authSession)
        {
            var loginId = authSession.LoginId;
            var userContext = GetUserContext(loginId);
            if (userContext == null) return null;


            // Other sessions of the login are deleted through a separate context, which leaves the
            // caller's tracked session untouched.
            if (AppSettings.IsMultipleSessionAllowed == false)
            {
                using var ctxAuth = GetAppDbContext();
                ctxAuth.AuthSessions.RemoveRange(ctxAuth.AuthSessions.Where(x => x.LoginId == loginId && x.Id != authSession.Id));
                ctxAuth.SaveChanges();
            }

            var jwtUser = userContext.UserJwt;

            // Create token-time
            var tokenHandler = new JwtSecurityTokenHandler();
            // The secret is converted with ASCII encoding, so any non-ASCII character becomes a
            // '?' byte in the key.
            var key = Encoding.ASCII.GetBytes(AppSettings.SecurityTokenSecret);
            var claims = new List<Claim>
            {
                new Claim(JwtClaimTypeCustom.LoginId, jwtUser.Id.ToString()),
                new Claim(JwtClaimTypeCustom.Login, jwtUser.Login),
            };

            // Validity minutes for services 
            var securityTokenExpirationTimeMinutes = AppSettings.SecurityTokenExpirationTimeMinutes;

            // The hook receives the configured minutes by reference and may change them per user.
            // With the empty body below, the configured value passes through unchanged.
            GetSpecialAccessTokenLifeInMinutes(userContext, ref securityTokenExpirationTimeMinutes);

            // Set claims and secret
            var tokenDescriptor = new SecurityTokenDescriptor
            {
                Subject = new ClaimsIdentity(claims),
                Expires = DateTime.UtcNow.AddMinutes(securityTokenExpirationTimeMinutes),
                SigningCredentials = new SigningCredentials(new SymmetricSecurityKey(key), SecurityAlgorithms.HmacSha256Signature)
            };

            // Generate jwt
            var token = tokenHandler.CreateToken(tokenDescriptor);
            var tokenString = tokenHandler.WriteToken(token);

            // Computed from the saved session. For example, a session just updated with a
            // 1440-minute lifetime gives just under 86400 seconds.
            return new AuthPack
            {
                AccessToken = tokenString,
                RefreshToken = authSession.RefreshToken,
                RefreshExpiresInSeconds = (long)(authSession.DateUpdated.AddMinutes(authSession.RefreshTokenExpirationTimeMinutes) - DateTime.Now).TotalSeconds
            };
        }

        /// <summary>
        /// Generates random salt. Output: (Password_with_salt_in_MD5, Salt)
        /// </summary>
        public static (string password, string salt) GetPassAndSalt(string password)
        {
            // The "N" format gives a 32-character hex salt without dashes.
            var salt = Guid.NewGuid().ToString("N");
            var passwordSalted = GetPwdSalted(password, salt);

            return (passwordSalted, salt);
        }

        static string GetPwdSalted(string password, string salt)
        {
            // The salt goes before the password. Sign-in and password changes both go through this
            // method, so stored and computed hashes agree.
            return GetMD5(salt + password);
        }

        public static string GetMD5(string str)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hashBytes = md5.ComputeHash(Encoding.UTF8.GetBytes(str));
                // BitConverter produces "AB-CD-..." in uppercase. Removing the dashes leaves 32
                // uppercase hex characters, which is the form compared against PassMd5.
                return BitConverter.ToString(hashBytes).Replace("-", "");
            }
        }

        /// <summary>
        /// Set salt and pass for user will be required for new credentials
        /// </summary>
        /// <returns> -1 when the login is not found, 1 on success </returns>
        public int ChangeLoginPass(int loginID, string newPass)
        {
            return ChangeLoginPass(loginID, newPass, GetAppDbContext());
        }

        /// <summary>
        /// A new salt is generated on every call, so setting the same password twice stores
        /// different hashes. A null context is replaced with a new one.
        /// </summary>
        public int ChangeLoginPass(int loginID, string newPass, AppDbContext appDbContext)
        {
            // (string password, string salt) => (newPassWithSalt, salt);
            var pair = GetPassAndSalt(newPass);

            var saltedMD5Pass = pair.password;
            var salt = pair.salt;

            if (appDbContext == null)
                appDbContext = GetAppDbContext();

            var ent = appDbContext.AuthLogins.FirstOrDefault(x => x.Id == loginID);
            if (ent == null) return -1;

            ent.PassSalt = salt;
            ent.PassMd5 = saltedMD5Pass;

            appDbContext.SaveChanges();

            return 1;
        }

        /// <summary>
        /// Forcie drop/remove context from @loginID to reinitialize claims, etc.. (ex. add of remove role for user)
        /// </summary>
        public void DropOtherContext(int loginID)
        {
            // After eviction, the next GetUserContext call builds a fresh context for this login.
            // Sessions and tokens already issued are not affected.
            lock (UserContexts)
            {
                if (!UserContexts.ContainsKey(loginID))
                    return;

                UserContexts.Remove(loginID);
            }

        }

        #region Extension

        void Extension(IConfiguration configuration)
        {
            // Reads the connection string named "AppDbContext".
            ConnectionStringAppDbContext = configuration.GetConnectionString(nameof(AppDbContext));
        }

        void GetSpecialAccessTokenLifeInMinutes(UserContext userContext, ref int minutes)
        {
        }
        #endregion

        string LoginSummaryHashGet(string login, ClientMetaData clientInfo)
        {
            // Joins the login, IP, user agent and fingerprint without separators and hashes the
            // result. The same client data always gives the same hash, which lets warnings and
            // logs be matched per client.
            return GetMD5(login + clientInfo.IP + clientInfo.UserAgent + clientInfo.Fingerprint);
        }

        void AddLoginLog(AppDbContext ctx, string login, string password, ClientMetaData clientInfo, int? loginId)
        {
            var isSuccess = loginId.HasValue;

            // None logs nothing, SuccessOnly skips failures and FailOnly skips successes. Any
            // other level logs both.
            if (AppSettings.LoginLogLevel == LoginLogLevel.None)
                return;

            if (AppSettings.LoginLogLevel == LoginLogLevel.SuccessOnly && !isSuccess)
                return;

            if (AppSettings.LoginLogLevel == LoginLogLevel.FailOnly && isSuccess)
                return;

            // Password text is stored only for failed attempts while sensitive logging is on.
            // Successful attempts always store an empty string.
            ctx.AuthLoginLogs.Add(new AuthLoginLog
            {
                DateCreated = DateTime.Now,
                Ip = clientInfo.IP,
                Fingerprint = clientInfo.Fingerprint,
                Login = login,
                LoginId = loginId,
                Password = AppSettings.LoginLogSensitiveDataEnabled ? isSuccess ? "" : password : "",
                IsSuccess = isSuccess,
                UserAgent = clientInfo.UserAgent,
                LoginFromUrl = clientInfo.Host,
                SummaryHash = LoginSummaryHashGet(login, clientInfo)
            });

            // Saved at once on the caller's context, so the entry is counted by the next
            // IsCheckLoggingPassed query.
            ctx.SaveChanges();
        }

        /// <summary>
        /// A None logging level or a zero timeout disables the check. Example: with a 15-minute
        /// timeout and a limit of 5, once 5 failures exist within 15 minutes, the next attempt
        /// writes a warning and is refused. Later attempts are refused until that warning is older
        /// than 15 minutes.
        /// </summary>
        bool IsCheckLoggingPassed(AppDbContext ctx, string login, ClientMetaData clientInfo)
        {
            if (AppSettings.LoginLogLevel == LoginLogLevel.None || AppSettings.LoginInvalidCredentialsTimeoutMinutes == 0)
                return true;

            var hash = LoginSummaryHashGet(login, clientInfo);
            var dateLimit = DateTime.Now.AddMinutes(-AppSettings.LoginInvalidCredentialsTimeoutMinutes);

            // Check warning, becasue too many wrong atemptes
            var isBanByHash = AppSettings.LoginInvalidCredentialsBlockByHashEnabled;
            // && binds tighter than ||, so a warning matches by hash only when hash blocking is
            // on, but matches by login name always.
            var bannedWarning = ctx.AuthLoginLogWarnings.Where(x => (isBanByHash && hash == x.SummaryHash || x.Login == login) && x.DateCreated > dateLimit).OrderByDescending(x => x.Id).LastOrDefault();
            if (bannedWarning != null)
            {
                return false;
            }

            // Check if is ok due to successly login with this data shares for last week or day, etc
            if (IsAllowUserWhichWasSuccessBefore(ctx, login, clientInfo))
            {
                return true;
            }

            // Check logs
            var loginFailuresLast = ctx.AuthLoginLogs.Where(x => x.Login == login && x.IsSuccess == false && x.DateCreated > dateLimit).Count();
            if (loginFailuresLast >= AppSettings.LoginInvalidCredentialsLimit)
            {
                ctx.AuthLoginLogWarnings.Add(new AuthLoginLogWarning
                {
                    DateCreated = DateTime.Now,
                    Login = login,
                    SummaryHash = hash
                });

                ctx.SaveChanges();

                return false;
            }
            return true;
        }

        /// <summary>
        /// Return true, if success was at least one time for this login, last @LoginInvalidCredentialsAllowExtraTryWhenLastSuccessForLastHours
        /// </summary>
        bool IsAllowUserWhichWasSuccessBefore(AppDbContext ctx, string login, ClientMetaData clientInfo)
        {
            // Zero hours disables this allowance, and the LoginSA login never receives it.
            var lastHoursLimit = AppSettings.LoginInvalidCredentialsAllowExtraTryWhenLastSuccessForLastHours;
            if (lastHoursLimit == 0 || login == AppSettings.LoginSA)
                return false;

            // Log
            var dateLimit = DateTime.Now.AddHours(-lastHoursLimit);
            var hash = LoginSummaryHashGet(login, clientInfo);

            // Only successes with the same client hash, within the hour window, qualify.
            var lastSuccessLog = ctx.AuthLoginLogs.Where(x => x.Login == login && x.IsSuccess == true && x.DateCreated >= dateLimit && x.SummaryHash == hash).OrderByDescending(x => x.Id).LastOrDefault();
            return lastSuccessLog != null;
        }

        public AuthPack AuthByApiKey(Guid apiKey, ClientMetaData clientInfo)
        {
            using var ctx = GetAppDbContext();
            // 0 from FirstOrDefault means no key matched. A found key signs in as its login
            // through the per-client session path.
            var loginId = ctx.AuthApiKeys.Where(x => x.Key == apiKey).Select(x => x.LoginId).FirstOrDefault();

            if (loginId < 1)
                return null;

            return Auth(loginId, clientInfo);
        }


        public AuthPack AuthWindows(string username, string password, ClientMetaData clientInfo)
        {
            using var ctx = GetAppDbContext();

            var loginId = ctx.AuthLogins.Where(x => x.Login.ToLower() == username.ToLower()).Select(x => x.Id).FirstOrDefault();
            if (loginId < 1)
                return null;

            var loginArr = username.Split("\\");
            if (loginArr.Length < 2) return null;
            var domainName = loginArr[0];

            // A null result ends the sign-in. Windows attempts write no login log entry and skip
            // the rate-limit check.
            var windowsUser = AuthWindowsHelper.GetUser(username, password, domainName);

            if (windowsUser == null)
                return null;

            var userContext = GetUserContext(loginId);
            if (userContext == null) return null;

            var authSession = ctx.AuthSessions.Where(x => x.LoginId == loginId && x.Fingerprint == clientInfo.Fingerprint && x.UserAgent == clientInfo.UserAgent).FirstOrDefault();
            if (authSession == null)
            {
                authSession = new AuthSession() { DateCreated = DateTime.Now, LoginId = loginId, Fingerprint = clientInfo.Fingerprint, Ip = clientInfo.IP, UserAgent = clientInfo.UserAgent };
                ctx.AuthSessions.Add(authSession);
            }

            authSession.RefreshToken = Guid.NewGuid();
            authSession.DateUpdated = DateTime.Now;
            authSession.RefreshTokenExpirationTimeMinutes = AppSettings.RefreshTokenExpirationTimeMinutes;

            ctx.SaveChanges();

            return Auth(authSession);
        }

        #region CheckDatabase

        /// <summary>
        /// EnsureCreated returns true only when it has just created the database. In that case
        /// CreateDatabaseStoredProcedures runs; otherwise CheckForManualDbChanges runs against the
        /// existing database.
        /// </summary>
        void CheckDatabase(IConfiguration configuration)
        {
            var ctx = GetAppDbContext();

            var created = ctx.Database.EnsureCreated();
            if (created)
            {
                Console.WriteLine($"[{nameof(UserService)}] CheckDatabase: DataBase has been created");
                CreateDatabaseStoredProcedures(configuration);
            }
            else
            {
                Console.WriteLine($"[{nameof(UserService)}] CheckDatabase: DataBase exists. No action applied");
                CheckForManualDbChanges(configuration);
            }
        }

        #endregion
    }
}
