using System.Net;
using System.Text;
using EldeRex.Infrastructure.Extension;
using EldeRex.Service.Contract.Common;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace EldeRex.Tests;

/// <summary>
/// The back end as the app joins it: the project's registration over a temporary SQLite file,
/// with the central server answered by a fake HTTP handler.
/// </summary>
public sealed class BackEnd : IDisposable
{
    public string DbPath { get; } = Path.Combine(Path.GetTempPath(), $"elderex-{Guid.NewGuid():N}.db");
    public FakeHandler Http { get; } = new();
    public ServiceProvider Provider { get; }

    public BackEnd(Action<IServiceCollection>? configure = null, Dictionary<string, string?>? settings = null)
    {
        var configuration = new ConfigurationBuilder()
            .AddInMemoryCollection(settings ?? new() { ["HealthCheck:InternetCheckHosts:0"] = "127.0.0.1" })
            .Build();
        var services = new ServiceCollection();
        services.AddEldeRexBackEnd($"Data Source={DbPath};Pooling=False", configuration);
        services.AddHttpClient("ApiClient").ConfigurePrimaryHttpMessageHandler(() => Http);
        configure?.Invoke(services);
        Provider = services.BuildServiceProvider();
    }

    public T Get<T>() where T : notnull => Provider.GetRequiredService<T>();

    /// <summary>
    /// A service from a new scope, as the app resolves its scoped services.
    /// </summary>
    public T Scoped<T>() where T : notnull => Provider.CreateScope().ServiceProvider.GetRequiredService<T>();

    public async Task<BackEnd> MigrateAsync()
    {
        await Scoped<IDatabaseInitializer>().InitializeAsync();
        return this;
    }

    public void Dispose()
    {
        Provider.Dispose();
        File.Delete(DbPath);
    }
}

/// <summary>
/// Answers every request from Reply and records what was sent.
/// </summary>
public sealed class FakeHandler : HttpMessageHandler
{
    public List<(HttpMethod Method, Uri Uri, string Body, Dictionary<string, string> Headers)> Requests { get; } = [];
    public Func<HttpRequestMessage, HttpResponseMessage> Reply { get; set; } = _ => Json("null");

    public static HttpResponseMessage Json(string json, HttpStatusCode status = HttpStatusCode.OK)
        => new(status) { Content = new StringContent(json, Encoding.UTF8, "application/json") };

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        var body = request.Content is null ? "" : await request.Content.ReadAsStringAsync(cancellationToken);
        Requests.Add((request.Method, request.RequestUri!, body, request.Headers.ToDictionary(h => h.Key, h => string.Join(",", h.Value))));
        var response = Reply(request);
        response.RequestMessage = request;
        return response;
    }
}
