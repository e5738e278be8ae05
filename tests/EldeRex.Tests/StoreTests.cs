/*
 * Migrates the local store through the back end in each test, then works through the services the
 * registration puts over LanleriaPrintAgentDbContext, reading results back through fresh
 * resolutions and raw row counts. The schema test compares the migrated tables with the model,
 * checks that no model change is pending, and migrates to "0" to run every Down. The tenant,
 * device, server, branch and print-settings tests expect a second save to overwrite the single
 * existing row rather than add one. The printer and template tests expect each save to replace the
 * whole set, and a save that throws to leave the previous set in place.
 */
using EldeRex.Domain.Entities;
using EldeRex.Persistence;
using EldeRex.Service.Contract.Branch;
using EldeRex.Service.Contract.Common;
using EldeRex.Service.Contract.Printer;
using EldeRex.Service.Contract.PrintSettings;
using EldeRex.Service.Contract.Template;
using EldeRex.Service.Contract.Tenant;
using EldeRex.Service.Implementation.PrintSettings;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace EldeRex.Tests;

/// <summary>
/// The local store: a temporary SQLite file migrated by DatabaseInitializer, with the services
/// the registration puts over the context.
/// </summary>
public class StoreTests : IDisposable
{
    private readonly BackEnd _backEnd = new();

    public void Dispose() => _backEnd.Dispose();

    /// <summary>
    /// Fills every required field with a plain placeholder. Only the name and logo path vary
    /// between tests.
    /// </summary>
    private static Tenant NewTenant(string name, string? logoPath = null) => new()
    {
        EncryptedCompanyId = "c", EncryptedLanleriaConnectionString = "cs", Name = name, EncryptedFirstHostIP = "ip",
        StaticAssetsFolderName = "assets", TenantKey = "key", BranchCode = "B1", TenantLogoPath = logoPath,
    };

    /// <summary>
    /// Lists user tables from sqlite_master, skipping SQLite's internal tables whose names start
    /// with "sqlite".
    /// </summary>
    private async Task<List<string>> TablesAsync()
    {
        var context = _backEnd.Scoped<LanleriaPrintAgentDbContext>();
        // The column is aliased to Value because EF Core's SqlQueryRaw for a scalar type reads a
        // column named Value.
        return await context.Database.SqlQueryRaw<string>("SELECT name AS Value FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%'").ToListAsync();
    }

    [Fact]
    public async Task InitializeBuildsTheSnapshotsSchemaAndEveryDownUndoesItsUp()
    {
        await _backEnd.MigrateAsync();

        var context = _backEnd.Scoped<LanleriaPrintAgentDbContext>();
        var snapshotTables = context.Model.GetEntityTypes().Select(e => e.GetTableName()!);
        // The superset and subset checks together require the stored tables to be exactly the
        // model's tables plus the migrations history table.
        Assert.Superset(snapshotTables.ToHashSet(), (await TablesAsync()).ToHashSet());
        Assert.Subset(snapshotTables.Append("__EFMigrationsHistory").ToHashSet(), (await TablesAsync()).ToHashSet());
        // False means the migrations cover the current model, so no new migration is needed.
        Assert.False(context.Database.HasPendingModelChanges());

        // Migrating to "0" runs every migration's Down in reverse. Only the history table should
        // remain, which proves each Down drops what its Up created.
        await context.GetService<IMigrator>().MigrateAsync("0");
        Assert.Equal(["__EFMigrationsHistory"], await TablesAsync());
    }

    [Fact]
    public async Task SeedSavesWhatTheContextTracks()
    {
        await _backEnd.MigrateAsync();
        // The add and the seed use one explicitly created scope, so the initializer works with the
        // same scoped services that track the unsaved branch.
        var scope = _backEnd.Provider.CreateScope().ServiceProvider;
        scope.GetRequiredService<LanleriaPrintAgentDbContext>().Branches.Add(new Branch { EncryptedBranchId = "x", Name = "Main" });

        await scope.GetRequiredService<IDatabaseInitializer>().SeedDataAsync();

        // Read through a separate resolution, so the branch is found only if SeedDataAsync saved
        // it.
        Assert.Equal("Main", (await _backEnd.Scoped<IBranchService>().GetBranchAsync())!.Name);
    }

    [Fact]
    public async Task TenantSavedTwiceKeepsOneRowWithTheSecondValues()
    {
        await _backEnd.MigrateAsync();
        await _backEnd.Scoped<ITenantService>().CreateUpdateTenantAsync(NewTenant("First"));
        // The second save must overwrite the first tenant, leaving a count of 1.
        await _backEnd.Scoped<ITenantService>().CreateUpdateTenantAsync(NewTenant("Second"));

        Assert.Equal("Second", (await _backEnd.Scoped<ITenantService>().GetTenantAsync())!.Name);
        Assert.Equal(1, await _backEnd.Scoped<LanleriaPrintAgentDbContext>().Tenants.CountAsync());
    }

