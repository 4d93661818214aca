/*
 * Database setup part of UserService. It declares a static, initially empty role set marked
 * JsStatic. It also applies SQL script files from the application's output folder to the database
 * named by the AppDbContext connection string, reporting each applied file on the console.
 */
using Service.Models.AppDbContext;
using Service.Utils;
using AppContextBase = Service.Core.Storage.UserContext;
using authLogin = Service.Models.AppDbContext.AuthLogin;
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
        /// <summary>
        /// The set starts empty, and nothing in this part adds to it.
        /// </summary>
        [JsStatic]
        public static readonly HashSet<Role> RolesWithSub = [];

        /// <summary>
        /// Runs the database functions and seed rows (Models/AppDbContext/Sql/*.sql, in name order)
        /// on a database that EnsureCreated has just made.
        /// </summary>
        void CreateDatabaseStoredProcedures(IConfiguration configuration)
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Models", "AppDbContext", "Sql");
            using var connection = new NpgsqlConnection(configuration.GetConnectionString(nameof(AppDbContext)));
            connection.Open();
            // Files are sorted ordinally, so numeric prefixes order as strings; for example,
            // "10_a.sql" runs before "2_a.sql".
            foreach (var file in Directory.GetFiles(folder, "*.sql").Order(StringComparer.Ordinal))
            {
                // Each file's whole text is sent as one command on the single open connection. An
                // exception from any script ends the loop, and scripts already run stay applied.
                using var command = new NpgsqlCommand(File.ReadAllText(file), connection);
                command.ExecuteNonQuery();
                WriteLine($"[{nameof(UserService)}] CreateDatabaseStoredProcedures: {Path.GetFileName(file)} applied");
            }
        }
    }  //- Class
}  //- Namespace
