/*
 * Creates a LoggingDbContext chosen by the calling controller's name.
 */
using Service.Models.AppDbContext;

namespace Service.CoreCustomization.Logging
{
    public interface ILoggingDbContextFactory
    {
        LoggingDbContext CreateForController(string controllerName);
    }
}
