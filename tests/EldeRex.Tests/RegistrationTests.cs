/*
 * Checks the dependency-injection registration, the AutoMapper maps from server DTOs to stored
 * entities and decrypted models, the ToIndic digit conversion, and LogLevelHelper. The mapping
 * tests resolve the mapper and the AES service from one back end per test, so ids encrypted here
 * decrypt through the mapper's resolvers.
 */
using AutoMapper;
using EldeRex.Domain.Entities;
using EldeRex.Infrastructure.Api.Printing.Dtos;
using EldeRex.Infrastructure.Api.Template.Dtos;
using EldeRex.Infrastructure.Api.Tenant.Dtos;
using EldeRex.Infrastructure.Extension;
using EldeRex.Infrastructure.Logging;
using EldeRex.Infrastructure.ViewModel.Branch;
using EldeRex.Infrastructure.ViewModel.Tenant;
using EldeRex.Service.Contract.Common;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Serilog.Events;
using Xunit;

namespace EldeRex.Tests;

/// <summary>
/// The registration, the mapping of server records, and the small helpers receipts and settings use.
/// </summary>
public class RegistrationTests : IDisposable
{
    private readonly BackEnd _backEnd = new();
    private IMapper Mapper => _backEnd.Get<IMapper>();

    public void Dispose() => _backEnd.Dispose();

    [Fact]
    public void TheRegistrationResolvesEveryClassItRegisters()
    {
        // An in-memory SQLite connection string and an empty configuration are enough to build the
        // registration.
        var services = new ServiceCollection().AddEldeRexBackEnd("Data Source=:memory:", new ConfigurationBuilder().Build());
        // ValidateOnBuild makes the build throw if any registered service lacks a dependency.
        // ValidateScopes makes resolution throw when a scoped service is taken from the root or
        // captured by a singleton, which is why resolution goes through a scope.
        using var provider = services.BuildServiceProvider(new ServiceProviderOptions { ValidateScopes = true, ValidateOnBuild = true });
        using var scope = provider.CreateScope();

        // Only service types in EldeRex namespaces are checked. Open generic definitions are
        // skipped because they cannot be resolved without type arguments.
        var ours = services.Where(d => d.ServiceType.Namespace!.StartsWith("EldeRex") && !d.ServiceType.IsGenericTypeDefinition).Select(d => d.ServiceType).ToList();
        Assert.All(ours, type => Assert.NotNull(scope.ServiceProvider.GetRequiredService(type)));
        // Both named APIs must be among the registered types, so losing either registration fails
        // the test.
        Assert.Contains(ours, t => t.Name == "ITaskSchedulerApi");
        Assert.Contains(ours, t => t.Name == "IPrintJobRecoveryApi");
    }

    [Fact]
    public void ServerRecordsMapToStoredEntities()
    {
        // Positional record. The asserted values are name "Kot", type 5, footer "Thanks", and one
        // secondary printer with category 10.
        var template = new BranchTemplateDto(3, 4, "Kot", null!, null!, null!, null!, true, false, false, false, false, false, true, true, false, false,
            null!, null!, null!, null!, null!, null!, null!, null!, null!, true, null!, false, "Thanks", null!, null!, 5, null!, null!, null!, null!, 1,
            [new TemplateSecondaryPrinterDto(8, 3, 7, 1, [new TemplatePrinterCategoryDto(9, 8, 10)])], false, null!, false, false);
        var tenant = new TenantDto("b", "c", "cs", "Cafe", "logo.png", "ip", "assets", true, false, "key", "B1");

        var storedTemplate = Mapper.Map<BranchTemplate>(template);
        var printer = Mapper.Map<PhysicalSecondaryPrinter>(new PhysicalSecondaryPrinterDto(70, 7, "EPSON", "d-1"));
        var storedTenant = Mapper.Map<Tenant>(tenant);

        Assert.Equal(("Kot", 5, "Thanks"), (storedTemplate.Name, storedTemplate.TemplateType, storedTemplate.FooterLabel));
        Assert.Equal(10, storedTemplate.TemplateSecondaryPrinters.Single().TemplatePrinterCategories.Single().CompanyCategoryId);
        // The server id lands in PhysicalSecondaryPrinterId and the local Id stays 0, so the store
        // assigns it.
        Assert.Equal((0, 70, 7, "EPSON"), (printer.Id, printer.PhysicalSecondaryPrinterId, printer.BranchSecondaryPrinterId, printer.PhysicalPrinterName));
        Assert.Equal(("Cafe", "key", "B1", true), (storedTenant.Name, storedTenant.TenantKey, storedTenant.BranchCode, storedTenant.ShowAlertInNewOrder));
    }

