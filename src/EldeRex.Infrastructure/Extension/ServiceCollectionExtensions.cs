/*
 * Wires the agent's back end into a DI container in one call. Stored data goes through scoped
 * services over a single scoped SQLite context. Central-server access goes through transient API
 * classes that all share one singleton HttpService. Messaging, printer status and health are
 * singletons, and AutoMapper profiles are found in this assembly. The caller supplies the SQLite
 * connection string and a configuration, whose "Firebase" and "HealthCheck" sections are bound to
 * options.
 */
using EldeRex.Infrastructure.Api.Branch;
using EldeRex.Infrastructure.Api.CashDrawer;
using EldeRex.Infrastructure.Api.Firebase;
using EldeRex.Infrastructure.Api.Order;
using EldeRex.Infrastructure.Api.Printing;
using EldeRex.Infrastructure.Api.TaskScheduler;
using EldeRex.Infrastructure.Api.Template;
using EldeRex.Infrastructure.Api.Tenant;
using EldeRex.Infrastructure.Health;
using EldeRex.Infrastructure.Messaging;
using EldeRex.Infrastructure.Networking;
using EldeRex.Infrastructure.Settings;
using EldeRex.Persistence;
using EldeRex.Service.Contract.Branch;
using EldeRex.Service.Contract.Common;
using EldeRex.Service.Contract.Printer;
using EldeRex.Service.Contract.PrintSettings;
using EldeRex.Service.Contract.Template;
using EldeRex.Service.Contract.Tenant;
using EldeRex.Service.Implementation.Branch;
using EldeRex.Service.Implementation.Common;
using EldeRex.Service.Implementation.Printer;
using EldeRex.Service.Implementation.PrintSettings;
using EldeRex.Service.Implementation.Template;
using EldeRex.Service.Implementation.Tenant;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace EldeRex.Infrastructure.Extension;

public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Registers the whole back end: the local store on SQLite with its services, the central
    /// server's API, print job messaging, health and mapping. Settings come from the "Firebase" and
    /// "HealthCheck" sections of the configuration.
    /// </summary>
    public static IServiceCollection AddEldeRexBackEnd(this IServiceCollection services, string connectionString, IConfiguration configuration)
    {
        services.AddDbContext<LanleriaPrintAgentDbContext>(options => options.UseSqlite(connectionString));
        // The interface resolves to the same scoped context instance. Services that take either
        // type therefore share one change tracker within a scope.
        services.AddScoped<ILanleriaPrintAgentDbContext>(sp => sp.GetRequiredService<LanleriaPrintAgentDbContext>());
        services.AddScoped<IDatabaseInitializer, DatabaseInitializer>();
        services.AddScoped<ITenantService, TenantService>();
        services.AddScoped<ITenantDeviceService, TenantDeviceService>();
        services.AddScoped<ITenantServerService, TenantServerService>();
        services.AddScoped<IBranchService, BranchService>();
        services.AddScoped<IPrintSettingService, PrintSettingService>();
        services.AddScoped<IPhysicalSecondaryPrinterService, PhysicalSecondaryPrinterService>();
        services.AddScoped<IBranchTemplateService, BranchTemplateService>();
        // A single encryption service serves every scope, so values encrypted in one scope can be
        // decrypted in another.
        services.AddSingleton<IAESEncryptionService, AESEncryptionService>();

        // One HttpService keeps the base address and headers for every API class.
        services.AddHttpClient("ApiClient");
        // Because HttpService is a singleton, a base URL set once through SetBaseUrl applies to
        // every API class resolved afterwards, in any scope.
        services.AddSingleton<IHttpService, HttpService>();
        // These bindings are read when options are first requested. Keys missing from the section
        // leave the option classes' own defaults in place.
        services.Configure<FirebaseOptions>(configuration.GetSection("Firebase"));
        services.Configure<HealthCheckOptions>(configuration.GetSection("HealthCheck"));
        // The API classes are transient and hold no state of their own beyond the shared
        // HttpService, so a new instance per resolve is cheap.
        services.AddTransient<IFirebaseApi, FirebaseApi>();
        services.AddTransient<ITenantApi, TenantApi>();
        services.AddTransient<ITenantDeviceApi, TenantDeviceApi>();
        services.AddTransient<ITenantServerApi, TenantServerApi>();
        services.AddTransient<IBranchApi, BranchApi>();
        services.AddTransient<IBranchTemplateApi, BranchTemplateApi>();
        services.AddTransient<IBranchSecondaryPrinterApi, BranchSecondaryPrinterApi>();
        services.AddTransient<IPhysicalSecondaryPrinterApi, PhysicalSecondaryPrinterApi>();
        services.AddTransient<IOrderApi, OrderApi>();
        services.AddTransient<ICashDrawerApi, CashDrawerApi>();
        services.AddTransient<IPrintingJobApi, PrintingJobApi>();
        services.AddTransient<IPrintJobRecoveryApi, PrintJobRecoveryApi>();
        services.AddTransient<ITaskSchedulerApi, TaskSchedulerApi>();

        services.AddSingleton<IMessageSubscriberFactory, RabbitMqSubscriberFactory>();
        services.AddSingleton<IPrinterStatusReader, PrinterStatusReader>();
        services.AddSingleton<IHealthMonitor, HealthMonitor>();
        // The aggregator keeps the history of recent checks.
        services.AddSingleton<IHealthAggregator, HealthAggregator>();

        // Scans this assembly for AutoMapper profiles. A mapping defined in another assembly is
        // not registered.
        services.AddAutoMapper(typeof(ServiceCollectionExtensions).Assembly);
        return services;
    }
}
