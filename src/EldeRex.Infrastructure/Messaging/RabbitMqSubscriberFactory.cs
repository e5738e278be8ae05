/*
 * Builds a RabbitMqSubscriber from a fresh DI scope, resolving the tenant device and tenant
 * services there and passing them with the branch name to CreateAsync.
 */
using EldeRex.Service.Contract.Tenant;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading;
using System.Threading.Tasks;
namespace EldeRex.Infrastructure.Messaging
{
   public class RabbitMqSubscriberFactory : IMessageSubscriberFactory
   {
      private readonly IServiceScopeFactory _scopeFactory;
      public RabbitMqSubscriberFactory(IServiceScopeFactory scopeFactory) => _scopeFactory = scopeFactory;
      public async Task<IMessageSubscriber> CreateAsync(string branchName ,CancellationToken ct = default)
      {
         // The scope only has to outlive CreateAsync, since the subscriber keeps the config and
         // factory rather than the services.
         using var scope = _scopeFactory.CreateScope();
         var tenantDeviceService = scope.ServiceProvider.GetRequiredService<ITenantDeviceService>();
         var tenantService = scope.ServiceProvider.GetRequiredService<ITenantService>();
         return await RabbitMqSubscriber.CreateAsync(tenantDeviceService,tenantService ,branchName ,ct);
      }
   }
}