    [Fact]
    public void EncryptedIdsMapToTheirNumbersThroughTheDecryptResolvers()
    {
        var crypto = _backEnd.Get<IAESEncryptionService>();
        // Each field is encrypted with the same service the decrypt resolvers use, so the mapped
        // values must round-trip.
        var tenant = new TenantDto(crypto.Encrypt("42"), crypto.Encrypt("7"), crypto.Encrypt("Server=db"), "Cafe", "", crypto.Encrypt("10.0.0.5"),
            "assets", false, false, "key", "B1");

        // Maps the first encrypted id to BranchId 42 and the second to TenantId 7.
        var ids = Mapper.Map<TenantBranchModel>(tenant);
        // The decrypted tenant comes from the stored entity, not directly from the DTO.
        var decrypted = Mapper.Map<DecryptedTenantModel>(Mapper.Map<Tenant>(tenant));
        var branch = Mapper.Map<DecryptedBranchModel>(new Branch { EncryptedBranchId = crypto.Encrypt("42"), Name = "Main" });
        // An encrypted id of only whitespace maps to BranchId 0 instead of failing.
        var unset = Mapper.Map<DecryptedBranchModel>(new Branch { EncryptedBranchId = " ", Name = "Main" });

        Assert.Equal((42, 7), (ids.BranchId, ids.TenantId));
        Assert.Equal((7, "Server=db", "10.0.0.5", "Cafe"), (decrypted.CompanyId, decrypted.LanleriaConnectionString, decrypted.FirstHostIP, decrypted.Name));
        Assert.Equal((42, "Main"), (branch.BranchId, branch.Name));
        Assert.Equal(0, unset.BranchId);
    }

    [Fact]
    public void DigitsBecomeArabicIndicAndNothingElseChanges()
    {
        // Only digits change. The minus sign, dot, space and currency letters pass through
        // untouched.
        Assert.Equal("-١٢.٥ د.ك", "-12.5 د.ك".ToIndic());
        // Formats with the pattern and culture before converting digits. The dot is swapped for
        // the Arabic decimal separator before comparing.
        Assert.Equal("١٢٫٥٠٠", 12.5m.ToIndic("0.000", new System.Globalization.CultureInfo("ar-AE")).Replace(".", "٫"));
        // A null string gives an empty string.
        Assert.Equal("", ((string)null!).ToIndic());
        Assert.Equal("٠٤-٠٣-٢٠٢٥", new DateTime(2025, 3, 4).ToIndic("dd-MM-yyyy"));
    }

    [Fact]
    public void LogLevelsRoundTripAndUnknownNumbersFallBackToInformation()
    {
        // For every level, the number maps to a level and back to the same number, and the display
        // name matches the dictionary value.
        Assert.All(LogLevelHelper.GetAllLevels(), level =>
        {
            Assert.Equal(level.Key, LogLevelHelper.ToInt(LogLevelHelper.FromInt(level.Key)));
            Assert.Equal(level.Value, LogLevelHelper.GetDisplayName(LogLevelHelper.FromInt(level.Key)));
        });
        // 6 is not one of the level numbers, so FromInt falls back to Information.
        Assert.Equal(LogEventLevel.Information, LogLevelHelper.FromInt(6));
    }
}