    [Fact]
    public async Task TheTenantLogoIsGivenOnlyWhileItsFileExists()
    {
        await _backEnd.MigrateAsync();
        // GetTempFileName creates a real empty file, so the logo path exists on disk.
        var logo = Path.GetTempFileName();
        await _backEnd.Scoped<ITenantService>().CreateUpdateTenantAsync(NewTenant("T", logo));

        Assert.Equal(logo, await _backEnd.Scoped<ITenantService>().GetTenantLogo());
        File.Delete(logo);
        // The path is still stored, but with the file deleted, GetTenantLogo returns null.
        Assert.Null(await _backEnd.Scoped<ITenantService>().GetTenantLogo());
    }

    [Fact]
    public async Task DeviceSavedTwiceKeepsOneRowWithTheSecondValues()
    {
        await _backEnd.MigrateAsync();
        await _backEnd.Scoped<ITenantDeviceService>().CreateUpdateTenantDeviceAsync(new TenantDevice { DeviceName = "A", DeviceId = "1" });
        // The second device changes all three fields, including DeviceConfigJson, and all three
        // must be overwritten.
        await _backEnd.Scoped<ITenantDeviceService>().CreateUpdateTenantDeviceAsync(new TenantDevice { DeviceName = "B", DeviceId = "2", DeviceConfigJson = "{}" });

        var device = await _backEnd.Scoped<ITenantDeviceService>().GetTenantDeviceAsync();
        Assert.Equal(("B", "2", "{}"), (device.DeviceName, device.DeviceId, device.DeviceConfigJson));
        Assert.Equal(1, await _backEnd.Scoped<LanleriaPrintAgentDbContext>().TenantDevices.CountAsync());
    }

    [Fact]
    public async Task ServerAddressSavedTwiceKeepsOneEncryptedRow()
    {
        await _backEnd.MigrateAsync();
        var crypto = _backEnd.Get<IAESEncryptionService>();
        await _backEnd.Scoped<ITenantServerService>().CreateOrUpdateTenantServerAsync(new TenantServer { EncryptedServerUrl = crypto.Encrypt("http://a/") });
        await _backEnd.Scoped<ITenantServerService>().CreateOrUpdateTenantServerAsync(new TenantServer { EncryptedServerUrl = crypto.Encrypt("http://b/") });

        var server = await _backEnd.Scoped<ITenantServerService>().GetTenantServerAsync();
        Assert.Equal("http://b/", crypto.Decrypt(server.EncryptedServerUrl));
        Assert.Equal(1, await _backEnd.Scoped<LanleriaPrintAgentDbContext>().TenantServers.CountAsync());
    }

    [Fact]
    public async Task BranchSavedTwiceKeepsOneRowWithTheSecondValues()
    {
        await _backEnd.MigrateAsync();
        await _backEnd.Scoped<IBranchService>().CreateUpdateBranchAsync(new Branch { EncryptedBranchId = "1", Name = "Old" });
        await _backEnd.Scoped<IBranchService>().CreateUpdateBranchAsync(new Branch { EncryptedBranchId = "2", Name = "New", Phone = "555" });

        var branch = await _backEnd.Scoped<IBranchService>().GetBranchAsync();
        Assert.Equal(("2", "New", "555"), (branch.EncryptedBranchId, branch.Name, branch.Phone));
        Assert.Equal(1, await _backEnd.Scoped<LanleriaPrintAgentDbContext>().Branches.CountAsync());
    }

    [Fact]
    public async Task DefaultPrintSettingsAreStoredOnceThenSavedValuesAreRead()
    {
        await _backEnd.MigrateAsync();

        // With no row yet, defaults are created and stored with the given log path and the default
        // Arabic currency.
        var defaults = await _backEnd.Scoped<IPrintSettingService>().GetOrCreateDefaultSettingsAsync("/tmp/logs");
        Assert.Equal("/tmp/logs", defaults.LogPath);
        Assert.Equal(PrintSettingDefaults.DEFAULT_CURRENCY_AR, defaults.CurrencyAr);

        // PrintSettingDefaults.Create builds a default settings object with a chosen log path,
        // which the test changes before saving.
        var changed = PrintSettingDefaults.Create(logPath: "/var/log/agent");
        changed.MonitoringInterval = 9;
        await _backEnd.Scoped<IPrintSettingService>().CreateUpdatePrintSettingsAsync(changed);

        // A row now exists, so "/other" is ignored and the saved path and interval 9 come back.
        var stored = await _backEnd.Scoped<IPrintSettingService>().GetOrCreateDefaultSettingsAsync("/other");
        Assert.Equal(("/var/log/agent", 9), (stored.LogPath, stored.MonitoringInterval));
        Assert.Equal(1, await _backEnd.Scoped<LanleriaPrintAgentDbContext>().PrintSettings.CountAsync());
    }

