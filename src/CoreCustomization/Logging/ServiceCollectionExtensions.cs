/*
 * Registers DbContextOptions<TContext> as a singleton that is built when first resolved, by
 * running the callback with the service provider. The callback runs once, all consumers share the
 * resulting options, and services is returned for chaining.
 */
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.EntityFrameworkCore;

namespace Service.CoreCustomization.Logging;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddDbContextOptions<TContext>(
        this IServiceCollection services,
        Action<IServiceProvider, DbContextOptionsBuilder> configureOptions)
        where TContext : DbContext
    {
        services.AddSingleton(serviceProvider =>
        {
            var optionsBuilder = new DbContextOptionsBuilder<TContext>();
            configureOptions(serviceProvider, optionsBuilder);
            return optionsBuilder.Options;
        });
        
        return services;
    }
}
