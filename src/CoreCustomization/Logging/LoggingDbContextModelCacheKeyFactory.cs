/*
 * Keys EF's model cache by table name and design-time flag for LoggingDbContext, while other
 * contexts share one key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Service.Models.AppDbContext;

namespace Service.CoreCustomization.Logging;

public class LoggingDbContextModelCacheKeyFactory : IModelCacheKeyFactory
{
    public object Create(DbContext context, bool designTime)
    {
        if (context is LoggingDbContext loggingContext)
        {
            return (GetType(), loggingContext.TableName, designTime);
        }
        return GetType();
    }
}