    [Fact]
    public async Task PhysicalSecondaryPrintersAreReplacedOnEverySaveAndKeptWhenASaveFails()
    {
        await _backEnd.MigrateAsync();
        Assert.False(await _backEnd.Scoped<IPhysicalSecondaryPrinterService>().HasPhysicalSecondaryPrintersAsync());
        await _backEnd.Scoped<IPhysicalSecondaryPrinterService>().CreateUpdatePhysicalSecondaryPrintersAsync(
            [new() { PhysicalSecondaryPrinterId = 1, BranchSecondaryPrinterId = 3, PhysicalPrinterName = "Old", DeviceId = "d" }]);
        await _backEnd.Scoped<IPhysicalSecondaryPrinterService>().CreateUpdatePhysicalSecondaryPrintersAsync(
            [new() { PhysicalSecondaryPrinterId = 2, BranchSecondaryPrinterId = 3, PhysicalPrinterName = "Kitchen", DeviceId = "d" }]);
        // Two printers with the same Id 9 make the save throw InvalidOperationException.
        await Assert.ThrowsAsync<InvalidOperationException>(() => _backEnd.Scoped<IPhysicalSecondaryPrinterService>().CreateUpdatePhysicalSecondaryPrintersAsync(
            [new() { Id = 9, PhysicalPrinterName = "A", DeviceId = "d" }, new() { Id = 9, PhysicalPrinterName = "B", DeviceId = "d" }]));

        var service = _backEnd.Scoped<IPhysicalSecondaryPrinterService>();
        // After the failed save, only "Kitchen" from the last good save remains. "Old" was
        // replaced by that save.
        Assert.Equal(["Kitchen"], (await service.GetPhysicalSecondaryPrintersAsync()).Select(p => p.PhysicalPrinterName));
        // Id 2 finds Kitchen and id 1, the replaced printer, gives null.
        Assert.Equal("Kitchen", (await service.GetPhysicalSecondaryPrinterAsync(2))!.PhysicalPrinterName);
        Assert.Null(await service.GetPhysicalSecondaryPrinterAsync(1));
        Assert.True(await service.HasPhysicalSecondaryPrintersAsync());
    }

    [Fact]
    public async Task TemplatesAreReplacedKeptWhenASaveFailsAndComeBackWholeWithNullLabels()
    {
        await _backEnd.MigrateAsync();
        Assert.False(await _backEnd.Scoped<IBranchTemplateService>().HasTemplatesAsync());
        await _backEnd.Scoped<IBranchTemplateService>().CreateUpdateTemplatesAsync([new() { Name = "Old", TemplateSecondaryPrinters = [] }]);
        var kot = new BranchTemplate
        {
            Name = "Kot", TemplateType = 5, TitleLabel = "Kitchen",
            TemplateSecondaryPrinters = [new() { BranchSecondaryPrinterId = 7, SystemModuleId = 1, TemplatePrinterCategories = [new() { CompanyCategoryId = 10 }] }],
        };
        await _backEnd.Scoped<IBranchTemplateService>().CreateUpdateTemplatesAsync([kot]);
        // Two templates sharing Id 9 make the save throw InvalidOperationException, and the Kot
        // set saved before it must survive.
        await Assert.ThrowsAsync<InvalidOperationException>(() => _backEnd.Scoped<IBranchTemplateService>().CreateUpdateTemplatesAsync(
            [new() { Id = 9, Name = "A", TemplateSecondaryPrinters = [] }, new() { Id = 9, Name = "B", TemplateSecondaryPrinters = [] }]));

        var service = _backEnd.Scoped<IBranchTemplateService>();
        var stored = await service.GetTemplatesAsync();
        Assert.Equal(["Kot"], stored.Select(t => t.Name));
        // GetTemplateAsync returns the template with its secondary printers and their categories
        // loaded. FooterLabel was never set and comes back null.
        var whole = (await service.GetTemplateAsync(stored[0].Id))!;
        Assert.Equal(("Kitchen", null), (whole.TitleLabel, whole.FooterLabel));
        Assert.Equal(10, whole.TemplateSecondaryPrinters.Single().TemplatePrinterCategories.Single().CompanyCategoryId);
        // Exactly one category row exists, Kot's, so neither the replacement nor the failed save
        // left extra category rows.
        Assert.Equal(1, await _backEnd.Scoped<LanleriaPrintAgentDbContext>().TemplatePrinterCategories.CountAsync());
        Assert.True(await service.HasTemplatesAsync());
    }

    [Fact]
    public void EncryptionGivesBackTheTextItEncrypted()
    {
        var crypto = _backEnd.Get<IAESEncryptionService>();
        // The non-ASCII "é" checks that encryption and decryption keep the text's characters
        // intact, not just ASCII.
        var secret = crypto.Encrypt("Server=db;Password=é");

        Assert.NotEqual("Server=db;Password=é", secret);
        Assert.Equal("Server=db;Password=é", crypto.Decrypt(secret));
    }
}
